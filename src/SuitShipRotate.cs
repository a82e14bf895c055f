/*
 * Turns a displayed ship on its own and lets a drag on any tagged object rotate that ship instead.
 * After release, it waits delayTime_ seconds before spinning again. Each release of a touch that
 * started on a tagged object sends clickFunctionName_ to target_, with the ship as the argument.
 */
using UnityEngine;

public partial class SuitShipRotate : ShipRotate
{
	private enum RotateState
	{
		rotate,
		delayRotate,
		touching
	}

	public GameObject shipObject_;

	public float selfRotateSpeed_;

	public float delayTime_;

	public GameObject target_;

	public string clickFunctionName_;

	private float delayStartTime_;

	private RotateState state_;

	public SuitShipRotate()
	{
		selfRotateSpeed_ = 1;
		delayTime_ = 5;
		state_ = RotateState.rotate;
	}

	public virtual void SelectNewShip(GameObject shipObject)
	{
		shipObject_ = shipObject;
	}

	public override void OnTouchSelfBegan(TouchInfo touch)
	{
		if (touch_ != null)
			return;
		GameObject selectObj = SelectObject(touch.pos);
		if ((selectObj != null) && selectObj.CompareTag(tag_))
		{
			touch_ = touch;
			// The ship set by SelectNewShip is rotated, not the object the ray hit.
			selectObject_ = shipObject_;
			state_ = RotateState.touching;
		}
	}

	public override void OnTouchSelfEnded(TouchInfo touch)
	{
		if ((touch_ != null) && touch_.touchID == touch.touchID)
		{
			touch_ = null;
			delayStartTime_ = Time.time;
			if (state_ == RotateState.touching && target_ != null)
			{
				Debug.Log(target_.name + " send message now " + clickFunctionName_);
				target_.SendMessage(clickFunctionName_, shipObject_, SendMessageOptions.DontRequireReceiver);
			}
			state_ = RotateState.delayRotate;
		}
	}

	public override void Update()
	{
		// Input runs first, so a state change from this frame's touch is seen below.
		base.Update();
		RotateState state = state_;
		if (state == RotateState.rotate)
		{
			if (shipObject_ == null)
				return;
			shipObject_.transform.Rotate(up * selfRotateSpeed_);
			shipObject_.transform.Rotate(left * selfRotateSpeed_);
		}
		else if (state == RotateState.delayRotate)
		{
			// Example: a release at 10 s with a 5 s delay resumes self rotation on the first frame
			// after 15 s.
			if (!(Time.time - delayStartTime_ <= delayTime_))
				state_ = RotateState.rotate;
		}
	}
}
