/*
 * Builds one sweep info list item. Create instantiates the prefab at GUI_PATH, parents it, sets
 * its local z to -1, and passes the text and callback to Init, which stores the callback in the
 * inherited callback_ and writes the text into the label.
 */
using UnityEngine;

public class SweepInfoItemController : ListItemController
{
	[System.NonSerialized]
	private const string GUI_PATH = "GUI/WarFare/SweepInfoItem";

	public Transform labelTrans;

	public static SweepInfoItemController Create(string content, Boo.Lang.ICallable callback, GameObject parent)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load(SweepInfoItemController.GUI_PATH));
		NGUIUtility.SetParent(go, parent);
		SweepInfoItemController controller;
		int posZ = -1;
		Vector3 pos = go.transform.localPosition;
		pos.z = posZ;
		go.transform.localPosition = pos;

		controller = go.GetComponent<SweepInfoItemController>();
		controller.Init(content, callback);
		return controller;
	}

	public void Init(string content, Boo.Lang.ICallable callback)
	{
		callback_ = callback;
		NGUIUtility.SetLabelText(content, labelTrans);
	}
}
