/*
 * Manages the material instances on a sail model's renderer. Replace or CopyMats must run first:
 * each picks the sail slot, the one whose name matches sailMaterial's instance name, or slot zero,
 * and records its main texture. SetTexture and Revert then swap the textures and hide or show the
 * ornaments.
 */
using UnityEngine;

[System.Serializable]
public class SailBehavior : MonoBehaviour {
	
	public Material sailMaterial;
	public GameObject[] originOrnaments;
	
	[System.NonSerialized]
	private static string SHADER_FLAG_TEXTURE_NAME = "_FlagTex";
	[System.NonSerialized]
	private static string COLOR_NAME = "_Color";
	[System.NonSerialized]
	private static string NAME_SUFIX = " (Instance)";
	
	private Material[] mats_;
	
	private Material realSailMat_;
	
	private Texture originTex_;

	public virtual void Replace(SailInnerType sailModelType, bool isForUI) {
		// Reading renderer.materials gives this renderer its own copies, so edits made here leave
		// the shared assets unchanged.
		mats_ = this.transform.renderer.materials;
		Shader replaceShader = null;
		if (isForUI) {
			replaceShader = Shader.Find("Mobile/Custom/TransparentColor");
		}
		for (int i = 0; i < mats_.Length; i++) {
			Debug.Log(mats_[i].name + " replace the sail " + sailMaterial.name);
			var cacheName = sailMaterial.name + NAME_SUFIX;
			if (mats_[i].name == cacheName) {
				// A matching slot gets a new material loaded from matPath and keeps the cached
				// name so later lookups still match. With no texture path, realSailMat_ is not set
				// here.
				var mat = new Material((Material)Resources.Load(sailModelType.matPath, typeof(Material)));
				mat.name = cacheName;
				mats_[i] = mat;
				mat.color = sailModelType.color;
				if (sailModelType.texturePath == null) {
					continue;
				}
				mat.SetTexture(SHADER_FLAG_TEXTURE_NAME, (Texture)Resources.Load(sailModelType.texturePath, typeof(Texture)));
				realSailMat_ = mat;
			} else if (isForUI) {
				mats_[i].shader = replaceShader;
				mats_[i].color = Color.clear;
			}
		}
		if (realSailMat_ == null) {
			realSailMat_ = mats_[0];
		}
		originTex_ = realSailMat_.mainTexture;
		this.transform.renderer.materials = mats_;
	}
	
	public virtual void SetTexture(Texture baseTex, Texture tex) {
		realSailMat_.mainTexture = tex;
		realSailMat_.SetTexture(SHADER_FLAG_TEXTURE_NAME, baseTex);
		foreach (GameObject go in originOrnaments) {
			go.SetActive(false);
			Debug.Log("ornaments are false now ");
		}
	}
	
	public virtual Texture GetTexture() {
		return realSailMat_.mainTexture;
	}
	
	public virtual void Revert() {
		realSailMat_.mainTexture = originTex_;
		realSailMat_.SetTexture(SHADER_FLAG_TEXTURE_NAME, null);
		foreach (GameObject go in originOrnaments) {
			go.SetActive(true);
		}
	}
	
	public virtual void CopyMats() {
		mats_ = this.transform.renderer.materials;
		this.transform.renderer.materials = mats_;
		// If several slots match, the last one becomes realSailMat_.
		for (int i = 0; i < mats_.Length; i++) {
			var cacheName = sailMaterial.name + NAME_SUFIX;
			if (mats_[i].name == cacheName) {
				realSailMat_ = mats_[i];
			}
		}
		if (realSailMat_ == null) {
			realSailMat_ = mats_[0];
		}
		originTex_ = realSailMat_.mainTexture;
	}
	
	public virtual void OnDestroy() {
		if (mats_ == null) {
			return;
		}
		foreach (Material mat in mats_) {
			Object.DestroyImmediate(mat);
		}
	}
	
	public virtual void Main() {
		
	}
}
