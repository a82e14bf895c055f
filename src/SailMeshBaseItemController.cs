/*
 * An empty MonoBehaviour with no-op Start, Update and Main methods.
 */
using System;
using UnityEngine;

[Serializable]
public class SailMeshBaseItemController : MonoBehaviour
{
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
