// Replacement for NGUI: NGUITools, the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Volume of NGUI's button sounds (0 mutes them). Nothing is played here.
	/// </summary>
	public static float soundVolume { get; set; } = 1;

	/// <summary>
	/// Activates or deactivates go; null is ignored.
	/// </summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>
	/// The colour as the six hex digits of NGUI's text markup, e.g. red is "ff0000".
	/// </summary>
	public static string EncodeColor(Color c)
	{
		return string.Format("{0:x2}{1:x2}{2:x2}", ToByte(c.r), ToByte(c.g), ToByte(c.b));
	}

	/// <summary>
	/// The first camera that draws the layer, or null.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera camera in Object.FindObjectsOfType(typeof(Camera)))
			if ((camera.cullingMask & mask) != 0) return camera;
		return null;
	}

	/// <summary>
	/// Adds a child object to go that shows the named sprite of atlas.
	/// </summary>
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		GameObject child = new GameObject("Sprite");
		child.layer = go.layer;
		Transform t = child.transform;
		t.parent = go.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = new Vector3(1, 1, 1);
		UISprite sprite = child.AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	private static int ToByte(float value)
	{
		return (int)System.Math.Round(Mathf.Clamp01(value) * 255);
	}
}
