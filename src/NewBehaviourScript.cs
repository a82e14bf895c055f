using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; Start and Update are Unity callbacks and do nothing here, and Main has no
/// body.
/// </summary>
[System.Serializable]
public class NewBehaviourScript : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {

    }

    public virtual void Main()
    {

    }
}
