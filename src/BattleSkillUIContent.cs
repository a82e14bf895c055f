/*
 * Clones a skill-button prefab beside a sample object, offsets it and fills in its icon, level
 * label and click target. Create copies the sample's parent, scale and local position onto the
 * clone, shifts it by curX/curY, calls CreateUI on the clone's own component and only then
 * activates it.
 */
using System;
using UnityEngine;
[Serializable]
public class BattleSkillUIContent : MonoBehaviour
{
    public Transform iconTrans_;
    public Transform levelTrans_;
    public BattleSkillUIContent()
    {
    }

    public static BattleSkillUIContent Create(GameObject uiObj, GameObject sample, GameObject target, int curX, int curY, int skillId, int level)
    {
        GameObject gameObject = (GameObject) UnityEngine.Object.Instantiate(uiObj);
        gameObject.transform.parent = sample.transform.parent;
        gameObject.transform.localScale = sample.transform.localScale;
        gameObject.transform.localPosition = sample.transform.localPosition;
        // The offset is relative to the sample's position. For example, a sample at x=10 with
        // curX=60 puts the clone at x=70. The x and y offsets are applied in separate
        // copy-modify-assign steps.
        float newX = gameObject.transform.localPosition.x + (float) curX;
        Vector3 position = gameObject.transform.localPosition;
        float x;
        position.x = x = newX;
        Vector3 newPosition;
        gameObject.transform.localPosition = newPosition = position;
        float newY = gameObject.transform.localPosition.y + (float) curY;
        position = gameObject.transform.localPosition;
        float y;
        position.y = y = newY;
        gameObject.transform.localPosition = newPosition = position;
        // uiObj must carry a BattleSkillUIContent. Otherwise this returns null and the next call
        // throws.
        BattleSkillUIContent component = gameObject.GetComponent<BattleSkillUIContent>();
        component.CreateUI(skillId, level, target);
        gameObject.SetActive(true);
        return component;
    }

    public virtual void CreateUI(int skillId, int level, GameObject target)
    {
        // Either transform may be left unassigned, and its part is then skipped.
        if (iconTrans_ != null)
        {
            NGUIUtility.SetSprite(GlobalConfig.GetSkillImageName(skillId), iconTrans_);
        }
        if (levelTrans_ != null)
        {
            NGUIUtility.SetLabelText(level.ToString(), levelTrans_);
        }
        // Clicks on this button are sent to target, when a UIButtonMessage is present.
        UIButtonMessage component = transform.GetComponent<UIButtonMessage>();
        if (null != component)
        {
            component.target = target;
        }
    }

    public virtual void Main()
    {
    }
}
