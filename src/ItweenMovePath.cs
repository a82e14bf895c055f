/*
 * Starts the object looping along a named iTween path, moved so the path begins at a random ground
 * point inside a box. Start takes either the forward path with range or the reversed path with
 * revertRange. It shifts every node by one offset, puts the object on the first node, then hands
 * the array to iTween for a linear loop that turns the object to face along the path.
 */
using UnityEngine;

[System.Serializable]
public class ItweenMovePath : MonoBehaviour {
	public string pathName = null;
	public float time = 0;
	public BoxCollider range = null;
	public BoxCollider revertRange = null;
	public bool isPathRevert = false;
	

	private Vector3[] path_ = null;
	private BoxCollider range_ = null;

	public virtual void Start () {
		if(isPathRevert)
		{
			range_ = revertRange;
			path_ = iTweenPath.GetPathReversed(pathName);
		}
		else
		{
			range_ = range;
			path_ = iTweenPath.GetPath(pathName);
		}
		Vector3 start_point = judgePosition();
		
		Vector3 offset = start_point - path_[0];
		Debug.Log("offset is " +offset);
		for(int i = 0; i < path_.Length; ++i)
		{
			path_[i] += offset;
		}
		
		transform.position = path_[0];
		iTween.MoveTo(gameObject,iTween.Hash("path",path_,
		                                             "time",time,
		                                             "orienttopath",true,
		                                             "lookTime",.2f,
		                                             "looptype","loop",
		                                             "easetype","linear"));
	}
	
	public virtual void Update () {
	}
	
	private Vector3 judgePosition()
	{
 		Vector3 position = range_.center + range_.transform.position;  
 		position.x += Random.Range(	-range_.size.x/2	,	range_.size.x/2);  
 		position.z += Random.Range(	-range_.size.z/2,	range_.size.z/2); 
 		// The start point is forced to height 0, so a first node at y 3 moves every node down by
 		// 3.
 		position.y = 0;
 		return position; 
	}
}
