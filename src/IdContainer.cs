/*
 * Stores a single public integer id on its GameObject.
 */
using UnityEngine;
using System;

[System.Serializable]
public class IdContainer : MonoBehaviour
{
    public int id;
}
