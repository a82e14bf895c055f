/*
 * Spawns a random number of randomly chosen fish prefabs on marker transforms, then removes the
 * markers before the group starts swimming.
 */
using UnityEngine;
using System;

[Serializable]
public class RegularFishGroup : FishGroup{
	public int min;
	public int max;
	public Transform[] fishPosTrans;
	public GameObject[] preFishs;
	
	public override void StartSwim (FishPathParam pathParam, float depth) {
		GenFishs();
		foreach(Transform t in fishPosTrans){
			GameObject.DestroyImmediate(t.gameObject);
		}
		base.StartSwim (pathParam, depth);
	}
	public override int GetEmergeRate () {
		return max - min;
	}
	private void GenFishs(){
		// Integer Random.Range excludes max, so count runs from min to max-1, and min and max both
		// zero still yields one fish. For example, min 2, max 5 and six markers give 2 to 4 fish;
		// for 3 fish, markers 0 and 1 are used plus one of markers 2 to 5.
		max = Mathf.Min(max, fishPosTrans.Length);
		if(max==min && min==0){
			max = 1;
		}
		int count = UnityEngine.Random.Range(min, max);
		if(count <= 1){
			CreateFish(fishPosTrans[0].localPosition);
			return;
		}
		// 排除最后一个随机到的位置
		for(int i=0; i<count-1; ++i){
			CreateFish(fishPosTrans[i].localPosition);
		}
		int idx = UnityEngine.Random.Range(count-1, fishPosTrans.Length);
		CreateFish(fishPosTrans[idx].localPosition);
	}
	private void CreateFish(Vector3 pos){
		int idx = UnityEngine.Random.Range(0, preFishs.Length);
		GameObject go = preFishs[idx];
		GameObject item = HTUtility.BuildPrefab(go, transform);
		item.transform.localPosition = pos;
	}
}
