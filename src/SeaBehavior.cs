/*
 * Each frame, this object copies targetTr's rotation and its x and z position while keeping its
 * own height.
 */
using UnityEngine;

public class SeaBehavior : MonoBehaviour
{
	public Transform targetTr;
	private BattleManager battleParams_;

	public void Update()
	{
		transform.rotation = targetTr.rotation;
		float x = targetTr.position.x;
		Vector3 pos = transform.position;
		pos.x = x;
		transform.position = pos;
		float z = targetTr.position.z;
		pos = transform.position;
		pos.z = z;
		transform.position = pos;
	}
}
