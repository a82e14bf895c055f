/*
 * Builds the elite story member-selection panel. Create instantiates the panel prefab, and Init
 * fills a grid with one EliteStoryMemberItem per ability info that the EliteStoryController
 * supplies. Each item's check mark mirrors whether that controller already holds the member. Taps
 * reach OnCheck through CheckCallback, and OnCheck toggles membership on the controller and
 * updates the mark. The selected-count label is recomputed after the initial build and after each
 * toggle.
 */
using UnityEngine;

[System.Serializable]
public class EliteStoryMemberController : UIRootComponent
{
    [System.NonSerialized]
    private const string ELITE_STORY_MEMBER_PATH = "GUI/Transcript/EliteMemberPanel";

    public GameObject preMemberItemObj;

    public UILabel titleLabel_;

    public UILabel closeButtonLabel_;

    public UILabel selectMemberNumLabel_;

    public UIGrid uiGrid_;

    private EliteStoryController eliteStoryController_;

    private System.Collections.Generic.List<PlayerAbilityInfo> abilityInfos_;

    private System.Collections.Generic.List<EliteStoryMemberItem> memberList_;

    /// <summary>
    /// Init must run before the panel is used, since every other method reads
    /// eliteStoryController_; Create guarantees that order.
    /// </summary>
    public static EliteStoryMemberController Create(EliteStoryController eliteStoryController)
    {
        GameObject o = (GameObject)Object.Instantiate(Resources.Load(ELITE_STORY_MEMBER_PATH));
        EliteStoryMemberController component = o.GetComponent<EliteStoryMemberController>();
        component.Init(eliteStoryController);
        return component;
    }

    public EliteStoryMemberController()
    {
        memberList_ = new System.Collections.Generic.List<EliteStoryMemberItem>();
    }

    public virtual void  Init (EliteStoryController eliteStoryController)
    {
        eliteStoryController_ = eliteStoryController;
        abilityInfos_ = eliteStoryController_.GetMemberInfos();

        closeButtonLabel_.text = LanguageManager.GetInstance().GetText("dialog_button_close");
        titleLabel_.text = LanguageManager.GetInstance().GetText("elite_story_select_member_title");

        // Items are parented under the grid as they are made, and the grid is laid out once after
        // the loop.
        foreach (PlayerAbilityInfo ability in abilityInfos_)
        {
            EliteStoryMemberItem item = EliteStoryMemberItem.Create(preMemberItemObj, ability, uiGrid_.gameObject);
            item.SetCallback(new CheckCallback(OnCheck));
            memberList_.Add(item);

            if(eliteStoryController_.Exist(ability))
                item.Checked();
            else
                item.Unchecked();
        }

        uiGrid_.Reposition();
        RefreshSelectMemberNumLabel();
    }

    public virtual void  OnClose ()
    {
        EndWithMask();
    }

    /// <summary>
    /// Toggles one member. If the story controller already holds it, it is removed; otherwise
    /// AssignNullPlace is tried, and a false result leaves the item unchecked and shows a
    /// members-full tip.
    /// </summary>
    public virtual void  OnCheck ( ListItemController itemController )
    {
        EliteStoryMemberItem item = (EliteStoryMemberItem)itemController;
        
        PlayerAbilityInfo abilityInfo = item.GetAbilityInfo();
        if (eliteStoryController_.Exist(abilityInfo))
        {
            eliteStoryController_.UncheckMember(abilityInfo);
            item.Unchecked();
        }
        else 
        {
            if (eliteStoryController_.AssignNullPlace(abilityInfo))
                item.Checked();
            else
                WeakTipController.Create(LanguageManager.GetInstance().GetText("elite_story_members_full"));
        }

        RefreshSelectMemberNumLabel();
    }

    private void RefreshSelectMemberNumLabel()
    {
        string labelFormat = LanguageManager.GetInstance().GetText("elite_story_select_member_numbers");
        // Passes GetSelectMembersLength() minus one and the literal 2 as the two format arguments;
        // for a length of 3 the label receives "2" and "2".
        string label = string.Format(labelFormat, (eliteStoryController_.GetSelectMembersLength() - 1).ToString(), 2.ToString());
        selectMemberNumLabel_.text = label;
    }

    /// <summary>
    /// Adapts a typed delegate to the ICallable interface that items expect, casting the first
    /// argument to ListItemController and returning null.
    /// </summary>
    private sealed class CheckCallback : Boo.Lang.ICallable
    {
        private readonly System.Action<ListItemController> action_;

        public CheckCallback(System.Action<ListItemController> action)
        {
            action_ = action;
        }

        public object Call(object[] args)
        {
            action_((ListItemController)args[0]);
            return null;
        }
    }
}
