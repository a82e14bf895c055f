/*
 * Creates one text row of a VIP list entry: loads the prefab, parents it, sets local z to -1 and
 * writes the given content into its label.
 */
using UnityEngine;

[System.Serializable]
public class VIPListSubItemController : ListItemController
{
	[System.NonSerialized]
	private const string GUI_PATH = "GUI/User/VIPListSubItem";
	
	public Transform labelTrans;
	
	/// <summary>
	/// Returns the controller already initialised.
	/// </summary>
	public static VIPListSubItemController Create(string content, GameObject parent)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(go, parent);
		Vector3 position = go.transform.localPosition;
		position.z = -1;
		go.transform.localPosition = position;
		VIPListSubItemController controller = (VIPListSubItemController)go.GetComponent(typeof(VIPListSubItemController));
		controller.Init(content);
		return controller;
	}
	
	public virtual void Init(string content)
	{
		NGUIUtility.SetLabelText(content, labelTrans);
	}
}
