/*
 * Places the extra items of a reward into a row of slot objects. Create builds a helper that is
 * not kept and runs Init on it. Init first removes any child named "Replaced" from each slot, and
 * all children when isRemove is true. It then creates one StoryRewardController per item and
 * parents it to the next free slot.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RewardToSlotHelper
{
    private RewardInfo reward_;
    private GameObject[] slotObjs_;
    /// <summary>
    /// Index of the next slot to fill, starting at 0 for each helper.
    /// </summary>
    private int currentSloatIndex_;

    public static void Create ( RewardInfo reward, GameObject[] slotObjs, bool isRemove )
    {
        RewardToSlotHelper helper = new RewardToSlotHelper();
        helper.Init( reward, slotObjs , isRemove);
    }

    public static void Create(RewardInfo reward, GameObject[] slotObjs)
    {
        RewardToSlotHelper helper = new RewardToSlotHelper();
        helper.Init(reward, slotObjs, false);
    }
    public virtual void Init ( RewardInfo reward, GameObject[] slotObjs, bool isRemove )
    {
        reward_ = reward;
        slotObjs_ = slotObjs;
        
        foreach (var preObj in slotObjs_)
        {
        	Transform replacedTrans = preObj.transform.Find("Replaced");
			if(replacedTrans != null)
			{
				GameObject.Destroy(replacedTrans.gameObject);
			}
			if(isRemove)
			{
				HTUtility.ClearChildren(preObj);
			}
        }

        if ( reward_.HasExtraItems () ) 
        {
            foreach (KnapsackItem item in reward_.GetItems()) 
            {
                AddRewardSlot (item);
            }
        }
    }

    void AddRewardSlot (KnapsackItem k) 
    {
		// Items beyond the number of slots are logged and dropped.
		if(currentSloatIndex_ >= slotObjs_.Length)
		{
			Debug.Log("[StoryController] out of range slot");
			return;
		}
        StoryRewardController controller = StoryRewardController.Create (k);        
		NGUIUtility.SetParent(controller.gameObject, slotObjs_[currentSloatIndex_]);
		++currentSloatIndex_;
    }
}
