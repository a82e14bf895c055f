/*
 * Represents one sailor row in the small sailor lists. Create loads the prefab, parents it and
 * sets its local z to -1, then Init stores the sailor and the selection callback and builds the
 * row's visuals.
 */
#pragma warning disable 109, 1591

[System.Serializable]
public class SailorSmallListItemController : ListItemController
{
	[System.NonSerialized]
	private const string GUI_PATH = "GUI/Sailor/SailorSmallListItem";
	
	public UnityEngine.Transform backgroundTrans;
	
	public UnityEngine.GameObject perfectObj;
	
	private SailorInfo sailor_;
	
	public SailorSmallListItemController() : base()
	{
	}
	
	public static SailorSmallListItemController Create(SailorInfo sailor, Boo.Lang.ICallable callback, UnityEngine.GameObject parent)
	{
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)((UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(GUI_PATH))) as UnityEngine.GameObject);
		NGUIUtility.SetParent(gameObject, parent);
		UnityEngine.Vector3 position = gameObject.transform.localPosition;
		position.z = -1;
		gameObject.transform.localPosition = position;
		SailorSmallListItemController script = (SailorSmallListItemController)gameObject.GetComponent(typeof(SailorSmallListItemController));
		script.Init(sailor, callback);
		return script;
	}
	
	public virtual void Init(SailorInfo sailor, Boo.Lang.ICallable callback)
	{
		sailor_ = sailor;
		// callback_ is inherited from ListItemController and holds the function that receives this
		// row when it is chosen.
		callback_ = callback;
		SailorUtility.Assemble(transform, sailor_);
		// The perfect badge is set only here; Refresh does not update it.
		NGUITools.SetActive(perfectObj, sailor_.IsAtDreamWork());
	}
	
	public virtual void Refresh()
	{
		// Rebuilds the row from the same SailorInfo object, so changes made to that sailor, such
		// as a new skill id, show up.
		SailorUtility.Assemble(transform, sailor_);
	}
	
	public virtual void SetSelect(bool val)
	{
		if (val)
		{
			// Selected rows use the shared list colour, and deselected rows return to white.
			NGUIUtility.SetWidgetColor(ColorsFactory.GetInstance().listSelectedColor, backgroundTrans);
		}
		else
		{
			NGUIUtility.SetWidgetColor(UnityEngine.Color.white, backgroundTrans);
		}
	}
	
	public virtual SailorInfo GetSailor()
	{
		return sailor_;
	}
}
