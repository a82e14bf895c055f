/*
 * Pans and turns a camera by moving and rotating its parent node rootNode_, whose starting pose
 * Awake records. Drags add to moveVector, which Update applies in the node's local space and lets
 * decay. Held keys add to rotateVector, from which Update rebuilds the node's rotation relative to
 * the start each frame. When the node strays further than moveMax_ from its start, Update pushes
 * moveVector back, and a release with no drag is handed to the CameraSelect hook.
 */
using UnityEngine;
using System;

[Serializable]
public class NodeCamera : MonoBehaviour
{
	public float turningSmooth_ = 100;		//the smooth for left-right rotation
	public float movingSmooth_ = 1;			// the smooth for up-down rotation
	
	public Transform rootNode_;				// the root node of camera
	
	public float moveMax_ = 100;				// the max distance from origin

	// for align to origin
	Vector3 originNodePos_ = Vector3.zero;
	Quaternion originNodeRotation_ = Quaternion.identity;
	Vector3 originCameraPos_ = Vector3.zero;
	float standardSpan_ = 1;		// 中心点到初始状态相机的距离
	float moveRate_ = 1;		// the rate between moving distance of touch and root-node
	
	Vector2 lastTouchPos_ = Vector2.zero;
	Vector3 moveVector = Vector3.zero;		// the vector for moving the node
	Vector3 rotateVector = Vector3.zero;	// the vector for rotate the root node
	NodeCameraState state_;
	
	public virtual void Awake()
	{
		state_ = NodeCameraState.wait;
		originNodePos_ = rootNode_.position;
		originNodeRotation_ = rootNode_.localRotation;
		originCameraPos_ = transform.localPosition;
		standardSpan_ = Vector3.Distance(originNodePos_, transform.position);
		// 缩放目前暂时不使用，moveRate影响到移动路程
		moveRate_ = 1;

	}
	
	public virtual void Update()
	{
		//拖动引起的移动运动状态持续
		rootNode_.Translate(moveVector * Time.deltaTime * moveRate_);
		// The decay depends on frame time: at 0.02 s per frame the factor is 0.98 × 0.9 ≈ 0.88,
		// and a length of 10 or less snaps to zero.
		moveVector *= (1 - Time.deltaTime)*0.9f;
		if( moveVector.sqrMagnitude <= 100 )
			moveVector = Vector3.zero;

		// 键盘控制的摄像机旋转状态持续
		Quaternion delta_up = Quaternion.AngleAxis(rotateVector.y, Vector3.left);
		Quaternion delta_left = Quaternion.AngleAxis(rotateVector.x, Vector3.up);
		// Rebuilt from the starting rotation each frame rather than accumulated, so rotateVector
		// is an absolute yaw and pitch offset; key changes made by UpdateKeyBoard below show up
		// next frame.
		rootNode_.localRotation = originNodeRotation_ * delta_left * delta_up;
		
		UpdateKeyBoard();
		
		//无法移动到自由视角范围，移动到原位
		float dis = Vector3.Distance(rootNode_.transform.position, originNodePos_);
		// Pull-back example: with moveMax_ 100 and the node 120 away, v is scaled by 20/120 to the
		// 20-unit excess and subtracted in local space, so the next frames move the node back.
		if( dis > moveMax_ )
		{
			Vector3 v = rootNode_.transform.position - originNodePos_;
			v *= (dis-moveMax_) / dis;

			moveVector -= rootNode_.InverseTransformDirection(v);
		}
	}

	public virtual void OnDoubleClick(TouchInfo touch)
	{
		// Resets pose and both velocities even while locked, since there is no lock check here.
		rootNode_.position = originNodePos_;
		rootNode_.localRotation = originNodeRotation_;
		rotateVector = Vector3.zero;
		moveVector = Vector3.zero;
	}

	public virtual void OnTouchBegan(TouchInfo touch)
	{
		if(state_ == NodeCameraState.locked) return ;
		lastTouchPos_ = touch.pos;
	}

	public virtual void OnTouchMoved(TouchInfo touch)
	{
		if(state_ == NodeCameraState.locked) return ;
		Vector2 delta = (Vector2)touch.pos - lastTouchPos_;
		moveVector += Vector3.forward * delta.y * movingSmooth_;
		moveVector += Vector3.right * delta.x * movingSmooth_;

		lastTouchPos_ = touch.pos;
		state_ = NodeCameraState.move;
	}

	public virtual void OnTouchEnded(TouchInfo touch)
	{
		if(state_ == NodeCameraState.locked) return ;
		switch (state_)
		{
		case NodeCameraState.wait:
			// Still in wait means no drag since the last release, so this counts as a tap.
			CameraSelect(touch.pos);
			break;
		default:
			// After a drag, the release only returns the state to wait.
			state_ = NodeCameraState.wait;
			break;
		}
	}

	public virtual void CameraSelect(Vector2 pos)
	{
		
	}
	
	public virtual void UpdateKeyBoard()
	{
		if(state_ == NodeCameraState.locked) return ;
		if(Input.GetKey(KeyCode.UpArrow) ||  Input.GetKey(KeyCode.W)) rotateVector.y += Time.deltaTime*turningSmooth_;
		if(Input.GetKey(KeyCode.DownArrow) ||  Input.GetKey(KeyCode.S)) rotateVector.y += -Time.deltaTime*turningSmooth_;
		if(Input.GetKey(KeyCode.LeftArrow) ||  Input.GetKey(KeyCode.A)) rotateVector.x += Time.deltaTime*turningSmooth_;
		if(Input.GetKey(KeyCode.RightArrow) ||  Input.GetKey(KeyCode.D)) rotateVector.x += -Time.deltaTime*turningSmooth_;

		// Yaw stays within ±50 degrees and pitch within −30 to 0, so the node can only tilt one
		// way from its start.
		rotateVector.x = Mathf.Clamp(rotateVector.x, -50, 50);		//防止相机抬起或俯视太远，无法控制
		rotateVector.y = Mathf.Clamp(rotateVector.y, -30, 0);		//防止相机抬起或俯视太远，无法控制
	}

	public virtual GameObject SelectObject( Vector2 pos)
	{
		Ray ray = transform.gameObject.camera.ScreenPointToRay(pos);
		RaycastHit hint;
		if( Physics.Raycast(ray, out hint, Mathf.Infinity)) {
			return hint.transform.gameObject;
		}
		return null;
	}

	public virtual void LockOn()
	{
		// No method in these classes moves state_ away from locked except Awake, so touch and
		// keyboard input stay ignored after this.
		state_ = NodeCameraState.locked;
	}
}
