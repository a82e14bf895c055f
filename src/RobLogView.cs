/*
 * Fills a log view with the enemy's player view, sailor token slots and coin amount. The enemy
 * side comes from RobLogInfo.GetEnemy and is passed to the RobPlayerView base. Labels use the base
 * LABEL_FORMAT.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RobLogView : RobPlayerView {
    public Transform robCoinLabel;
    public Transform robCoinTxt;
    public Transform sailorTokenLabel;
    public RobSailorTokenView[] robSailorTokenView;
    public RobLogView() { }

    public virtual void RefreshContent(RobLogInfo robLogInfo) {
        RobPlayerInfo robPlayerInfo = robLogInfo.GetEnemy();
        base.RefreshContent(robPlayerInfo);

        NGUIUtility.SetLabelText(String.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("rob_info_rob_sailor_token")), sailorTokenLabel);
        List<SailorTokenInfo> sailorTokens = robLogInfo.GetSailorTokens();
        // Slot count is fixed by the array. With 3 slots and 1 token, slot 0 shows it and slots 1
        // and 2 are hidden; tokens beyond the slot count are not shown.
        for (int i = 0; i < robSailorTokenView.Length; i++) {
            if (i >= sailorTokens.Count) {
                robSailorTokenView[i].SetActive(false);
            } else {
                robSailorTokenView[i].SetActive(true);
                robSailorTokenView[i].RefreshToken(sailorTokens[i]);
            }
        }

        // For records built after a revenge, this holds the coin the player gained.
        NGUIUtility.SetLabelText(robLogInfo.GetLossCoin().ToString(), robCoinTxt);
        NGUIUtility.SetLabelText(String.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("rob_info_rob_coin")), robCoinLabel);
    }
}
