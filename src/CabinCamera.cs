/*
 * Drives the cabin view camera from gestures: drags, pinches and the mouse wheel add to velocities
 * that Update integrates, damps and clamps each frame outside scene loading, while multi-taps
 * raycast into the scene to select cabins or events. World x is the zoom axis (position.x is
 * originPos_.x plus zoom_); horizontal panning runs along world z and vertical panning along y.
 * Pan bounds depend on the current zoom and on left and right limits read each frame from the ship
 * interior controller. After the camera has rested for stopWhileLimitTime_, it asks the UI manager
 * for a screenshot.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CabinCamera : MonoBehaviour {
	public float movingSmooth_;

	private float movingMinModifier;

	public float zoomSmooth_;

	public float maxZoom_;

	public float minZoom_;

	public TapDetector tapDetect_;

	/// <summary>
	/// Offset added to originPos_.x, clamped to [minZoom_, maxZoom_]; at maxZoom_, where it starts,
	/// the pan range is narrowest.
	/// </summary>
	private float zoom_;

	private Vector3 originPos_;

	private Vector3 lastFramePos_;

	private float lastStopTime_;

	private CameraInnerState moveState_;

	public float leftLimitX_;

	public float rightLimitX_;

	public float stopWhileLimitTime_;

	/// <summary>
	/// Set at touch down when input is masked or the point hits the gui layer; it blocks tap
	/// selection and pinch zoom for that touch.
	/// </summary>
	private bool isIgnoreTouch_;

	/// <summary>
	/// Cleared by a drag, a pinch or another finger's touch, so only a clean tap selects.
	/// </summary>
	private bool isTouch_;

	/// <summary>
	/// True only during a drag that began outside the UI; it gates panning and blocks tap
	/// selection.
	/// </summary>
	private bool canMoving_;

	private float moveSpeedX_;

	private float moveSpeedY_;

	public float upperX_;

	public float upperY_;

	public float lowerX_;

	public float lowerY_;

	private float zoomSpeed_;

	private float standardLenY_;

	private float standardLenX_;

	private float maxDistance_;

	private float tanFov_;

	private int lastFingerId_;

	public CabinCamera() {
		movingSmooth_ = 0.5f;
		movingMinModifier = 0.5f;
		zoomSmooth_ = 0.5f;
		maxZoom_ = 5;
		minZoom_ = -10;
	}

	/// <summary>
	/// Computes the reference view half-size at the start distance. Example: starting at x 20 with
	/// maxZoom_ 5 gives originPos_.x 15 and maxDistance_ 20; if tanFov_ were 0.5, standardLenY_
	/// would be 10.
	/// </summary>
	public virtual void Awake() {
		zoom_ = maxZoom_;
		originPos_ = transform.position;
		lastFramePos_ = transform.position;
		originPos_.x -= zoom_;
		tanFov_ = Mathf.Tan(camera.fieldOfView / 2 * Mathf.Deg2Rad);
		maxDistance_ = maxZoom_ + originPos_.x;
		standardLenY_ = maxDistance_ * tanFov_;
		standardLenX_ = standardLenY_ * gameObject.camera.aspect;
		moveState_ = CameraInnerState.stopWhile;
	}

	public virtual void Start() {
	}

	/// <summary>
	/// Order matters: pan and zoom are integrated and damped, bounds are computed for the new zoom
	/// and applied, then the rest detector reads the clamped position. During scene loading
	/// lastStopTime_ keeps being reset, so a pending rest wait restarts once loading ends.
	/// </summary>
	public virtual void Update() {
		if (HTSceneManager.GetInstance().IsLoadingScene()) {
			lastStopTime_ = Time.time;
			return;
		}

		leftLimitX_ = CabinManager.GetInstance().GetShipInsideController().GetLeftLimitX();
		rightLimitX_ = CabinManager.GetInstance().GetShipInsideController().GetRightLimitX();
		if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android) UpdateWheel();
		Vector3 position = transform.position;
		position.z = transform.position.z + moveSpeedX_ * Time.deltaTime;
		transform.position = position;
		position = transform.position;
		position.y = transform.position.y + moveSpeedY_ * Time.deltaTime;
		transform.position = position;
		zoom_ = zoom_ + zoomSpeed_ * Time.deltaTime;
		zoom_ = Mathf.Clamp(zoom_, minZoom_, maxZoom_);
		position = transform.position;
		position.x = originPos_.x + zoom_;
		transform.position = position;
		// Damping: at 60 fps each speed keeps about 0.9 of its value per frame (1 - 0.0167 * 6).
		moveSpeedX_ = moveSpeedX_ * (1 - Time.deltaTime * 6);
		moveSpeedY_ = moveSpeedY_ * (1 - Time.deltaTime * 6);
		zoomSpeed_ = zoomSpeed_ * (1 - Time.deltaTime * 6);
		upperX_ = GetUpperX();
		upperY_ = GetUpperY();
		lowerX_ = GetLowerX();
		lowerY_ = GetLowerY();
		UpdateBound();
		// A move of more than 1 unit on any axis marks moving; the first still frame records the
		// stop time, and once more than stopWhileLimitTime_ has passed the state becomes stopWhile
		// and a single screenshot is requested until movement or ResetMoveState starts the cycle
		// again.
		if (CheckMove()) {
			moveState_ = CameraInnerState.moving;
			lastFramePos_ = transform.position;
		}
		else if (moveState_ == CameraInnerState.moving) {
			lastStopTime_ = Time.time;
			moveState_ = CameraInnerState.stop;
		}
		else if (moveState_ == CameraInnerState.stop) {
			if (!(Time.time - lastStopTime_ <= stopWhileLimitTime_)) {
				moveState_ = CameraInnerState.stopWhile;
				UIManager.GetInstance().Screenshot();
			}
		}
	}

	public virtual void ResetMoveState() {
		moveState_ = CameraInnerState.moving;
	}

	/// <summary>
	/// lastFramePos_ only updates while moving, so slow drift accumulates until it exceeds 1 unit.
	/// </summary>
	private bool CheckMove() {
		return !(Mathf.Abs(transform.position.x - lastFramePos_.x) <= 1) || (!(Mathf.Abs(transform.position.y - lastFramePos_.y) <= 1) || !(Mathf.Abs(transform.position.z - lastFramePos_.z) <= 1));
	}

	public virtual void OnEnable() {
		Gesture.onTouchDownE += new Gesture.TouchDownHandler(this.OnTouchDown);
		Gesture.onTouchE += new Gesture.TouchHandler(this.OnTouch);
		Gesture.onMouse1DownE += new Gesture.Mouse1DownHandler(this.OnMouseDown);
		Gesture.onMultiTapE += new Gesture.MultiTapHandler(this.OnMultiTap);
		Gesture.onPinchE += new Gesture.PinchHandler(this.OnPinch);
		Gesture.onDraggingStartE += new Gesture.DraggingStartHandler(this.OnDraggingStart);
		Gesture.onDraggingE += new Gesture.DraggingHandler(this.OnDragging);
		Gesture.onDraggingEndE += new Gesture.DraggingEndHandler(this.OnDraggingEnd);
	}

	public virtual void OnDisable() {
		Gesture.onTouchDownE -= new Gesture.TouchDownHandler(this.OnTouchDown);
		Gesture.onTouchE -= new Gesture.TouchHandler(this.OnTouch);
		Gesture.onMultiTapE -= new Gesture.MultiTapHandler(this.OnMultiTap);
		Gesture.onMouse1DownE -= new Gesture.Mouse1DownHandler(this.OnMouseDown);
		Gesture.onPinchE -= new Gesture.PinchHandler(this.OnPinch);
		Gesture.onDraggingStartE -= new Gesture.DraggingStartHandler(this.OnDraggingStart);
		Gesture.onDraggingE -= new Gesture.DraggingHandler(this.OnDragging);
		Gesture.onDraggingEndE -= new Gesture.DraggingEndHandler(this.OnDraggingEnd);
	}

	/// <summary>
	/// True when input is masked or a ray from the camera rendering the gui layer hits that layer;
	/// false when no such camera is found.
	/// </summary>
	public virtual bool CheckUIEvents(Vector2 pos) {
		if (UIManager.GetInstance().GetIsMaskInput()) return true;
		Camera uiCamera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("gui"));
		if ((bool)uiCamera) {
			Ray ray = uiCamera.ScreenPointToRay(pos);
			RaycastHit hit = default (RaycastHit);
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("gui"))) {
				return true;
			}
		}

		return false;
	}

	public virtual void OnTouchDown(Vector2 pos, int fingerId) {
		isIgnoreTouch_ = CheckUIEvents(pos);
		isTouch_ = true;
		lastFingerId_ = fingerId;
	}

	public virtual void OnMouseDown(Vector2 pos) {
		isIgnoreTouch_ = CheckUIEvents(pos);
		isTouch_ = true;
	}

	public virtual void OnTouch(Vector2 pos, int fingerId) {
		if (lastFingerId_ != fingerId) isTouch_ = false;
	}

	public virtual void OnMultiTap(Tap tap) {
		if (isIgnoreTouch_ || canMoving_ || !isTouch_) return;
		Debug.Log("[CabinCamera] OnMultiTap 3D Count");
		GameSelect(tap.pos);
	}

	public virtual void OnDraggingStart(DragInfo drag) {
		if (CheckUIEvents(drag.pos)) canMoving_ = false; else canMoving_ = true;
	}

	public virtual void OnDragging(DragInfo drag) {
		if (!canMoving_) return;
		// Pan sensitivity scales with zoom_: with the defaults (range 15), zoom_ 5 gives 1, zoom_
		// -2.5 gives 0.5, and zoom_ -10 gives 0, raised to the 0.5 floor. Deltas are negated, so
		// the camera moves against the drag.
		float modifer = Mathf.Max(movingMinModifier, Mathf.Abs(zoom_ - minZoom_) / Mathf.Abs(minZoom_ - maxZoom_));
		moveSpeedX_ += -drag.delta.x * movingSmooth_ * modifer;
		moveSpeedY_ += -drag.delta.y * movingSmooth_ * modifer;
		isTouch_ = false;
	}

	public virtual void OnDraggingEnd(DragInfo drag) {
		canMoving_ = false;
	}

	public virtual void OnPinch(float val) {
		isTouch_ = false;
		if (isIgnoreTouch_) return;
		zoomSpeed_ += val * zoomSmooth_;
	}

	private void UpdateWheel() {
		float wheelInput = Input.GetAxis("Mouse ScrollWheel") * 10;
		zoomSpeed_ += wheelInput;
	}

	public virtual void GameSelect(Vector2 pos) {
		if (!GameManager.GetInstance().CanTouch()) return;
		GameObject go = SelectObject(pos);
		if (go != null && go.CompareTag("cabin")) {
			CabinManager.GetInstance().activeCabin = go.transform.parent.gameObject;
			go.transform.parent.SendMessage("Select");
		}

		if (go != null && go.CompareTag("event")) go.transform.SendMessage("OnClickEvent");
	}

	public virtual GameObject SelectObject(Vector2 pos) {
		Ray ray = gameObject.camera.ScreenPointToRay(pos);
		RaycastHit hit = default (RaycastHit);
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("3dui"))) {
			return hit.transform.gameObject;
		}

		return null;
	}

	/// <summary>
	/// X bounds apply to world z. At maxZoom_ len equals standardLenX_, so the range is exactly
	/// leftLimitX_ to rightLimitX_; as zoom_ falls, len shrinks and the range widens by that amount
	/// on each side.
	/// </summary>
	private float GetLowerX() {
		float zoom = (zoom_ + originPos_.x);
		float len = zoom * tanFov_ * gameObject.camera.aspect;
		return -standardLenX_ + len + leftLimitX_;
	}

	/// <summary>
	/// Vertical range is originPos_.y plus or minus (standardLenY_ - len): zero at maxZoom_, and in
	/// the Awake example at zoom_ -10 the distance is 5 and len 2.5, allowing 7.5 up or down.
	/// </summary>
	private float GetLowerY() {
		float zoom = (zoom_ + originPos_.x);
		float len = zoom * tanFov_;
		return originPos_.y - (standardLenY_ - len);
	}

	private float GetUpperX() {
		float zoom = (zoom_ + originPos_.x);
		float len = zoom * tanFov_ * gameObject.camera.aspect;
		return standardLenX_ - len + rightLimitX_;
	}

	private float GetUpperY() {
		float zoom = (zoom_ + originPos_.x);
		float len = zoom * tanFov_;
		return originPos_.y + (standardLenY_ - len);
	}

	/// <summary>
	/// Clamps z, then y, zeroing an axis's speed when it hits a limit so it does not keep pushing
	/// past it.
	/// </summary>
	private void UpdateBound() {
		Vector3 position;
		if (!(transform.position.z >= GetLowerX())) {
			moveSpeedX_ = 0;
			position = transform.position;
			position.z = GetLowerX();
			transform.position = position;
		}

		if (!(transform.position.z <= GetUpperX())) {
			moveSpeedX_ = 0;
			position = transform.position;
			position.z = GetUpperX();
			transform.position = position;
		}

		if (!(transform.position.y >= GetLowerY())) {
			moveSpeedY_ = 0;
			position = transform.position;
			position.y = GetLowerY();
			transform.position = position;
		}

		if (!(transform.position.y <= GetUpperY())) {
			moveSpeedY_ = 0;
			position = transform.position;
			position.y = GetUpperY();
			transform.position = position;
		}
	}

	public virtual void Main() {
	}
}
