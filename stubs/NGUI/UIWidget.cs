// Replacement for NGUI: the widgets (UIWidget, UISprite, UILabel, UITexture). A widget holds what it shows;
// nothing is drawn. As in NGUI 2, a widget's local scale is its size in pixels and relativeSize scales it.
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	[SerializeField]
	protected Material mMat;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	public virtual Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}

	public Transform cachedTransform { get { return transform; } }

	/// <summary>
	/// The widget's size in units of its local scale.
	/// </summary>
	public virtual Vector2 relativeSize { get { return new Vector2(1, 1); } }

	/// <summary>
	/// The panel that the widget belongs to: the nearest one on it or above it. With none, one is added to
	/// the top object, as NGUI does.
	/// </summary>
	public UIPanel panel
	{
		get
		{
			for (Transform t = transform; ; t = t.parent) {
				UIPanel[] found = t.GetComponents<UIPanel>();
				if (found.Length > 0) return found[0];
				if (t.parent == null) return t.gameObject.AddComponent<UIPanel>();
			}
		}
	}

	/// <summary>
	/// The box around every active widget at or below root, in relativeTo's local space (all zero with none).
	/// </summary>
	internal static void CalculateBounds(Transform relativeTo, Transform root, out Vector3 min, out Vector3 max)
	{
		min = max = Vector3.zero;
		bool any = false;
		foreach (UIWidget widget in root.GetComponentsInChildren<UIWidget>()) {
			Vector2 half = widget.relativeSize * 0.5f;
			for (int corner = 0; corner < 4; ++corner) {
				Vector3 local = new Vector3(corner % 2 == 0 ? -half.x : half.x, corner < 2 ? -half.y : half.y, 0);
				Vector3 p = relativeTo.InverseTransformPoint(widget.transform.TransformPoint(local));
				if (!any) { min = max = p; any = true; continue; }
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	/// <summary>
	/// The atlas's material.
	/// </summary>
	public override Material material
	{
		get { return atlas != null ? atlas.spriteMaterial : null; }
	}

	/// <summary>
	/// The atlas's entry for spriteName, or null.
	/// </summary>
	public virtual UIAtlas.Sprite GetAtlasSprite()
	{
		return atlas != null ? atlas.GetSprite(spriteName) : null;
	}

	/// <summary>
	/// Sizes the widget to its sprite's pixels.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		UIAtlas.Sprite sprite = GetAtlasSprite();
		if (sprite != null) transform.localScale = new Vector3(sprite.outer.width, sprite.outer.height, 1);
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	/// <summary>
	/// The text, with NGUI's colour markup ("[ff0000]red[-]").
	/// </summary>
	public string text = "";

	/// <summary>
	/// Width in pixels past which lines wrap (0: no wrapping).
	/// </summary>
	public int lineWidth;

	public Effect effectStyle = Effect.None;

	/// <summary>
	/// Size of the printed text in units of the font size (the local scale): wide characters take one unit,
	/// others half a unit; one unit per line.
	/// </summary>
	public override Vector2 relativeSize
	{
		get
		{
			string plain = Regex.Replace(text ?? "", @"\[([0-9a-fA-F]{6}|-)\]", "");
			float wrap = lineWidth > 0 && transform.localScale.x > 0 ? lineWidth / transform.localScale.x : float.MaxValue;
			float width = 0;
			int lines = 0;
			foreach (string line in plain.Split('\n')) {
				float x = 0;
				++lines;
				foreach (char ch in line) {
					float w = ch < 128 ? 0.5f : 1f;
					if (x + w > wrap && x > 0) { width = Mathf.Max(width, x); x = 0; ++lines; }
					x += w;
				}
				width = Mathf.Max(width, x);
			}
			return new Vector2(width, lines);
		}
	}
}

public class UITexture : UIWidget
{
	/// <summary>
	/// The texture of the material.
	/// </summary>
	public Texture mainTexture
	{
		get { return material != null ? material.mainTexture : null; }
		set { if (material != null) material.mainTexture = value; }
	}
}
