/*
 * Serializable data holders: one groups a cabin's models by state together with its brand, the
 * other ties such a group to a CabinType.
 */
using System;
using UnityEngine;

[Serializable]
public class CabinStateObject {
	public CabinModelPair closed_;
	public CabinModelPair open_;
	public CabinModelPair building_;
	public CabinModelPair default_;
	public GameObject brand_;

	public CabinStateObject(){}
}

[Serializable]
public class CabinStateObjectPair {
	public CabinType type_;
	public CabinStateObject stateObject_;

	public CabinStateObjectPair(){}
}
