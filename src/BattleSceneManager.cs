/*
 * Each frame shows or hides this object's direct children by their horizontal distance to the
 * attack ship, skipping those listed in noCheckDisTrans. Start points the sea at BattleManager's
 * seaFollow.
 */
using UnityEngine;

public class BattleSceneManager : MonoBehaviour
{
	public GameObject[] preTreasureObjs;
	public Transform[] noCheckDisTrans;
	public GameObject shipFailEffect;
	public GameObject trailEffect;
	public BattleNo1Banner banner;
	public float maxDistance = 30; // max dist form player for islands that need to show
	public SeaBehavior seaBehavior;

	private Vector3[] islandPoints;
	
	// Use this for initialization
	public void Start ()
	{
		seaBehavior.targetTr = BattleManager.GetInstance().seaFollow;
	}

	public void Update()
	{
		Vector3 player1Pos = BattleManager.GetInstance().attackPlayerShip.transform.position;
		player1Pos.y = 0;
		foreach (Transform trans in transform)
		{
			// in no check list
			bool isClose = false;
			foreach (Transform tr in noCheckDisTrans)
			{
				if (trans == tr)
				{
					isClose = true;
					break;
				}
			}
			if (isClose)
			{
				continue;
			}
			Vector3 pos = trans.transform.position;
			pos.y = 0;
			// Both y values are zeroed. A child at (20, 5, 25) with the ship at the origin is
			// about 32 away, so with maxDistance 30 it is hidden.
			float dis = Vector3.Distance(pos, player1Pos);
			if (dis > maxDistance)
			{
				trans.transform.gameObject.SetActive(false);
			}
			else
			{
				trans.transform.gameObject.SetActive(true);
			}
		}
	}
}
