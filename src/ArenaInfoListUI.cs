/*
 * Builds the arena battle-report dialog. Create clones the given prefab, takes its ArenaInfoListUI
 * component and calls Init. Init asks ArenaManager for the stored reports, adds one item per
 * report under the grid, then lays out the grid and sets the localized title and close labels.
 * OnConfirm closes the dialog.
 */
using UnityEngine;

/// <summary>
/// Arena info list UI.
/// 竞技场奖励界面
/// </summary>
[System.Serializable]
public class ArenaInfoListUI : UIRootComponent
{
    public GameObject preItem;
    public UIGrid container;
    public Transform titleTrans;    // 标题
    public Transform closeTrans;    // 关闭按钮标签

    public static ArenaInfoListUI Create(GameObject preArenaInfoObj)
    {
        GameObject arenaInfoObj = (GameObject)GameObject.Instantiate(preArenaInfoObj);
        ArenaInfoListUI ArenaInfoList = arenaInfoObj.GetComponent<ArenaInfoListUI>();
        
        ArenaInfoList.Init();

        return ArenaInfoList;
    }

    public virtual void Init()
    {
        ArenaInfo[] arenaInfos = ArenaManager.GetInstance().GetArenaInfoList();
        // Walks from the last report to the first, so items are created in the reverse of the
        // manager's sorted order; an empty list creates no items.
        for(int i = arenaInfos.Length - 1; i >= 0; --i)
		{
            AreaInfoListItemController arenaInfo = AreaInfoListItemController.Create(preItem, arenaInfos[i], container.gameObject);
        }
        // Reposition runs once, after every item has been parented under the grid.
        container.Reposition();

        // 刷新文本
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_arena_info_title"), titleTrans); 
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
    }

    public override void PostStart()
    {
        
    }

    public override void NextFrame()
    {

    }

    public virtual void OnConfirm()
    {
        EndWithMask();
    }
}
