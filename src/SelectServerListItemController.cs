/*
 * Builds and drives one row of a server-selection list. Create loads the row prefab from
 * Resources, attaches it under a parent, moves it to z = -1, then passes the server and callback
 * to Init. Init fills the name label, a localized status label and a status sprite. SetSelect
 * shows or hides the highlight background, and GetServer returns the server given to Init.
 */
using UnityEngine;

[System.Serializable]
public class SelectServerListItemController : ListItemController
{
	[System.NonSerialized]
	private const string GUI_PATH = "GUI/Init/SelectServerListItem";
	public Transform nameTrans;
	public Transform statusLabelTrans;
	public Transform statusSpriteTrans;
	public GameObject bgSelectedTrans;
	private AreaServerInfo server_;
	public static SelectServerListItemController Create(AreaServerInfo server, Boo.Lang.ICallable callback, GameObject parent)
	{
		GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(gameObject, parent);

		Vector3 localPosition = gameObject.transform.localPosition;
		float num = localPosition.z = -1;
		gameObject.transform.localPosition = localPosition;


		SelectServerListItemController selectServerListItemController = (SelectServerListItemController)gameObject.GetComponent(typeof(SelectServerListItemController));
		selectServerListItemController.Init(server, callback);
		return selectServerListItemController;
	}



	public virtual void Init(AreaServerInfo server, Boo.Lang.ICallable callback)
	{
		server_ = server;
		// callback_ is inherited from ListItemController; this class only stores it.
		callback_ = callback;
		NGUIUtility.SetLabelText(server_.GetName(), nameTrans);
		// The status text is a language key passed through LanguageManager, while the server name
		// is shown as given.
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText(server_.GetStatusText()), statusLabelTrans);
		NGUIUtility.SetSprite(server_.GetStatusIcon(), statusSpriteTrans);
	}




	public virtual void SetSelect(bool val)
	{
		NGUITools.SetActive(bgSelectedTrans, val);
	}



	public virtual AreaServerInfo GetServer()
	{
		return server_;
	}

	public SelectServerListItemController()
	{
	}
}
