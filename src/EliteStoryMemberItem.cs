/*
 * One row of the member list. Create clones a template object under a parent, sets its z to -1 and
 * calls Init, which fills the ability view, the arena and rob rank labels, and one skill icon per
 * skill. Checked and Unchecked only toggle the check-mark object, and GetAbilityInfo hands the
 * stored info back to the panel's check handler.
 */
using UnityEngine;

[System.Serializable]
public class EliteStoryMemberItem : ListItemController
{
    [System.NonSerialized]
    protected const string LABEL_FORMAT = "{0}: ";

    public AbilityView abilityView;
    public UILabel arenaRankLabel;
    public UILabel arenaRankTxt;
    public UILabel robRankLabel;
    public UILabel robRankTxt;

    public GameObject preSkillItem;
    public GameObject[] skillsContainer;

    public GameObject checkedObject;

    private PlayerAbilityInfo abilityInfo_;

    public static EliteStoryMemberItem Create(GameObject preItemObj, PlayerAbilityInfo abilityInfo, GameObject parent)
    {
        GameObject obj = (GameObject)Object.Instantiate(preItemObj);
        NGUIUtility.SetParent(obj, parent);

        EliteStoryMemberItem script;
        int z = -1;
        Vector3 v3 = obj.transform.localPosition;
        v3.z = z;
        obj.transform.localPosition = v3;

        script = obj.GetComponent<EliteStoryMemberItem>();
        script.Init(abilityInfo);

        return script;
    }

    public virtual void  Init ( PlayerAbilityInfo abilityInfo )
    {
        abilityInfo_ = abilityInfo;

        abilityView.RefreshContent(abilityInfo);

        // LABEL_FORMAT appends a colon and a space to the localized caption, so a caption "X"
        // becomes "X: ".
        arenaRankLabel.text = string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("arena_rank_name"));
        robRankLabel.text = string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("rob_rank_name"));

        arenaRankTxt.text = abilityInfo.GetArenaRankStr();
        robRankTxt.text = abilityInfo.GetRobRankStr();

        SkillPair[] skillPairs = abilityInfo_.GetSkills();
        if (skillPairs != null)
        {
            // Skill i is built into skillsContainer[i], so the container array needs at least as
            // many slots as there are skills; a null skill array builds nothing.
            for(int i = 0; i < skillPairs.Length; i++)
            {
                GameObject skillObj = HTUtility.BuildPrefab(preSkillItem, skillsContainer[i].transform);
                var skillScript = skillObj.GetComponent<SkillItemController>();
                skillScript.Refresh(skillPairs[i]);
            }
        }
        
    }

    public virtual void  Checked ()
    {
        checkedObject.SetActive(true);
    }

    public virtual void  Unchecked ()
    {
        checkedObject.SetActive(false);
    }

    public virtual PlayerAbilityInfo GetAbilityInfo ()
    {
        return abilityInfo_;
    }
}
