/*
 * Keeps the trail object hidden from Start until TargetDir is called, which shows it.
 */
using UnityEngine;

public class TrailSmoke : MonoBehaviour {
    public GameObject trailObject;
	// Use this for initialization
	void Start () {
        trailObject.SetActive(false);
	}

    public void TargetDir(bool isDefend)
    {
        trailObject.SetActive(true);
    }

    public void Main() { }
}
