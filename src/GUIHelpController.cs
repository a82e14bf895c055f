/*
 * Base help panel: it fills nothing on start, and any click closes it through End, so subclasses
 * only supply content.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;
using MyGUITools;


[System.Serializable]
public class GUIHelpController : UIComponent
{	
	public override void PostStart()
	{	
	}

	public virtual void OnClick()
	{
		End();
	}

}
