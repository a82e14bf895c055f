/*
 * Shows the entry cost and coin reward after a fishing game; OnConfirm closes it and moves to the
 * ship outside scene.
 */
using UnityEngine;
using System;

[Serializable]
public class FishResultPanel : UIMaskComponent{
	[NonSerialized]
	private const string RESULT_PATH = "Fish/GUI/FishResultPanel";

	public UILabel feeTxt;
	public UILabel coinTxt;

	/// <summary>
	/// The prefab must carry this component with both labels assigned, because Init writes to them
	/// right after instantiation.
	/// </summary>
	public static FishResultPanel Create(int gameCost, int coinReward){
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(RESULT_PATH));
		FishResultPanel panel = obj.GetComponent<FishResultPanel>();
		panel.Init(gameCost, coinReward);
		return panel;
	}

	public virtual void Init (int gameCost, int coinReward) {
		feeTxt.text = string.Format(LanguageManager.GetInstance().GetText("dialog_fish_cost_coin"), gameCost);
		coinTxt.text = string.Format(LanguageManager.GetInstance().GetText("dialog_fish_reward_coin"), coinReward);
	}
	public virtual void OnConfirm () {
		End();
		GameManager.GetInstance().SceneToShipOutSide();
	}
}
