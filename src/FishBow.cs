/*
 * Empty MonoBehaviour: its constructor, Start, Update and Main all do nothing.
 */
using UnityEngine;
[System.Serializable]
public class FishBow : MonoBehaviour
{
    public FishBow()
    {
    }
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
