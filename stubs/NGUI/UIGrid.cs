// Replacement for NGUI: UIGrid and UITable, which lay their children out in rows and columns.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays its children out in cells of one size.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>
	/// Cells per row (per column when vertical) before a new one starts; 0: one line.
	/// </summary>
	public int maxPerLine;
	public float cellWidth = 200;
	public float cellHeight = 200;
	public bool sorted;
	public bool hideInactive = true;

	/// <summary>
	/// Places the children from the grid's origin rightwards and downwards, one per cell, in child order
	/// (by name when sorted); inactive children are skipped when hideInactive is set.
	/// </summary>
	public virtual void Reposition()
	{
		int x = 0, y = 0;
		foreach (Transform t in Children(transform, sorted, hideInactive)) {
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}

	internal static List<Transform> Children(Transform parent, bool sorted, bool activeOnly)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; ++i) {
			Transform child = parent.GetChild(i);
			if (!activeOnly || child.gameObject.activeSelf) list.Add(child);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}
}

/// <summary>
/// Lays its children out in columns, each cell as large as the widgets of its child.
/// </summary>
public class UITable : MonoBehaviour
{
	/// <summary>
	/// Children per row; 0: all in one row.
	/// </summary>
	public int columns;
	public Vector2 padding;
	public bool sorted;
	public bool hideInactive = true;

	/// <summary>
	/// Places the active children from the table's origin rightwards and downwards; each column is as wide
	/// as its widest child and each row as high as its highest, plus padding on every side.
	/// </summary>
	public virtual void Reposition()
	{
		List<Transform> children = UIGrid.Children(transform, sorted, hideInactive);
		int cols = columns > 0 ? columns : Mathf.Max(children.Count, 1);
		int rows = (children.Count + cols - 1) / cols;
		Vector3[] mins = new Vector3[children.Count], maxs = new Vector3[children.Count];
		float[] widths = new float[cols], heights = new float[rows];
		for (int i = 0; i < children.Count; ++i) {
			UIWidget.CalculateBounds(children[i], children[i], out mins[i], out maxs[i]);
			Vector3 scale = children[i].localScale;
			widths[i % cols] = Mathf.Max(widths[i % cols], (maxs[i].x - mins[i].x) * scale.x + padding.x * 2);
			heights[i / cols] = Mathf.Max(heights[i / cols], (maxs[i].y - mins[i].y) * scale.y + padding.y * 2);
		}
		float top = 0;
		for (int row = 0; row < rows; ++row) {
			float left = 0;
			for (int col = 0; col < cols && row * cols + col < children.Count; ++col) {
				int i = row * cols + col;
				Transform t = children[i];
				Vector3 scale = t.localScale;
				t.localPosition = new Vector3(left + padding.x - mins[i].x * scale.x, top - padding.y - maxs[i].y * scale.y, t.localPosition.z);
				left += widths[col];
			}
			top -= heights[row];
		}
	}
}
