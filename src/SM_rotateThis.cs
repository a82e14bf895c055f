/*
 * Spins the object every frame at the given degrees per second on each axis. Multiplying by
 * Time.deltaTime keeps the speed independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class SM_rotateThis : MonoBehaviour {
    public float rotationSpeedX = 90;
    public float rotationSpeedY;
    public float rotationSpeedZ;
    public bool local = true;
    private Vector3 rotationVector;

    public SM_rotateThis ()
    {
        rotationVector = new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ);
    }

    public virtual void Update ()
    {
        bool localMode = true;
        if (local == localMode)
        {
            // Rotate without a space argument turns about the object's own axes. When local is
            // false, the same turn is applied about the world axes.
            transform.Rotate(new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ) * Time.deltaTime);
        }
        if (!local)
        {
            transform.Rotate(new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ) * Time.deltaTime, Space.World);
        }
    }
}
