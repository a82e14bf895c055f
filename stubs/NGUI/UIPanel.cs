// Replacement for NGUI: UIPanel (the area a group of widgets is seen through), UIDrawCall and BetterList.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;

	/// <summary>
	/// The clipping area in the panel's local space: its centre and size (size zero: the whole screen).
	/// Dragging the panel moves the area the other way, so it stays put on the screen.
	/// </summary>
	public Vector2 clipCenter;
	public Vector2 clipSize;

	/// <summary>
	/// The draw calls that render the panel's widgets; nothing is rendered here, so there are none.
	/// </summary>
	public BetterList<UIDrawCall> drawCalls { get; } = new BetterList<UIDrawCall>();

	/// <summary>
	/// The active widgets that belong to this panel.
	/// </summary>
	public BetterList<UIWidget> widgets
	{
		get
		{
			BetterList<UIWidget> list = new BetterList<UIWidget>();
			foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
				if (widget.panel == this) list.Add(widget);
			return list;
		}
	}

	/// <summary>
	/// How far content spanning min..max (panel space) must move to fill the clipping area: on each axis,
	/// negative when its low edge is inside the area, positive when its high edge is, else zero.
	/// </summary>
	public virtual Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector2 viewMin, viewMax;
		GetView(out viewMin, out viewMax);
		return new Vector3(Constrain(min.x, max.x, viewMin.x, viewMax.x), Constrain(min.y, max.y, viewMin.y, viewMax.y), 0);
	}

	internal void GetView(out Vector2 min, out Vector2 max)
	{
		Vector2 size = clipSize.x > 0 || clipSize.y > 0 ? clipSize : new Vector2(Screen.width, Screen.height);
		min = new Vector2(clipCenter.x - size.x / 2, clipCenter.y - size.y / 2);
		max = new Vector2(clipCenter.x + size.x / 2, clipCenter.y + size.y / 2);
	}

	private static float Constrain(float min, float max, float viewMin, float viewMax)
	{
		if (min > viewMin) return viewMin - min;
		if (max < viewMax) return viewMax - max;
		return 0;
	}
}

/// <summary>
/// One batch of a panel's widgets drawn with one material.
/// </summary>
public class UIDrawCall : MonoBehaviour
{
	public Material material;
}

/// <summary>
/// NGUI's list: the first size items of buffer.
/// </summary>
public class BetterList<T>
{
	public T[] buffer = new T[0];
	public int size;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	internal void Add(T item)
	{
		if (size == buffer.Length) System.Array.Resize(ref buffer, size == 0 ? 8 : size * 2);
		buffer[size++] = item;
	}
}
