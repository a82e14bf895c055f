// MyGUITools and Com.Nucleus are named in `using` lines of the game's files, but no type of them is
// used; C# refuses a `using` of a namespace that does not exist, so each is declared here with one
// internal placeholder type.

namespace MyGUITools
{
	internal static class NamespacePlaceholder
	{
	}
}

namespace Com.Nucleus
{
	internal static class NamespacePlaceholder
	{
	}
}
