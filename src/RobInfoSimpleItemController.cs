/*
 * Fills a compact one-line log row: a verb chosen by whether the current user attacked, the enemy
 * name padded with spaces, a localized result, an emptied rob label and the time. Init sets the
 * texts first and then refreshes labelSort, which runs on the filled labels. Create clones,
 * parents, places and initializes the row the same way the full row controller does.
 */
using System;
using UnityEngine;

[Serializable]
public class RobInfoSimpleItemController : MonoBehaviour {
    [System.NonSerialized]
    private const string NAME_FORMAT = " {0} ";
    public RobInfoSimpleItemController() { }
    public Transform verbLabel;
    public Transform nameLabel;
    public Transform resultLabel;
    public Transform robLabel;
    public Transform timeLabel;
    public WidgetsSequence labelSort;

    private RobLogInfo robLogInfo_;

    public static RobInfoSimpleItemController Create(GameObject preItemObj, RobLogInfo robLogInfo, GameObject parent) {
        GameObject itemObj = (GameObject)UnityEngine.Object.Instantiate(preItemObj);
        NGUIUtility.SetParent(itemObj, parent);
        Vector3 itemPos = itemObj.transform.localPosition;
        itemPos.z = -1; // RobInfoItemController must be front of the RobInfoListController
        itemObj.transform.localPosition = itemPos;
        RobInfoSimpleItemController itemController = itemObj.GetComponent<RobInfoSimpleItemController>();
        itemController.Init(robLogInfo);
        return itemController;
    }

    public virtual void Init(RobLogInfo robLogInfo) {
        this.robLogInfo_ = robLogInfo;
        RefreshContent();
        labelSort.Refresh();
    }

    private void RefreshContent() {
        if (robLogInfo_.IsAttack()) {
            SetLabelText("rob_info_attack", verbLabel);
        } else {
            SetLabelText("rob_info_defend", verbLabel);
        }
        
        NGUIUtility.SetLabelText(String.Format(NAME_FORMAT, robLogInfo_.GetEnemy().GetUserName()), nameLabel);
        
        // The result is shown from the current user's side, through IsWinForMe.
        string result = (robLogInfo_.IsWinForMe()) ? "basic_success" : "basic_fail";
        result = LanguageManager.GetInstance().GetText(result);
        NGUIUtility.SetLabelText(result, resultLabel);
        
        // The rob label is always cleared.
        NGUIUtility.SetLabelText(String.Empty, robLabel);
        
        string timeInfo = HTUtility.GetTimeInfoText(robLogInfo_.GetCreatedTime());
        NGUIUtility.SetLabelText(timeInfo, timeLabel);
    }
    
    private void SetLabelText(string key, Transform label) {    
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText(key), label);
    }
}
