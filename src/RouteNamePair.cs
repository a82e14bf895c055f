/*
 * Serializable pair holding the path of a defend route and of an attack route.
 */
using System;
using UnityEngine;

[Serializable]
public class RouteNamePair
{
	public string defendRoutePath_;
	public string attackRoutePath_;
}
