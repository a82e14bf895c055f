// Replacement for NGUI: UIDraggablePanel, a clipped panel whose content scrolls. The engine stand-in has no
// touches, so it moves only when the game moves it (Move, ResetPosition).
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>
	/// Whether the content springs back when dragged past its far end.
	/// </summary>
	public bool isSpringPositive = true;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	/// <summary>
	/// The box around the content, in the panel's local space.
	/// </summary>
	public Bounds bounds
	{
		get
		{
			Vector3 min, max;
			UIWidget.CalculateBounds(transform, transform, out min, out max);
			return new Bounds((min + max) * 0.5f, max - min);
		}
	}

	public bool shouldMoveHorizontally { get { return bounds.size.x > ViewSize().x; } }

	public bool shouldMoveVertically { get { return bounds.size.y > ViewSize().y; } }

	/// <summary>
	/// Where the content is scrolled to: the panel's local position. Setting it scrolls there.
	/// </summary>
	public Vector3 Move
	{
		get { return transform.localPosition; }
		set { MoveRelative(value - transform.localPosition); }
	}

	/// <summary>
	/// Scrolls the content back to its start: its left and top edges on those of the clipping area.
	/// </summary>
	public virtual void ResetPosition()
	{
		Vector3 min, max;
		UIWidget.CalculateBounds(transform, transform, out min, out max);
		Vector2 viewMin, viewMax;
		panel.GetView(out viewMin, out viewMax);
		Vector3 offset = Vector3.zero;
		if (shouldMoveHorizontally) offset.x = viewMin.x - min.x;
		if (shouldMoveVertically) offset.y = viewMax.y - max.y;
		MoveRelative(offset);
	}

	private void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		UIPanel p = panel;
		p.clipCenter = new Vector2(p.clipCenter.x - relative.x, p.clipCenter.y - relative.y);
	}

	private Vector2 ViewSize()
	{
		Vector2 viewMin, viewMax;
		panel.GetView(out viewMin, out viewMax);
		return new Vector2(viewMax.x - viewMin.x, viewMax.y - viewMin.y);
	}
}
