/*
 * Full-screen mask overlay with two modes. One is a black mask at noBlurAlpha_. The other adds the
 * blur texture under a black mask at blurAlpha_. Create calls Init before Start, and Init gives
 * the mask its own copy of the material so colour changes stay on this instance. SetTexture
 * supplies the RenderTexture that the blur object shows.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

[Serializable]
public class MaskLayerController : MonoBehaviour {
	[NonSerialized]
	private const string GUI_PATH = "GUI/MaskLayer";

	public Transform scaleTrans_;
	public UITexture normalMask_;
	public UITexture maskTex_;
	public UITexture blurObject_;	
	public float noBlurAlpha_;
	public float blurAlpha_;

	private bool isBlur_;

	private Material maskMat_;
	
	public static MaskLayerController Create() {
		GameObject go = (GameObject) Instantiate(Resources.Load(GUI_PATH, 
			typeof(GameObject)));
		MaskLayerController controller = go.GetComponent<MaskLayerController>();
		controller.Init();
		return controller;
	}
	
	public virtual void Init() {
		// Copying the material keeps the later colour edits from reaching other users of the
		// original material.
		maskMat_ = new Material(normalMask_.material);
		normalMask_.material = maskMat_;
	}
	
	public virtual void Start () {
		isBlur_ = true;
		ScaleObject(scaleTrans_);
		var eulerAngles = transform.localEulerAngles;
		eulerAngles.x = 0;
		transform.localEulerAngles = eulerAngles;
	}
	
	public virtual void ShowNormalMask() {
		normalMask_.material = maskMat_;
		// The current colour is read and then discarded; only black with the configured alpha is
		// applied.
		Color coff = maskMat_.color;
		coff = Color.black;
		coff.a = noBlurAlpha_;
		
		maskMat_.color = coff;
		
		normalMask_.gameObject.SetActive(true);
		blurObject_.gameObject.SetActive(false);
		isBlur_ = false;
	}
	
	public virtual void End() {
		transform.parent = null;
		Destroy(gameObject);
	}

	public virtual void ShowMaskTex(bool isShow) {
		maskTex_.gameObject.SetActive(isShow);
	}
	
	public virtual void ShowBlurObject() {
		normalMask_.material = maskMat_;
		normalMask_.gameObject.SetActive(true);
		blurObject_.gameObject.SetActive(true);
		
		Color coff = maskMat_.color;
		coff = Color.black;
		// The blur mode uses blurAlpha_ on the same black colour that ShowNormalMask uses.
		coff.a = blurAlpha_;
		maskMat_.color = coff;
		
		ScaleObject(blurObject_.transform);
		isBlur_ = true;
	}
	
	public virtual void SetMaskPosZ(float val) {
		// Converts an absolute z into an offset from this layer: val 10 with the layer at z 4 puts
		// the mask at local z 6.
		float offset = val - transform.localPosition.z;
		
		Vector3 vpos = normalMask_.transform.localPosition;
		vpos.z = offset;
		normalMask_.transform.localPosition = vpos;
	}

	public virtual void ScaleObject(Transform trans) {
		float scale = UIManager.GetInstance().GetScale();
		// Screen size divided by the UI scale: a 1280x720 screen at scale 2 gives 640x360.
		trans.localScale = new Vector3(Screen.width / scale,
		                               Screen.height / scale, 1);
	}
	
	public virtual void SetTexture(RenderTexture renderTexture) {
		blurObject_.mainTexture = renderTexture;
	}
}
