/*
 * A list entry showing one logo choice: the factory clones a prefab under a parent, zeroes its
 * local z and initialises it with a list index and a selection callback. This base entry starts
 * with its logo sprite and selection marker hidden and reports id 0, which the logo tab treats as
 * the no-logo choice.
 */
using System;
using UnityEngine;

[Serializable]
public class SailLogoBaseItemController : ListItemController
{
	public UISprite logoSprite;

	public GameObject selectedObj_;

	protected int index_;

	public static SailLogoBaseItemController Create(GameObject preLogoItem, GameObject parent, int index, Boo.Lang.ICallable callback)
	{
		GameObject gameObject = (GameObject)Instantiate(preLogoItem);
		NGUIUtility.SetParent(gameObject, parent);
		SailLogoBaseItemController result;
		Vector3 localPosition = gameObject.transform.localPosition;
		// Local z is reset after parenting so the entry sits flat in the list.
		localPosition.z = 0f;
		gameObject.transform.localPosition = localPosition;
		result = gameObject.GetComponent<SailLogoBaseItemController>();
		result.Init(index, callback);
		return result;
	}

	public virtual void Init(int index, Boo.Lang.ICallable callback)
	{
		SetCallback(callback);
		index_ = index;
		logoSprite.gameObject.SetActive(false);
		selectedObj_.SetActive(false);
	}

	public virtual int GetIndex()
	{
		return index_;
	}

	public virtual void SelectItem(bool isSelect)
	{
		if (isSelect)
		{
			selectedObj_.SetActive(true);
		}
		else
		{
			selectedObj_.SetActive(false);
		}
	}

	public virtual int GetId()
	{
		// Id 0 is the no-logo choice; the tab stores it as logoId_ when this default entry is
		// picked.
		return 0;
	}
}
