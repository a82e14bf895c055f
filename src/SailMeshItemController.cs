/*
 * A list entry for one sail mesh choice, cloned from a prefab by Create, placed under a parent
 * with zero local z and initialised with its index and selection callback. A null part gives an
 * entry with its sprite hidden, for a plain mesh choice. Any other part shows the sprite named by
 * its id. SelectItem toggles the selection marker.
 */
using System;
using UnityEngine;

[Serializable]
public class SailMeshItemController : ListItemController
{
	public UISprite meshSprite;

	public GameObject selectedObj_;

	private int index_;

	public static SailMeshItemController Create(GameObject preMeshItem, GameObject parent, int index, SailPartType partType, Boo.Lang.ICallable callback)
	{
		GameObject gameObject = (GameObject)Instantiate(preMeshItem);
		NGUIUtility.SetParent(gameObject, parent);
		SailMeshItemController result;
		Vector3 localPosition = gameObject.transform.localPosition;
		localPosition.z = 0f;
		gameObject.transform.localPosition = localPosition;
		result = gameObject.GetComponent<SailMeshItemController>();
		result.Init(index, partType, callback);
		return result;
	}

	public virtual void Init(int index, SailPartType partType, Boo.Lang.ICallable callback)
	{
		SetCallback(callback);
		index_ = index;
		// A null part means no mesh, so the icon is hidden instead of being looked up.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(partType, null))
		{
			meshSprite.gameObject.SetActive(false);
		}
		else
		{
			NGUIUtility.SetSprite(partType.id_.ToString(), meshSprite.transform, false);
		}
		// Every entry starts unselected; the owning list marks the current one afterwards.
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
}
