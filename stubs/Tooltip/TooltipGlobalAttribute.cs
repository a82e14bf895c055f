// Replacement for the inspector tooltip add-on: the attribute that labels a field in the editor. No editor runs
// here, so it only carries its text.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class TooltipGlobalAttribute : Attribute
{
	public readonly string text;

	public TooltipGlobalAttribute(string text)
	{
		this.text = text;
	}
}
