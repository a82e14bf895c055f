/*****************
 * Load sailors' model
 * Used for saving memory
 ****************/
using System;
using UnityEngine;

/// <summary>
/// Maps a sailor icon id to a model under Resources; the model is loaded only when asked for.
/// </summary>
public class SailorModelFactory : MonoBehaviour
{
	// global
	[NonSerialized]
	private static SailorModelFactory instance_;

	public SailorModelPair[] sailorModels_;
	public GameObject preSleepEffect_;

	public virtual void Awake ()
	{
		// Only one instance is kept; a second Awake logs an error and replaces the first.
		if (instance_) Debug.LogError("Constructor twice!!!");
		instance_ = this;
	}
	
	// global 
	public static SailorModelFactory GetInstance()
	{
		return instance_;
	}
	
	public virtual GameObject GetSailorModel (int id)
	{
		foreach (SailorModelPair pair in sailorModels_)
		{
			if (pair.id == id)
			{
				return (GameObject)Resources.Load(pair.modelPath, typeof(GameObject));
			}
		}
		// No model for this id, use the default one
		return (GameObject)Resources.Load(sailorModels_[0].modelPath, typeof(GameObject));
	}

	public virtual GameObject GetSleepEffect ()
	{
		return preSleepEffect_;
	}	

	public virtual void Main ()
	{
		// no use
	}
}
