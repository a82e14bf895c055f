/*
 * While enabled, OnPinch and OnDragging are subscribed to the Gesture events, and they are removed
 * on disable, so subclasses override the empty handlers to react.
 */
using UnityEngine;

[System.Serializable]
public class Listener : MonoBehaviour {
	public Listener() {
	}

	public virtual void Start () {
	}

	public virtual void OnEnable () {
		Gesture.onPinchE += OnPinch;
		Gesture.onDraggingE += OnDragging;
	}

	public virtual void OnDisable () {
		Gesture.onPinchE -= OnPinch;
		Gesture.onDraggingE -= OnDragging;
	}

	public virtual void Update () {
	}

	public virtual void OnDragging ( DragInfo dir ) {
	}

	public virtual void OnPinch ( float val ) {
	}
}
