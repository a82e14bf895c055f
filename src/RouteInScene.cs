/*
 * Copies the positions of game objects into points, skipping nulls, and stops once the number of
 * points added reaches one less than the list's length.
 */
using System.Collections.Generic;
using UnityEngine;

public class RouteInScene : MonoBehaviour
{
	public List<Vector3> points = new List<Vector3>();

	public void LoadPoints(List<GameObject> gos)
	{
		int nums = 0;
		points.Clear();
		foreach (GameObject go in gos)
		{
			if (nums == gos.Count-1)
			{
				return;
			}
			if (go == null)
			{
				 continue;
			}
			points.Add(go.transform.position);
			++nums;
		}
	}
}
