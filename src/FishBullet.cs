/*
 * Spawns a bullet at a cannon, flies it straight along its own up axis and turns it into a net
 * when it touches a fish. Create instantiates the prefab and calls Init at once. Init must run
 * before the first Update, because Update reads the cannon config that Init fetches.
 */
using UnityEngine;
[System.Serializable]
public class FishBullet : MonoBehaviour
{
	public GameObject preFishNet;
    private FishCannonConfig fishCannonConfig_;
    private GameObject cannonObj_;
	static public FishBullet Create(GameObject preFishCannon, GameObject cannonObj)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(preFishCannon);
        FishBullet bullet = obj.GetComponent<FishBullet>();
        bullet.Init(cannonObj);
	    return bullet;
	}
	
	public virtual void Init(GameObject cannonObj)
    {
        cannonObj_ = cannonObj;
        fishCannonConfig_ = FishManager.GetInstance().GetFishCannonConfig();
        Vector3 scale = transform.localScale;
        // Scale is read before reparenting and restored after it, so the tool holder does not
        // change the bullet's local scale.
        transform.parent = FishManager.GetInstance().GetToolHolder();
        transform.localScale = scale;
        transform.position = cannonObj.transform.position;
        transform.localEulerAngles = new Vector3(0, 0, cannonObj.transform.localEulerAngles.z);
        // Moves the bullet one unit further along the tool holder's local z than the cannon
        // position it was given.
        float zPos=transform.localPosition.z+1;
        Vector3 tempPos = transform.localPosition;
        tempPos.z = zPos;
        transform.localPosition=tempPos;
    }

    public virtual void Start()
    {
    }
	
	public virtual void Update()
    {
		// Speed is in units per second: at bulletSpeed_ 2 and a 0.02 s frame, the bullet moves
		// 0.04 along transform.up.
		transform.position += Time.deltaTime * fishCannonConfig_.bulletSpeed_ * transform.up;
	}
	
	public virtual void OnTriggerEnter(Collider collision)
    {
        // A hit counts when the collider or its direct parent carries the fish tag; one net is
        // spawned and the bullet is removed.
        if (collision.gameObject.CompareTag("fish") || (collision.transform.parent!=null && collision.transform.parent.gameObject.CompareTag("fish")))
        {
            FishNet.Create(preFishNet, this);
            Destroy(gameObject);
        }
	}

    public virtual void Main()
    {
    }
}
