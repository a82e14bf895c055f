/*
 * Turns the object once at Start by a random angle on each axis, drawn from minus to plus that
 * axis's maximum. With the defaults only y turns, by up to 360 degrees either way.
 */
using System;
using UnityEngine;

[Serializable]
public class SM_randomRotation : MonoBehaviour {
    public float rotationMaxX;
    public float rotationMaxY = 360;
    public float rotationMaxZ;
    public virtual void Start ()
    {
        float xRotation;
        float yRotation;
        float zRotation;
        xRotation = UnityEngine.Random.Range(-rotationMaxX, rotationMaxX);
        yRotation = UnityEngine.Random.Range(-rotationMaxY, rotationMaxY);
        zRotation = UnityEngine.Random.Range(-rotationMaxZ, rotationMaxZ);
        transform.Rotate(xRotation, yRotation, zRotation);
    }
}
