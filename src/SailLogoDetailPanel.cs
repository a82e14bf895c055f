/*
 * A require-detail panel cloned from a prefab, showing the logo of one sail part next to its
 * requirement config. It is opened for locked logos that cannot be bought.
 */
using System;
using UnityEngine;

[Serializable]
public class SailLogoDetailPanel : RequireDetailPanel
{
	public UISprite logoSprite;

	private SailPartType sailPartType_;

	public static SailLogoDetailPanel Create(GameObject prePanel, RequireConfig sailRequireConfig, SailPartType sailPartType)
	{
		GameObject gameObject = (GameObject)Instantiate(prePanel);
		SailLogoDetailPanel component = (SailLogoDetailPanel)gameObject.GetComponent(typeof(SailLogoDetailPanel));
		component.Init(sailRequireConfig, sailPartType);
		return component;
	}

	public virtual void Init(RequireConfig sailRequireConfig, SailPartType sailPartType)
	{
		base.Init(sailRequireConfig);
		// The sprite name is the part's id_ as text, so the atlas must hold a sprite with that
		// name.
		NGUIUtility.SetSprite(sailPartType.id_.ToString(), logoSprite.transform, false);
		sailPartType_ = sailPartType;
	}
}
