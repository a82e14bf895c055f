/*
 * Turns screen drags into rotation of a tagged object picked by a raycast from a given camera.
 * Each frame, Update reads touches on Android and iPhone, or the left mouse button elsewhere, and
 * feeds them in as began, moved and ended events. Began picks the object, moved rotates it by the
 * change in position since the previous event, and ended releases it. Only one touch is followed
 * at a time: it is held in touch_ and matched by ID. Init must run first, because picking needs
 * the camera and the tag.
 */
using UnityEngine;

public class ShipRotate : MonoBehaviour
{
	public ShipRotate()
	{
		rotateSpeed = 1;
		up = new Vector3(0, 0, -1);
		// With left at zero, vertical drags cause no rotation unless the field is set.
		left = new Vector3(0, 0, 0);
	}

	public float rotateSpeed;

	public Vector3 up;

	public Vector3 left;

	protected TouchInfo touch_;

	protected Transform camera_;

	protected string tag_;

	protected Vector2 position_;

	protected GameObject selectObject_;

	public virtual void Init(Transform camera, string tag)
	{
		camera_ = camera;
		tag_ = tag;
	}

	public virtual void OnTouchSelfBegan(TouchInfo touch)
	{
		if (touch_ != null)
			return;
		GameObject selectObj = SelectObject(touch.pos);
		if ((selectObj != null) && selectObj.CompareTag(tag_))
		{
			touch_ = touch;
			selectObject_ = selectObj;
		}
	}

	public virtual void OnTouchSelfMoved(TouchInfo touch)
	{
		if (touch_ == null)
			return;
		if (touch_.touchID != touch.touchID)
			return;
		// The drag delta in pixels is scaled by rotateSpeed. For example, a 10 pixel move to the
		// right at speed 1 rotates by up times 10, which with the default up is -10 degrees about
		// local z.
		Vector3 diff = (touch.pos - touch_.pos) * rotateSpeed;
		selectObject_.transform.Rotate(up * diff.x);
		selectObject_.transform.Rotate(left * diff.y);
		// Keeping the newest touch makes each delta incremental rather than measured from the
		// press.
		touch_ = touch;
	}

	public virtual void OnTouchSelfEnded(TouchInfo touch)
	{
		if ((touch_ != null) && (touch_.touchID == touch.touchID))
			touch_ = null;
	}

	public virtual void Start()
	{
	}

	protected virtual GameObject SelectObject(Vector2 pos)
	{
		Ray ray = camera_.camera.ScreenPointToRay(pos);
		RaycastHit hit;
		if (!Physics.Raycast(ray, out hit, Mathf.Infinity))
			return null;
		return hit.transform.gameObject;
	}

	public virtual void Update()
	{
		if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				TouchPhase phase = touch.phase;
				if (phase == TouchPhase.Began)
					OnTouchSelfBegan(new TouchInfo(touch.fingerId, touch.position));
				else if (phase == TouchPhase.Moved)
					OnTouchSelfMoved(new TouchInfo(touch.fingerId, touch.position));
				else if (phase == TouchPhase.Canceled)
					OnTouchSelfEnded(new TouchInfo(touch.fingerId, touch.position));
				else if (phase == TouchPhase.Ended)
					OnTouchSelfEnded(new TouchInfo(touch.fingerId, touch.position));
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			position_.x = Input.mousePosition.x;
			position_.y = Input.mousePosition.y;
			OnTouchSelfBegan(new TouchInfo(0, position_));
		}
		else if (Input.GetMouseButton(0))
		{
			position_.x = Input.mousePosition.x;
			position_.y = Input.mousePosition.y;
			OnTouchSelfMoved(new TouchInfo(0, position_));
		}
		else if (Input.GetMouseButtonUp(0))
		{
			position_.x = Input.mousePosition.x;
			position_.y = Input.mousePosition.y;
			OnTouchSelfEnded(new TouchInfo(0, position_));
		}
	}
}
