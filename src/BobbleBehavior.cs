/*
 * Rocks the object about its starting local rotation, adding a separate sine wave on each axis
 * every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class BobbleBehavior : MonoBehaviour
{
    public Vector3 offset_;
    public Vector3 Amplitude_;

    // Private
    private Vector3 startAngle_;

    public virtual void Start()
    {
        startAngle_ = transform.localEulerAngles;
    }

    public virtual void Update()
    {
        // offset_ sets each wave's angular speed and Amplitude_ its peak in degrees: offset_.y = 2
        // and Amplitude_.y = 10 swing yaw ±10° every π seconds.
        transform.localEulerAngles = startAngle_ +
                                     new Vector3(
                                         (Mathf.Sin(offset_.x*Time.time)*Amplitude_.x),
                                         (Mathf.Sin(offset_.y*Time.time)*Amplitude_.y),
                                         (Mathf.Sin(offset_.z*Time.time)*Amplitude_.z));
                                                         
        
    }
}
