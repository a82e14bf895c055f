// Replacement for the touch gesture add-on: the static gesture events and what they carry. The engine stand-in
// has no touches, so nothing raises them; scripts subscribe and unsubscribe as with the add-on.
using UnityEngine;

/// <summary>
/// Gesture events of every finger and mouse button.
/// </summary>
public static class Gesture
{
	public delegate void TouchDownHandler(Vector2 pos, int fingerId);
	public delegate void TouchHandler(Vector2 pos, int fingerId);
	public delegate void Mouse1DownHandler(Vector2 pos);
	public delegate void MultiTapHandler(Tap tap);
	public delegate void PinchHandler(float val);
	public delegate void DraggingStartHandler(DragInfo dragInfo);
	public delegate void DraggingHandler(DragInfo dragInfo);
	public delegate void DraggingEndHandler(DragInfo dragInfo);

	public static event TouchDownHandler onTouchDownE;
	public static event TouchHandler onTouchE;
	public static event Mouse1DownHandler onMouse1DownE;
	public static event MultiTapHandler onMultiTapE;
	public static event PinchHandler onPinchE;
	public static event DraggingStartHandler onDraggingStartE;
	public static event DraggingHandler onDraggingE;
	public static event DraggingEndHandler onDraggingEndE;
}

/// <summary>
/// A drag: where the finger is and how far it moved since the last event, in screen pixels.
/// </summary>
public class DragInfo
{
	public Vector2 pos;
	public Vector2 delta;
}

/// <summary>
/// A tap at a screen position.
/// </summary>
public class Tap
{
	public Vector2 pos;
}

/// <summary>
/// The component that turns touches into the gesture events.
/// </summary>
public class TapDetector : MonoBehaviour
{
}
