/*
 * Produces a randomized world-space path from a chain of node transforms. It picks a forward or
 * reversed order, a start point inside the matching box collider and a caller-given z.
 */
using UnityEngine;

public class UIPathParam : MonoBehaviour 
{
	
	public Transform[] pathNodes;
	public BoxCollider range;
	public BoxCollider revertRange;
	
	
	
	public bool isPermitRevert = true;
	
	public static UIPathParam Create(UIPathParam prePathParam,Transform parent)
	{
		GameObject paramObj = HTUtility.BuildPrefab(prePathParam.gameObject,parent);
		
		return paramObj.GetComponent<UIPathParam>();
	}
	
	public virtual Vector3[] GetPath(float z)
	{
		Vector3[] res = null;
		
		BoxCollider curRange = null;
		
		// Random.Range with int arguments excludes the maximum, so this yields 0 or 1, giving even
		// odds of reversing when reversal is permitted.
		bool isRevert = Random.Range(0,2)>0;
		
		if(!isPermitRevert)
			isRevert = false;
		
		if(!isRevert)
		{
			curRange = range;
		}
		else
		{
			curRange = revertRange;
		}
		
		res	= new Vector3[pathNodes.Length];
		
		var selfPos = judgePosition(curRange);
		
		// The same offset, measured from pathNodes[0], shifts every node in both directions, so
		// the path keeps its shape and the first node lands on the random point.
		var adjustLength = selfPos - pathNodes[0].position;
		
		for(int i=0;i<pathNodes.Length;++i)
		{
			
			int pathIndex = i;
			if(!isRevert)
				pathIndex = i;
			else
				pathIndex = pathNodes.Length-i-1;
			
			// Node world positions, shifted by the start offset, are used, with z replaced by the caller's value.
			res[i] = pathNodes[pathIndex].position + adjustLength;
			res[i].z = z;
			Debug.Log("path is "+res[i]);
			
		}
		
		return res;
	}
	
	private Vector3 judgePosition(BoxCollider curRange)
	{
		// Uses the collider's centre plus its transform position and its unscaled size. Example:
		// centre (0,0,0) at position (10,5,0) with size (4,2) gives x in [8,12] and y in [4,6].
		Vector3 val = curRange.center + curRange.transform.position;
		
		
		
		val.x = val.x + Random.Range(-curRange.size.x/2,curRange.size.x/2);
		val.y = val.y + Random.Range(-curRange.size.y/2,curRange.size.y/2);
		val.z = 0;
		
		return val;
	}
}
