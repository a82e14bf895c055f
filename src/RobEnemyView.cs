/*
 * Draws the enemy side of the rob panel from a RobEnemyInfo: the base player view first, then one
 * slot per sailor token, the enemy's coin count and a guard marker.
 */
using UnityEngine;

[System.Serializable]
public class RobEnemyView : RobPlayerView {

	public Transform ownCoinLabel;
	public Transform ownCoinTxt;
	public WidgetsSequence ownCoinSequence;

	public Transform sailorTokenLabel;
        public RobSailorTokenView[] robSailorTokenView;

    public GameObject guardObj;
        
	public override void RefreshContent(RobPlayerInfo robPlayerInfo) {
            base.RefreshContent(robPlayerInfo);

            // The argument must be a RobEnemyInfo, or this cast throws an InvalidCastException.
            RobEnemyInfo robEnemyInfo = (RobEnemyInfo)robPlayerInfo;

            NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("rob_own_sailor_token_name"), sailorTokenLabel);

            var sailorInfos = robEnemyInfo.GetSailorTokens();
            // Slots past the number of tokens are hidden, and tokens past the number of slots are
            // not shown. With 3 tokens and 5 slots, slots 3 and 4 are hidden.
            for (int i = 0; i < robSailorTokenView.Length; i++) {
                if (i >= sailorInfos.Count) {
                    robSailorTokenView[i].SetActive(false);
                } else {
                    robSailorTokenView[i].SetActive(true);
                    robSailorTokenView[i].RefreshToken(sailorInfos[i]);
                }
            }

            NGUIUtility.SetLabelText(robEnemyInfo.GetOwnCoin().ToString(), ownCoinTxt);
            NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("rob_own_coin_name")), ownCoinLabel);
            ownCoinSequence.Refresh();

            // The guard marker is visible only when the enemy has a guard.
            guardObj.SetActive(robEnemyInfo.IsGuard());
	}
}
