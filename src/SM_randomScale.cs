/*
 * Gives the object a uniform random scale between minScale and maxScale once at Start, e.g. 1.5 on
 * every axis.
 */
using System;
using UnityEngine;

[Serializable]
public class SM_randomScale : MonoBehaviour {
    public float minScale = 1;
    public float maxScale = 2;
    public virtual void Start ()
    {
        float Scale;
        Scale = UnityEngine.Random.Range(minScale, maxScale);
        transform.localScale = new Vector3(Scale, Scale, Scale);
    }

    public virtual void Update ()
    {

    }
}
