// Replacement for iTween's path component: a named list of nodes placed in a scene, looked up by name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	private static readonly Dictionary<string, iTweenPath> paths_ = new Dictionary<string, iTweenPath>();

	public string pathName = "";
	/// <summary>World points; a path not laid out in a scene has its start and end at the origin.</summary>
	public List<Vector3> nodes = new List<Vector3> { Vector3.zero, Vector3.zero };

	public virtual void OnEnable()
	{
		paths_[pathName.ToLower()] = this;
	}

	/// <summary>
	/// A copy of the nodes of the enabled path named requestedName (any case), or null.
	/// </summary>
	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath path;
		return paths_.TryGetValue(requestedName.ToLower(), out path) ? path.nodes.ToArray() : null;
	}

	/// <summary>
	/// GetPath, last node first.
	/// </summary>
	public static Vector3[] GetPathReversed(string requestedName)
	{
		Vector3[] nodes = GetPath(requestedName);
		if (nodes != null) System.Array.Reverse(nodes);
		return nodes;
	}
}
