/*
 * Empty MonoBehaviour whose constructor, Start, Update and Main contain no code.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class FishConfigManager : MonoBehaviour
{
    public FishConfigManager()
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
