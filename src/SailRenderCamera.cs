/*
 * Bakes sail textures. It points a camera that is normally disabled at a mesh renderer and a logo
 * renderer and renders them once into a new 128 by 128 RenderTexture. Baked textures are cached
 * under a key built from the base texture name and the part and colour ids, so a repeat request
 * returns the cached texture. Clear destroys every cached texture and empties the cache.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SailRenderCamera : MonoBehaviour {
	/// <summary>
	/// Size of every baked texture.
	/// </summary>
	private static int RENDER_WIDTH = 128;
	private static int RENDER_HEIGHT = 128;
	
	public Renderer meshRenderer_;
	public Renderer logoRenderer_;
	/// <summary>
	/// Textures in this map are destroyed only by Clear.
	/// </summary>
	private Dictionary<string, RenderTexture> textureMap_;
	
	public SailRenderCamera(){
		textureMap_ = new Dictionary<string, RenderTexture>();
	}

	public void Awake () {
		// Kept disabled so it draws only when Render is called explicitly.
		camera.enabled = false;
	}
	
	public void Clear(){
		foreach(RenderTexture renderTexture in textureMap_.Values){
			DestroyImmediate(renderTexture);
		}
		textureMap_.Clear();
	}
	
	public RenderTexture CreateTexture(Texture2D tex2D, SailPartType meshTexPart, int meshColorId,
					SailPartType logoPart, int logoColorId) {
		var texId = AssembleID(tex2D.name, meshTexPart, meshColorId, logoPart, logoColorId);
		Debug.Log("tex id is " + texId);
		RenderTexture renderTexture = null;
		// A cache hit returns the existing texture, so every caller with the same key shares one
		// instance.
		if(textureMap_.TryGetValue(texId, out renderTexture)){
			Debug.Log("has the texture now " + texId);
			return renderTexture;
		}
		renderTexture = BuildNewSailTex(tex2D, meshTexPart, meshColorId, logoPart, logoColorId);
		textureMap_[texId] = renderTexture;
		return renderTexture;
	}
	
	private RenderTexture BuildNewSailTex(Texture2D tex2D, SailPartType meshTexPart, int meshColorId,
					SailPartType logoPart, int logoColorId){
		var meshTexColor = SailColorFactory.GetInstance().GetMeshColor(meshColorId);
		var logoColor = SailColorFactory.GetInstance().GetLogoColor(logoColorId);
		
		Texture2D meshTex = null;  // 网格
		// A null part leaves its texture null, which clears that slot on the material.
		if(meshTexPart != null)
			meshTex = Resources.Load(meshTexPart.texturePath_) as Texture2D;
		Texture2D logoTex = null;  // logo贴图
		if(logoPart != null)
			logoTex = Resources.Load(logoPart.texturePath_) as Texture2D;
		
		// A depth argument of 0 creates the texture without a depth buffer.
		var renderTexture = new RenderTexture(RENDER_WIDTH, RENDER_HEIGHT, 0);
	
		camera.enabled = true;
		meshRenderer_.material.mainTexture = tex2D;
		meshRenderer_.material.color = meshTexColor;
		meshRenderer_.material.SetTexture("_FlagTex", meshTex);
		
		logoRenderer_.material.color = logoColor;
		logoRenderer_.material.mainTexture = logoTex;
	
		// The camera renders once into the new texture. The target and the active texture are then
		// reset, so later rendering is not redirected into it.
		RenderTexture.active = renderTexture;
		camera.targetTexture = renderTexture;
		camera.Render();
		camera.targetTexture = null;
		RenderTexture.active = null;
		camera.enabled = false;
		
		return renderTexture;
	}
	
	private string AssembleID(string prefix, SailPartType meshTexPart, int meshColorId,
					 SailPartType logoPart, int logoColorId){
		// A missing part counts as id 0 in the key.
		var meshPartId = 0;
		var logoPartId = 0;
		if(meshTexPart != null)
			meshPartId = meshTexPart.id_;
		if(logoPart != null)
			logoPartId = logoPart.id_;
		
		// Joins the ids with separators. For example, logo part 2 with logo colour 3 and no mesh
		// part gives "_0_0_2_3", so every combination gets its own key.
		var ret = "_" + meshPartId;
		ret += "_" + meshColorId;
		ret += "_" + logoPartId;
		ret += "_" + logoColorId;
		return prefix + ret;
	}
}
