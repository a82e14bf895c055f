/*
 * One swim path with start ranges. GetPath picks forward or reversed nodes, shifts them to start
 * at a random point inside the matching box, and flattens them to the given height.
 */
using UnityEngine;

[System.Serializable]
public class FishPathParam : MonoBehaviour 
{
	public iTweenPath itweenPath;
	public BoxCollider range;
	public BoxCollider revertRange;
	public bool isPermitRevert = true;

	public virtual Vector3[] GetPath (float y)
	{
		Vector3[] nodes = null;
		BoxCollider curRange = null;
		// Each direction has an even chance unless reversing is turned off.
		bool revert = Random.Range(0,2) > 0;
		if(!isPermitRevert)
			revert = false;
		if(!revert)
		{
			curRange = range;
			nodes = itweenPath.nodes.ToArray();
		}
		else{
			curRange = revertRange;
			// Copies the nodes so reversing leaves the stored path intact.
			System.Collections.Generic.List<Vector3> nodeList = itweenPath.nodes.GetRange(0,itweenPath.nodes.Count);
			nodeList.Reverse();
			nodes = nodeList.ToArray();
		}

		Vector3 pos = judgePosition(curRange);
		// Every node moves by the same offset, keeping the path's shape.
		Vector3 offset = pos - nodes[0];
		for(int i = 0; i < nodes.Length; i++)
		{
			nodes[i] += offset;
			nodes[i].y = y;
		}

		return nodes;
	}

	Vector3 judgePosition (BoxCollider curRange)
	{
		Vector3 pos = curRange.center + curRange.transform.position;
		pos.x += Random.Range(-curRange.size.x/2,curRange.size.x/2);
		pos.z += Random.Range(-curRange.size.z/2,curRange.size.z/2);
		pos.y = 0;
		return pos;
	}

	public virtual void Main ()
	{
	}
}
