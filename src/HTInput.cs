/*
 * Turns mobile touches, or the left mouse button on other platforms, into began, moved and ended
 * messages sent to this GameObject under the names in touchBeganName, touchMovedName and
 * touchEndedName, each carrying a TouchInfo. A touch or press that starts over the GUI layer, or
 * while UIManager masks input, is swallowed for its whole lifetime, so receivers only see gestures
 * that began on the game world. The mouse is reported as pointer 0.
 */
using System.Collections.Generic;
using UnityEngine;

// 屏幕触控坐标信息.
[System.Serializable]
public class TouchInfo
{
    /// <summary>
    /// Finger id from Unity's Touch, or 0 for the mouse.
    /// </summary>
    public int touchID;
    public Vector3 pos;

    public TouchInfo(int id, Vector3 position)
    {
        touchID = id;
        pos = position;
    }
    
}

/// <summary>
/// 对触控动作进行识别的类.
/// </summary>
[System.Serializable]
public sealed class HTInput : MonoBehaviour 
{
    /// <summary>
    /// Method names passed to SendMessage; DontRequireReceiver means a missing handler is not an
    /// error.
    /// </summary>
    public string touchBeganName = "OnTouchBegan";
    public string touchMovedName = "OnTouchMoved";
    public string touchEndedName = "OnTouchEnded";

    Vector2 position_ = new Vector2();
    bool isMask_ = false;
    bool isDown_ = false;
    /// <summary>
    /// Finger ids whose touch began over UI; their moved and ended phases are suppressed until
    /// Ended or Canceled removes the id.
    /// </summary>
    List<int> ignoreTouchList_ = new List<int>();

    public void Start()
    {
    }

    public void Update() 
    {
		// While masked, Update sends nothing and clears isDown_, so a mouse drag in progress ends
		// without an ended message.
		if (isMask_)
		{
			isDown_ = false;
        }
        else if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch curTouch = Input.GetTouch(i);
                TouchPhase phase = curTouch.phase;
                if (phase == TouchPhase.Began)
                {
                    if (CheckUIEvents(curTouch.position))
                        ignoreTouchList_.Add(curTouch.fingerId);
                    else
                        gameObject.SendMessage(touchBeganName, 
                            new TouchInfo(curTouch.fingerId, curTouch.position),
                            SendMessageOptions.DontRequireReceiver);
                }
                else if (phase == TouchPhase.Moved)
                {
                    if (!ignoreTouchList_.Contains(curTouch.fingerId))
                        gameObject.SendMessage(touchMovedName, 
                            new TouchInfo(curTouch.fingerId, curTouch.position),
                            SendMessageOptions.DontRequireReceiver);
                }
                else if (phase == TouchPhase.Ended)
                {
                    if (!ignoreTouchList_.Contains(curTouch.fingerId))
                        gameObject.SendMessage(touchEndedName, 
                            new TouchInfo(curTouch.fingerId, curTouch.position),
                            SendMessageOptions.DontRequireReceiver);
                    else
                        ignoreTouchList_.Remove(curTouch.fingerId);
                }
                else if (phase == TouchPhase.Canceled)
                {
                    // Canceled is reported through the ended message, so receivers need no
                    // separate cancel handler.
                    if (!ignoreTouchList_.Contains(curTouch.fingerId))
                        gameObject.SendMessage(touchEndedName, 
                            new TouchInfo(curTouch.fingerId, curTouch.position),
                            SendMessageOptions.DontRequireReceiver);
                    else
                        ignoreTouchList_.Remove(curTouch.fingerId);
                }
                else
                { // TouchPhase.Stationary
                }
            }
        }
        else
        {
            // A press that lands on UI leaves isDown_ false, so the hold and release that follow
            // produce no moved or ended message.
            if (Input.GetMouseButtonDown(0) && !isDown_)
            {
                position_.x = Input.mousePosition.x;
                position_.y = Input.mousePosition.y;
                if (!CheckUIEvents(position_))
                {
                    isDown_ = true;
                    gameObject.SendMessage(touchBeganName,
                        new TouchInfo(0, position_),
                        SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (Input.GetMouseButton(0) && isDown_)
            {
                // Moved is sent only when the pointer changed position since the last message, so
                // a button held still sends nothing.
                if (position_.x != Input.mousePosition.x ||
                    position_.y != Input.mousePosition.y)
                {
                    position_.x = Input.mousePosition.x;
                    position_.y = Input.mousePosition.y;
                    gameObject.SendMessage(touchMovedName,
                        new TouchInfo(0, position_),
                        SendMessageOptions.DontRequireReceiver);
                }
            }
            else if (Input.GetMouseButtonUp(0) && isDown_)
            {
                position_.x = Input.mousePosition.x;
                position_.y = Input.mousePosition.y;
                gameObject.SendMessage(touchEndedName,
                    new TouchInfo(0, position_),
                    SendMessageOptions.DontRequireReceiver);
                isDown_ = false;
            }
        }
    }

    public bool CheckUIEvents(Vector2 pos)
    {
        if (UIManager.GetInstance().GetIsMaskInput())
            return true;

        // Looks up the camera that renders the layer named gui; with no such camera the point
        // never counts as UI.
        Camera cam = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("gui"));

        //If our touch event is within the perspective of this camera...
        if (cam)
        {
            var ray = cam.ScreenPointToRay(pos);

            RaycastHit hit = new RaycastHit();
            // The mask 1 << layer limits the raycast to colliders on the gui layer, at unlimited
            // distance.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity,
                    1 << LayerMask.NameToLayer("gui")))
            {
                return true;
            }
        }
        return false;
    }
}
