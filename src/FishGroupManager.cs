/*
 * Chooses and instantiates fish group prefabs. Start builds, for each fish id, a list in which
 * each FishGroupItemPair appears proRate times, so GetGroup's uniform pick from that list is
 * weighted by proRate. GetPreGroup instead picks uniformly from groupsModels and ignores proRate.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FishGroupItemPair: FactoryItemPair
{
	public int proRate;
	
	public FishGroupItemPair(){
	}
}

[System.Serializable]
public class FishGroupManager : MonoBehaviour {
	
	public FishGroupItemPair[] groupsModels;
	
    private Dictionary<int, List<FishGroupItemPair>> fishToGroupMap_;

	
	public FishGroupManager (){
	    fishToGroupMap_ = new Dictionary<int, List<FishGroupItemPair>>();
	}

	public virtual void Start () {
        foreach (FishGroupItemPair groupModel in groupsModels)
        {
			List<FishGroupItemPair> fishModelItems = null;
            if (fishToGroupMap_.ContainsKey(groupModel.id))
				fishModelItems = fishToGroupMap_[groupModel.id];
			else{
				fishModelItems = new List<FishGroupItemPair>();
                fishToGroupMap_[groupModel.id] = fishModelItems;
			}
			// Weighting works by repetition: pairs with proRate 2 and 1 under one id give a list
			// of three, chosen 2/3 and 1/3 of the time. A proRate of 0 adds nothing.
			for (int i = 1; i <= groupModel.proRate; ++i)
				fishModelItems.Add(groupModel);
		}
	}

    public virtual FishGroupItemPair GetPreGroup()
    {
        int index = Random.Range(0, groupsModels.Length);
        return groupsModels[index];
    }
	
	public virtual GameObject GetGroup(int selectFish){
        GameObject modelObj = null;
        // An id with no list logs an error and falls back to the first configured model.
        if (!fishToGroupMap_.ContainsKey(selectFish))
        {
            Debug.LogError("[error] no fish group models found " + selectFish);
            modelObj = (GameObject)GameObject.Instantiate(Resources.Load(groupsModels[0].modelPath));
        }
        else
        {
            List<FishGroupItemPair> modelItems = fishToGroupMap_[selectFish];
            int index = Random.Range(0, modelItems.Count);
            modelObj = (GameObject)GameObject.Instantiate(Resources.Load(modelItems[index].modelPath));
        }
        return modelObj;
	}

    public virtual void Main()
    {
    }
}
