/*
 * A net spawned where a bullet lands. It collects the fish touching its trigger, decides catches
 * after one frame, saves the session, and destroys itself when its animation ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FishNet : MonoBehaviour 
{
	public Animation netAnim;
	public AudioClip netAudioClip;

	FishCannonConfig fishCannonConfig_;
	FishBullet fishBullet_;
	
	bool isCatch_;

	System.Collections.Generic.Dictionary<GameObject,Fish> fishMap_ = new System.Collections.Generic.Dictionary<GameObject,Fish>();

	public static FishNet Create(GameObject preFishNet, FishBullet bulletObj)
	{
		GameObject goNet  = (GameObject)Instantiate(preFishNet);
		FishNet net = goNet.GetComponent<FishNet>();
		net.Init(bulletObj);
		return net;
	}

	public virtual void Init (FishBullet fishBullet)
	{
		fishBullet_ = fishBullet;
		fishCannonConfig_ = FishManager.GetInstance().GetFishCannonConfig();

		// The scaled value is read before reparenting and assigned as the local scale after it, so
		// the net gets its prefab scale times netScale_ under the tool holder.
		Vector3 localScale = transform.localScale * fishCannonConfig_.netScale_;
		transform.parent = FishManager.GetInstance().GetToolHolder();
		transform.localScale = localScale;
		transform.position = fishBullet.transform.position;

		transform.localEulerAngles = new Vector3(0,0,0);
		AudioManager.GetInstance().PlaySound(netAudioClip);
		StartCoroutine(Control());
	}

	public virtual void OnTriggerEnter (Collider collision)
	{
		GameObject curFishObj = null;
		// A fish may be hit through its own collider or through a child collider whose parent is
		// tagged; the map keeps each fish object once.
		if(collision.gameObject.CompareTag("fish"))
			curFishObj = collision.gameObject;
		else if(collision.transform.parent != null && collision.transform.parent.gameObject.CompareTag("fish"))
			curFishObj = collision.transform.parent.gameObject;
		if(curFishObj != null)
		{
			Fish fish = curFishObj.GetComponent<Fish>();
			fishMap_[curFishObj] = fish;
		}
	}

	public virtual IEnumerator Control ()
	{
		// Yielding an integer waits one frame, letting trigger events fill the map before catches
		// are computed.
		yield return 2;
		isCatch_ = true;
		ComputeNetFish();

		FishManager.GetInstance().Save();

		while(netAnim.IsPlaying(netAnim.clip.name))
			yield return new WaitForSeconds(0.3f);
		Destroy(gameObject);
	}

	public virtual float GetNetPro ()
	{
		return fishCannonConfig_.caughtRate_;
	}

	void ComputeNetFish ()
	{
		foreach(Fish fish in fishMap_.Values)
		{
			// Fish already caught, for example by an overlapping net, are skipped.
			if(fish.IsCaught())
			{
				continue;
			}
			fish.ComputeCatch(this);
		}
	}

	public virtual void Main ()
	{
	}
}
