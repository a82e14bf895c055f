/*
 * Keeps the assigned wheel transform turning endlessly around its Z axis with a single looping
 * tween.
 */
using UnityEngine;
using Holoville.HOTween;

[System.Serializable]
public class SplashController : MonoBehaviour {
	public Transform wheelTrans;
	/// <summary>
	/// From runs from 720 degrees on Z back to the current rotation over 4 seconds, two turns, and
	/// Loops(-1) restarts it forever.
	/// </summary>
	public virtual void Start() => HOTween.From(wheelTrans, 4f, new TweenParms().Prop("rotation", new Vector3(0f, 0f, 720f)).Ease(EaseType.Linear).Loops(-1, LoopType.Restart)).Play();
	public virtual void Update() {
	}
	public virtual void Main() {
	}
}
