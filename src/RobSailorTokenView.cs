/*
 * A serializable helper, not a component, that shows a sailor token: it sets the icon sprite,
 * renames the view object to the icon id, and swaps in a star prefab that matches the token's star
 * value.
 */
using System;
using UnityEngine;

[Serializable]
public class RobSailorTokenView
{
	public Transform iconTrans;
	public GameObject starPointObj;
	public GameObject sailorTokenView;
	
	private SailorTokenInfo tokenInfo_;
	private GameObject starObject_;

	public virtual void RefreshToken(SailorTokenInfo tokenInfo)
	{
		this.tokenInfo_ = tokenInfo;		
		NGUIUtility.SetSprite(tokenInfo_.GetIcon(), iconTrans);
		sailorTokenView.name = tokenInfo_.GetIcon().ToString();
		
		//get star
		if (starObject_ != null)
			UnityEngine.Object.Destroy(starObject_);
		
		starObject_ = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(tokenInfo_.GetStar())));
		NGUIUtility.SetParent(starObject_, starPointObj);
	}
	
	public virtual void SetActive(bool isActive)
	{
		sailorTokenView.SetActive(isActive);
	}
}
