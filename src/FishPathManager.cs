/*
 * Holds the available swim paths and returns one at random, each equally likely.
 */
using UnityEngine;

[System.Serializable]
public class FishPathManager : MonoBehaviour 
{
	public FishPathParam[] fishPathParams;

	public virtual FishPathParam GetPath ()
	{
		return fishPathParams[Random.Range(0,fishPathParams.Length)];
	}

	public virtual void Main ()
	{
	}
}
