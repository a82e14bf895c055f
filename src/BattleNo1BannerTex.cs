/*
 * Renders a name and icon for the banner. Shot enables the camera and sets the label and sprite
 * through a new NameIconHelper. A coroutine then disables the camera 0.3 seconds later, so it
 * renders only briefly.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class BattleNo1BannerTex : MonoBehaviour 
{
	public UILabel nameTxt_;
	public UISprite icon_;
	public Camera camera_;

	public virtual void Shot(int icon, string nameStr, int nobility)
	{
		camera_.enabled = true;
		NameIconHelper helper = new NameIconHelper();
		helper.SetName(nameStr, nobility, nameTxt_.transform, false);                //名字颜色设置
		helper.SetIcon(icon, icon_.transform, false);                                //设置图标
		StartCoroutine(DelayCloseCamera(0.3f));
	}

	public virtual IEnumerator DelayCloseCamera(float second)
	{
		yield return new WaitForSeconds(second * 1f);
		camera_.enabled = false;
	}
}
