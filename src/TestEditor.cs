using UnityEngine;

/// <summary>
/// Has empty Unity callbacks and no behaviour.
/// </summary>
[System.Serializable]
public class TestEditor : MonoBehaviour
{	
	// Use this for initialization
	public virtual void Start ()
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	
	}

    public virtual void Main ()
    {
    }
		
}
