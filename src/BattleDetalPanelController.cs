/*
 * Shows a BattleInfo's eight combat stats as text. Refresh turns each field into a string by
 * concatenating it with an empty string, then writes it through NGUIUtility to its matching label
 * transform, so it must be called again whenever the stats change.
 */
using UnityEngine;

public class BattleDetalPanelController : MonoBehaviour
{
	public Transform hpMaxTxt_;
	public Transform atTxt_;
	public Transform motionTxt_;
	public Transform armorTxt_;
	public Transform dodgeTxt_;
	public Transform hitTxt_;
	public Transform critTxt_;
	public Transform tenacityTxt_;

	public void Refresh(BattleInfo battleInfo)
	{
		NGUIUtility.SetLabelText(battleInfo.hpMax_ + "", hpMaxTxt_);

		NGUIUtility.SetLabelText(battleInfo.attack_ + "", atTxt_);
		NGUIUtility.SetLabelText(battleInfo.armor_ + "", armorTxt_);

		NGUIUtility.SetLabelText(battleInfo.motion_ + "", motionTxt_);
		NGUIUtility.SetLabelText(battleInfo.hit_ + "", hitTxt_);

		NGUIUtility.SetLabelText(battleInfo.dodge_ + "", dodgeTxt_);
		NGUIUtility.SetLabelText(battleInfo.critical_ + "", critTxt_);

		NGUIUtility.SetLabelText(battleInfo.tenacity_ + "", tenacityTxt_);
	}
}
