/*
 * Each frame turns this object to face the same way as the main camera.
 */
using UnityEngine;

public class BillBoard: MonoBehaviour {

    void Update () {
        if(Camera.main == null) return;
        Vector3 targetPos = Camera.main.transform.forward;
        transform.forward = targetPos;
    }

    public void Main() { }
}
