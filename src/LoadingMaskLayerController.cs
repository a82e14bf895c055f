/*
 * Loading overlay that starts fully transparent and, once lazyShowTime seconds pass, restores its
 * prefab alpha and spins the indicator endlessly.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

[Serializable]
public class LoadingMaskLayerController : MonoBehaviour {
	[NonSerialized]
	private const string GUI_PATH = "GUI/LoadingMaskLayer";

	public float lazyShowTime;
	public float roatateTime;
	public Transform indicatorTrans;
	
	private float curTime_;
	private float originAlpha;
	private UIPanel panel_;

	public LoadingMaskLayerController() {
		roatateTime = 3;
	}
	
	public static LoadingMaskLayerController Create() {
		GameObject go = (GameObject)Instantiate(Resources.Load(
			GUI_PATH, typeof(GameObject)));
		return go.GetComponent<LoadingMaskLayerController>();
	}

	public virtual void Start () {
		panel_ = gameObject.GetComponent<UIPanel>();
		curTime_ = 0;
		// Keeps the prefab's alpha so ShowIndicator can restore it later.
		originAlpha = panel_.alpha;
		panel_.alpha = 0;
		
		var eulerAngles = transform.localEulerAngles;
		eulerAngles.x = 0;
		transform.localEulerAngles = eulerAngles;
	}

	public virtual void Update () {
		if (curTime_ >= 0) {
			curTime_ += Time.deltaTime;
			if (curTime_ > lazyShowTime) {
				ShowIndicator();
				// A negative value stops the timer, so the indicator is shown only once.
				curTime_ = -1;
			}
		}
	}
	
	public virtual void ShowIndicator() {
		panel_.alpha = originAlpha;
		// A From tween spins the indicator from 720 degrees back to its current rotation,
		// linearly, restarting every roatateTime seconds, which defaults to 3.
		HOTween.From(indicatorTrans, roatateTime
			, new TweenParms().Prop("localRotation", new Vector3(0, 0, 720))
			.Ease(EaseType.Linear).Loops(-1, LoopType.Restart)).Play();
	}

	public virtual void End() {
		transform.parent = null;
		Destroy(gameObject);
	}
}
