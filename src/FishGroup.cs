/*
 * Moves a group of fish along one shared path, each child keeping its horizontal offset, and
 * removes the group when the movement ends. StartSwim picks a path and places the group at its
 * first point. It then gives every direct child an iTween move whose completion calls OnComplete
 * on the group. GetChildPath derives each child's offset path.
 */
using UnityEngine;

[System.Serializable]
public class FishGroup : MonoBehaviour
{
	public float moveTime;

    public float lookTime;
	
	public int id;

    public FishPathParam[] specialPaths;
	
	/// <summary>
	/// Defaults of 15 s and 0.2 s; values serialized on the component replace them.
	/// </summary>
	public FishGroup(){
		moveTime = 15;
		lookTime = 0.2f;
	}

    public virtual void StartSwim(FishPathParam pathParam, float depth)
    {
        FishPathParam param = pathParam;
        if (specialPaths != null)
        {
            FishPathParam[] tempArray = new FishPathParam[1 + specialPaths.Length];
            System.Array.Copy(specialPaths, tempArray, specialPaths.Length);
            tempArray[specialPaths.Length] = pathParam;
            // With two special paths there are three candidates, each with a 1/3 chance, because
            // Random.Range excludes its int maximum.
            param = tempArray[Random.Range(0, tempArray.Length)];
        }
        Vector3[] path = param.GetPath(depth);
		transform.position = path [0];
		foreach (Transform child in transform) {
			Vector3[] childPath = GetChildPath(path, child);
			// Duration scales with the scene speed rate: 15 s at rate 0.8 gives 12 s.
			iTween.MoveTo (child.gameObject, iTween.Hash ("path",childPath, "time", moveTime * FishManager.GetInstance().GetSceneSpeedRate(), "orienttopath", true,
				"lookTime", lookTime,"easetype","linear", "oncomplete", "OnComplete", "oncompletetarget", gameObject));
        }
        BoxCollider[] colliders = (BoxCollider[])transform.GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider bollider in colliders)
        {
            if (bollider.transform == transform)
            {
                continue;
            }
            // Shifts each child collider's center along its local y to where the world origin lies
            // in that collider's space, keeping x and z. The group's own collider is skipped.
            Vector3 localPos = bollider.transform.InverseTransformPoint(0, 0, 0);
            Vector3 center = bollider.center;
            center.y = localPos.y;
            bollider.center = center;
        }
	}


	public virtual Vector3[] GetChildPath(Vector3[] path, Transform childTrans){
		// Only the local x and z are added: a child at (1,3,2) follows every path point moved by
		// (1,0,2).
		Vector3 addPos = childTrans.localPosition;
		addPos.y = 0;
		Vector3[] childPath = new Vector3[path.Length];
		for (int i=0; i<path.Length; ++i) {
			childPath[i] = path[i] + addPos;
		}
		return childPath;
	}
	
	/// <summary>
	/// Every child's move calls this, so the first one to complete destroys the whole group.
	/// </summary>
	public virtual void OnComplete(){
		Destroy (gameObject);
	}
	
	public virtual float GetZSize(){
		BoxCollider boxCollider = (BoxCollider)collider;
		return boxCollider.size.y;
	}
	
	public virtual int GetEmergeRate(){
		return 1;
	}

    public virtual void Main()
    {
    }
}
