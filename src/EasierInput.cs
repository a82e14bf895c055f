/*
 * Turns mobile touches into press and click messages for whatever a ray from camera_ hits; on
 * other platforms the left mouse button acts as touch 0. Update routes each touch phase to the
 * OnTouchSelf handlers, which follow one touch at a time: a press on a hit object stores the touch
 * and sends OnPress true, moving too far releases the press and drops the object, and ending sends
 * OnPress false and OnClick to any object still selected.
 */
using UnityEngine;
using System;

[System.Serializable]
public class EasierInput : MonoBehaviour
{
    public Transform camera_;
    public float moveMaxOffset_;

    /// <summary>
    /// The touch being followed; while it is set, further began touches are ignored, and null means
    /// no touch is followed.
    /// </summary>
    protected TouchInfo touch_;
    protected Vector2 position_;
    /// <summary>
    /// Target of the current press; cleared on a drag or on release, so OnClick is sent at most
    /// once per press.
    /// </summary>
    protected  GameObject selectObject_;

    public EasierInput()
    {
        moveMaxOffset_ = 1;
    }

    public virtual void OnTouchSelfBegan(TouchInfo touch)
    {
        if (touch_ != null)
            return;

        GameObject obj = this.SelectObject(touch.pos);
        if (obj != null)
        {
            touch_ = touch;
            selectObject_ = obj;

            selectObject_.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void OnTouchSelfMoved(TouchInfo touch)
    {
        if (touch_ == null)
            return;

        if (touch_.touchID != touch.touchID)
            return;

        // Compares squared distance, so moving more than one pixel with the default offset of 1
        // cancels the click and releases the press.
        if ((touch.pos - touch_.pos).sqrMagnitude > moveMaxOffset_)
        {
            if (selectObject_ != null)
                selectObject_.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            selectObject_ = null;
        }
        // Updated on every move, so the threshold is measured between consecutive move events, not
        // from where the touch began.
        touch_ = touch;
    }

    public virtual void OnTouchSelfEnded(TouchInfo touch)
    {
        if (touch_ != null && touch_.touchID == touch.touchID)
            touch_ = null;

        if (selectObject_ != null)
        {
            selectObject_.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            selectObject_.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            selectObject_ = null;
        }
    }

    protected virtual GameObject SelectObject(Vector2 pos)
    {
        Ray ray = default(Ray);
        ray = camera_.camera.ScreenPointToRay(pos);
        RaycastHit hit = default(RaycastHit);
        // Returns the GameObject of the hit transform for any collider hit at unlimited distance,
        // or null when the ray hits nothing.
        return !Physics.Raycast(ray, out hit, float.PositiveInfinity) ? null : hit.transform.gameObject;
    }

    public virtual void Update()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            int i = 0;
            for (int count = Input.touchCount; i < count; i++)
            {
                Touch tch = Input.GetTouch(i);
                TouchPhase ph = tch.phase;
                if (ph == TouchPhase.Began)
                {
                    this.OnTouchSelfBegan(new TouchInfo(tch.fingerId, tch.position));
                }
                else if (ph == TouchPhase.Moved)
                {
                    this.OnTouchSelfMoved(new TouchInfo(tch.fingerId, tch.position));
                }
                else if (ph == TouchPhase.Ended)
                {
                    this.OnTouchSelfEnded(new TouchInfo(tch.fingerId, tch.position));
                }
                else if(ph == TouchPhase.Canceled) 
                {
                    this.OnTouchSelfEnded(new TouchInfo(tch.fingerId, tch.position));
                }
            }
        }
        else
        {
            // On the press frame GetMouseButton is also true, so Down is tested first; on the
            // release frame GetMouseButton is false, so control reaches the GetMouseButtonUp
            // branch.
            if (Input.GetMouseButtonDown(0))
            {
                position_.x = Input.mousePosition.x;
                position_.y = Input.mousePosition.y;
                this.OnTouchSelfBegan(new TouchInfo(0, position_));
            }
            else if (Input.GetMouseButton(0))
            {
                position_.x = Input.mousePosition.x;
                position_.y = Input.mousePosition.y;
                this.OnTouchSelfMoved(new TouchInfo(0, position_));
            }
            else if (Input.GetMouseButtonUp(0))
            {
                position_.x = Input.mousePosition.x;
                position_.y = Input.mousePosition.y;
                this.OnTouchSelfEnded(new TouchInfo(0, position_));
            }
        }
    }
}
