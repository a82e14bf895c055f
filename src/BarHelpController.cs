/*
 * Shows a fixed block of help text in the label at labelATrans once the component has started.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;
using MyGUITools;


[System.Serializable]
public class BarHelpController : GUIHelpController
{
	public Transform labelATrans;

	public override void PostStart()
	{
		NGUIUtility.SetLabelText("水手基本信息\n能力属性对军事或金币生产起加成作用\n水手基本信息\n能力属性对军事或金币生产起加成作用\n水手基本信息\n能力属性对军事或金币生产起加成作用", labelATrans);
	}
}
