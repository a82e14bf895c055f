/*
 * Drives a camera that starts at the first of a list of preset positions and reacts to touch and
 * keyboard input. A double click cycles through the presets. While the camera is at preset 0,
 * Update keeps it aimed at the world origin. Drags feed moveVector, which Update applies as a
 * local translation and lets die away. A release with no drag since the previous one is forwarded
 * as a "GameSelect" message carrying the screen position.
 */
using UnityEngine;
using System;

[Serializable]
public class CameraControl:MonoBehaviour
{
	//左右旋转的速度
	public float turning_smooth_ = 100;
	
	public Vector3[] originPosition; 		//the list of initial camera positions
	public Vector3[] moveBound;				//the bound of moving range

	/// <summary>
	/// Index into originPosition of the current preset; only index 0 gets the automatic look-at in
	/// Update.
	/// </summary>
	int posIndex_;
	Vector2 lastTouchPos_;		//`save last position of touch
	Vector3 moveVector = Vector3.zero;
	/// <summary>
	/// Becomes move on any drag and returns to wait when that touch ends; OnTouchEnded uses it to
	/// tell a tap from a drag.
	/// </summary>
	Camera_State state_;
	
	public virtual void Awake()
	{
		// With no presets the method returns early, so the position is left as it is and state_
		// keeps its default value.
		if ( originPosition.Length <= 0 )
		{
			Debug.LogWarning("no camera controller OriginPosition");
			return;
		}
		posIndex_ = 0;
		this.transform.position = originPosition[posIndex_];
		
		state_ = Camera_State.wait;
	}

	public virtual void Update()
	{
		// automatically let the camera look at the center
		if( posIndex_ == 0 )
			this.transform.LookAt(Vector3.zero);
		
		// moving, with inertia
		this.transform.Translate(moveVector * Time.deltaTime);
		// Decays by 10% per frame and snaps to zero once the length is 10 or less: a speed of 20
		// is zeroed on the seventh frame (20 × 0.9^7 ≈ 9.6).
		moveVector *= 0.9f;
		if( moveVector.sqrMagnitude <= 100 )
			moveVector = Vector3.zero;
	}

	public virtual void DownAndUpRotation(){
		// Each key translates along a local axis at turning_smooth_ units per second, so the
		// method must be called every frame to keep the camera moving.
		if(Input.GetKey(KeyCode.PageUp) ||  Input.GetKey(KeyCode.W)) this.transform.Translate(Vector3.forward * turning_smooth_* Time.deltaTime);
		if(Input.GetKey(KeyCode.PageDown) ||  Input.GetKey(KeyCode.S)) this.transform.Translate(Vector3.forward *  -turning_smooth_* Time.deltaTime);
		if(Input.GetKey(KeyCode.LeftArrow) ||  Input.GetKey(KeyCode.A)) this.transform.Translate(Vector3.right *  -turning_smooth_* Time.deltaTime);
		if(Input.GetKey(KeyCode.RightArrow) ||  Input.GetKey(KeyCode.D)) this.transform.Translate(Vector3.right * turning_smooth_* Time.deltaTime);
		if(Input.GetKey(KeyCode.UpArrow)) this.transform.Translate(Vector3.up * turning_smooth_* Time.deltaTime);
		if(Input.GetKey(KeyCode.DownArrow)) this.transform.Translate(Vector3.up * -turning_smooth_* Time.deltaTime);
	

	}	
	public virtual void OnDoubleClick(Vector2 pos)
	{
		if( originPosition.Length <= 0 )
		{
			Debug.Log ("double click failed because of no enough position");
			return ;
		}
		
		// Wraps around: with three presets, index 2 goes to 3 and is reset to 0.
		posIndex_ ++;
		if( posIndex_ >= originPosition.Length )
			posIndex_ = 0;

		this.transform.position = originPosition[posIndex_];
		this.transform.LookAt(Vector3.zero);
		
		moveVector = Vector3.zero;
	}

	public virtual void OnTouchBegan(Vector2 pos)
	{
		lastTouchPos_ = pos;
	}

	public virtual void OnTouchMoved(Vector2 pos)
	{
		Vector2 delta = pos - lastTouchPos_;
		
		// The drag is halved and subtracted, so dragging 40 pixels right adds −20 to the x speed;
		// z is never touched.
		moveVector.x -= delta.x/2;
		moveVector.y -= delta.y/2;

		lastTouchPos_ = pos;
		state_ = Camera_State.move;
	}

	public virtual void OnTouchEnded(Vector2 pos)
	{
		switch (state_)
		{
		case Camera_State.wait:
			// No drag since the previous release, so this is a tap; SendMessage calls GameSelect
			// on every component of this GameObject that defines it.
			this.SendMessage("GameSelect", pos);
			break;
		default:
			// Ending a drag only resets the state, so the next release without a drag counts as a
			// tap.
			state_ = Camera_State.wait;
			break;
		}

	}

	public virtual void MoveForward()
	{
		Debug.Log ("camera in");
		transform.Translate(Vector3.forward * Time.deltaTime * turning_smooth_);


	}
	
	public virtual void MoveBackward()
	{
		Debug.Log ("camera out");
		transform.Translate(Vector3.forward * -Time.deltaTime * turning_smooth_);

	}
	
	public virtual void MoveUp()
	{
		Debug.Log ("camera up");
		transform.Translate(Vector3.up * Time.deltaTime * turning_smooth_);

	}
	
	public virtual void MoveDown()
	{
		Debug.Log ("camera down");
		transform.Translate(Vector3.up * -Time.deltaTime * turning_smooth_);

	}
	
	public virtual void MoveRight()
	{
		Debug.Log ("camera right");
		transform.Translate(Vector3.right * Time.deltaTime * turning_smooth_);

	}
	
	public virtual void MoveLeft()
	{
		Debug.Log ("camera left");
		transform.Translate(Vector3.right * -Time.deltaTime * turning_smooth_);
	}

}
