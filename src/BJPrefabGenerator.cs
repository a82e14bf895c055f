/*
 * Spawns bursts of prefab instances at this transform on a cooldown while isTriggle_ is set, using
 * prefab or a random prefabs entry when isRandom_, and stops after genTimes_ bursts.
 */
using System;
using UnityEngine;

[Serializable]
public class BJPrefabGenerator: MonoBehaviour
{
	public float generatCD_;
	public GameObject prefab;
	public GameObject[] prefabs;
	public int genCount_;
	public int genTimes_;
	public bool isRandom_;
	public bool isTriggle_;
	
	private float cd_;
	private int curGenTimes_;
	
	public BJPrefabGenerator()
	{
		this.generatCD_ = 1f;
		this.genCount_ = 1;
		this.genTimes_ = 1;
		this.isTriggle_ = true;
	}
	
	public virtual void Awake()
	{
		this.cd_ = this.generatCD_;
	}
	
	public virtual void Update()
	{
		if(!this.isTriggle_) return;
		if(this.genTimes_ <= this.curGenTimes_) return;
		// Integer Range excludes its upper bound, so a burst has 1 to genCount_ - 1 instances;
		// with genCount_ 1 it is 1.
		int genNum = UnityEngine.Random.Range(1, genCount_);
		cd_ -= Time.deltaTime;
		if(cd_ < 0) {
			cd_ = generatCD_;
			for(int index = 0; index < genNum; ++index)
				if(!isRandom_) HTUtility.BuildPrefab(prefab, transform);
				else  HTUtility.BuildPrefab(prefabs[UnityEngine.Random.Range(0, prefabs.Length)], transform);
			curGenTimes_++;
		}
			
	}
	
	public virtual void Reset()
	{
		// Zeroing cd_ lets the next Update spawn without waiting a full cooldown.
		curGenTimes_ = 0;
		cd_ = 0;
	}
}
