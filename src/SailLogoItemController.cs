/*
 * A logo list entry tied to a sail part and its requirement config. An entry is locked when the
 * helper does not permit its use and the player does not own the logo id. Clicking a locked entry
 * opens a detail panel or, if buying is permitted, a buy panel whose success re-evaluates the
 * lock. Clicking an unlocked entry falls through to the base list item handling.
 */
using System;
using UnityEngine;

[Serializable]
public class SailLogoItemController : SailLogoBaseItemController
{
	public GameObject lockObj_;

	public GameObject preDetailPanel_;

	public GameObject preBuyPanel_;

	private SailPartType logoPart_;

	private RequireConfig sailRequireConfig_;

	private RequireConfigHelper requireConfigHelper_;

	public SailLogoItemController()
	{
		// The default helper is created here; SetForEditor swaps it for an editor-mode one.
		requireConfigHelper_ = new RequireConfigHelper();
	}

	public static SailLogoItemController Create(GameObject preLogoItem, GameObject parent, int index, SailPartType partType, RequireConfig sailRequireConfig, Boo.Lang.ICallable callback)
	{
		GameObject gameObject = (GameObject)Instantiate(preLogoItem);
		NGUIUtility.SetParent(gameObject, parent);
		SailLogoItemController result;
		Vector3 localPosition = gameObject.transform.localPosition;
		localPosition.z = 0f;
		gameObject.transform.localPosition = localPosition;
		result = gameObject.GetComponent<SailLogoItemController>();
		result.Init(index, partType, sailRequireConfig, callback);
		return result;
	}

	public virtual void Init(int index, SailPartType partType, RequireConfig sailRequireConfig, Boo.Lang.ICallable callback)
	{
		SetCallback(callback);
		logoPart_ = partType;
		index_ = index;
		// The sprite is named by the part id_, while GetId reports the config id_; the tab only
		// pairs parts and configs whose ids are equal.
		NGUIUtility.SetSprite(partType.id_.ToString(), logoSprite.transform, false);
		sailRequireConfig_ = sailRequireConfig;
		if (!requireConfigHelper_.IsPermitUse(sailRequireConfig_) && !PlayerInfo.GetInstance().IsInSailLogos(sailRequireConfig_.id_))
		{
			lockObj_.SetActive(true);
		}
		else
		{
			lockObj_.SetActive(false);
		}
		selectedObj_.SetActive(false);
	}

	public virtual void SetForEditor(bool isForEditor)
	{
		// The replacement helper is used only by checks made after this call, such as in
		// OnButtonDown and SuccessBuy.
		requireConfigHelper_ = new RequireConfigHelper(isForEditor);
	}

	public virtual RequireConfig GetSailRequireConfig()
	{
		return sailRequireConfig_;
	}

	public override void OnButtonDown(GameObject itemObj)
	{
		// Same lock rule as Init: not permitted to use and not owned.
		if (!requireConfigHelper_.IsPermitUse(sailRequireConfig_) && !PlayerInfo.GetInstance().IsInSailLogos(sailRequireConfig_.id_))
		{
			if (!requireConfigHelper_.IsPermitBuy(sailRequireConfig_))
			{
				SailLogoDetailPanel sailLogoDetailPanel = SailLogoDetailPanel.Create(preDetailPanel_, sailRequireConfig_, logoPart_);
				sailLogoDetailPanel.SetFinalDepth(UIManager.TOP_LAYER_Z);
			}
			else
			{
				// The buy panel calls SuccessBuy after it has updated the player's logos, so the
				// lock is cleared only when the purchase registered ownership.
				SailLogoItemBuyPanel sailLogoItemBuyPanel = SailLogoItemBuyPanel.Create(preBuyPanel_, sailRequireConfig_, logoPart_, new CallableAdapter<JsonValue>(SuccessBuy));
				sailLogoItemBuyPanel.SetFinalDepth(UIManager.TOP_LAYER_Z);
			}
		}
		else
		{
			base.OnButtonDown(itemObj);
		}
	}

	public virtual void SuccessBuy(JsonValue json)
	{
		if (!requireConfigHelper_.IsPermitUse(sailRequireConfig_) && !PlayerInfo.GetInstance().IsInSailLogos(sailRequireConfig_.id_))
		{
			lockObj_.SetActive(true);
		}
		else
		{
			lockObj_.SetActive(false);
		}
	}

	public override int GetId()
	{
		return sailRequireConfig_.id_;
	}

	public virtual void OnBuyLogo()
	{
	}
}
