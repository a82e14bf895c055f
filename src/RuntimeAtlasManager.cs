/*
 * Cuts one sprite out of an NGUI atlas into its own small atlas, built from the Atlas/RuntimeAtlas
 * prefab. Each result is cached under the source atlas object's name joined with the sprite name.
 * BuildNewAtlas returns the cached atlas and raises its reference count, or builds a new one
 * starting at a count of 1. Remove and ClearAll destroy the atlas texture, material and object
 * without consulting referenceCount. The single instance is set in Awake and reached through
 * GetInstance. It survives scene loads, as does every atlas it builds.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuntimeAtlasPair
{
	public string name;
	public UIAtlas atlas;
	public int referenceCount;
}

public class RuntimeAtlasManager : MonoBehaviour
{
	public RuntimeAtlasManager()
	{
		atlasMap_ = new Dictionary<string, RuntimeAtlasPair>();
	}

	public void Awake()
	{
		GameObject.DontDestroyOnLoad(this.gameObject);
		// A second instance logs an error but still replaces instance_.
		if(instance_) Debug.LogError("Constructor twice!!!");
		instance_ = this;	
	}
	
	public static RuntimeAtlasManager GetInstance()
	{
		return instance_;
	}
	
	public UIAtlas BuildNewAtlas(UIAtlas playerAtlas, UIAtlas.Sprite sprite)
	{
		string atlasID = GetAtlasID(playerAtlas, sprite);
		
		UIAtlas atlas = null;
		RuntimeAtlasPair pair = null;
		
		if(atlasMap_.TryGetValue(atlasID, out pair) == true)
		{
			pair.referenceCount += 1;
			return pair.atlas;
		}
		
		atlas = BuildNewAtlasImpl(playerAtlas, sprite);
		
		if(atlas == null) return null;
		
		pair = new RuntimeAtlasPair();
		pair.name = atlasID;
		pair.atlas = atlas;
		pair.referenceCount = 1;
		
		atlasMap_[atlasID] = pair;
		
		// The new object is renamed to its key so that Remove can find its entry from the UIAtlas
		// alone.
		atlas.gameObject.name = atlasID;
		
		return atlas;
	}
	
	public void Remove(UIAtlas atlas)
	{
		if(atlasMap_.ContainsKey(atlas.gameObject.name) == true)
		{
			DestroyImmediate(atlas.spriteMaterial.mainTexture);
			DestroyImmediate(atlas.spriteMaterial);
			Destroy(atlas.gameObject);
			atlasMap_.Remove(atlas.gameObject.name);
		}
	}
	
	public void ClearAll()
	{
		foreach(RuntimeAtlasPair pair in atlasMap_.Values)
		{
			DestroyImmediate(pair.atlas.spriteMaterial.mainTexture);
			DestroyImmediate(pair.atlas.spriteMaterial);
			Destroy(pair.atlas.gameObject);
		}
		
		atlasMap_.Clear();
	}
	
	private UIAtlas BuildNewAtlasImpl(UIAtlas playerAtlas, UIAtlas.Sprite sprite)
	{
		UIAtlas atlas = (UIAtlas)GameObject.Instantiate(Resources.Load("Atlas/RuntimeAtlas", typeof(UIAtlas)));
		
		Rect rect = sprite.outer;
		int x = (int)rect.x;
		int y = (int)rect.y;
		int width = (int)rect.width;
		int height = (int)rect.height;
		
		Texture2D texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
		Texture2D atlasTexture = (Texture2D)playerAtlas.spriteMaterial.mainTexture;
		// GetPixels counts rows from the bottom, while sprite.outer counts y from the top. For a
		// 256-high texture and a 32-high sprite at y 16, the read starts at row 256 - 16 - 32 =
		// 208.
		Color[] colors = atlasTexture.GetPixels(x, atlasTexture.height - y - height, width, height);
		texture.SetPixels(colors);
		texture.Apply();
		
		Material material = new Material(atlas.spriteMaterial);
		material.mainTexture = texture;
		atlas.spriteMaterial = material;

		UIAtlas.Sprite newSprite = atlas.GetSprite("image");
		// The template's sprite named image is resized so it covers the whole new texture, with
		// its origin at 0,0.
		newSprite.outer = new Rect(0, 0, rect.width, rect.height);
		
		GameObject.DontDestroyOnLoad(atlas.gameObject);
		
		return atlas;
	}
	
	private string GetAtlasID(UIAtlas atlas, UIAtlas.Sprite sprite)
	{
		return atlas.gameObject.name + sprite.name;
	}
	
	Dictionary<string, RuntimeAtlasPair> atlasMap_;
	
	static RuntimeAtlasManager instance_;
}
