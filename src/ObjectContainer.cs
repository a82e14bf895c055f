/*
 * Holds an inspector-editable array of GameObjects on its GameObject.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ObjectContainer : MonoBehaviour
{
    public GameObject[] gameObjs;
}
