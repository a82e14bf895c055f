/*
 * Builds the floating copy of a unit that follows the finger while a lineup card is dragged:
 * Create instantiates the prefab under the given parent and calls Init, which fills name, star,
 * icon and level from the ability info.
 */
using System;
using UnityEngine;

[Serializable]
public class EliteDragPlayerItem : MonoBehaviour {

	public Transform iconTrans;
	public Transform nameTrans;
	public UILabel levelTxt;

	public static EliteDragPlayerItem Create(GameObject prePlayerItem, Transform parent, AbilityInfo abilityInfo) {
    	GameObject obj = HTUtility.BuildPrefab(prePlayerItem, parent);
    	EliteDragPlayerItem playerItem = obj.GetComponent<EliteDragPlayerItem>();
        playerItem.Init(abilityInfo);

        return playerItem;
    }

    public virtual void Init(AbilityInfo abilityInfo) {
        // The story-enemy flag is passed to both the name and the icon setter.
        bool isEliteStoryEnemy = abilityInfo.GetInfoType() == AbilityInfoType.storyEnemy;
		
		NameIconHelper nameIconHelper = new NameIconHelper();
		nameIconHelper.SetName(abilityInfo.GetName(), abilityInfo.GetStar(), nameTrans, isEliteStoryEnemy);
		nameIconHelper.SetIcon(abilityInfo.GetIcon(), iconTrans, isEliteStoryEnemy);

		levelTxt.text = abilityInfo.GetLevel().ToString();
    }

}
