/*
 * Adds tap actions to NodeCamera. Tapping a "Ship" locks input, flies the camera along a curve to
 * a point above the ship and then loads the ship's inside scene. Tapping "Dock" moves to the pose
 * of the "DockCamera" object and then opens the dock panel. Tapping "Bar" calls
 * BarController.Create. The flights are coroutines that move this camera's own transform while
 * NodeCamera keeps driving the parent node.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class SceneCamera : NodeCamera
{
	public override void CameraSelect(Vector2 pos)
	{
		GameObject o = SelectObject(pos);
		if( o == null ) 
			return ;
		if( o.CompareTag("Ship") ) {
			Vector3 targetPos = o.transform.position;
			targetPos.y += 10;
			LockOn();
			StartCoroutine(TranslateShipInside(targetPos));
		} else if( o.CompareTag("Bar") ) {
			BarController.Create();
		} else if( o.CompareTag("Dock") ) {
			// Needs an object named DockCamera; without one, GameObject.Find returns null and
			// .transform throws.
			Transform camera = GameObject.Find("DockCamera").transform;
			StartCoroutine(TranslateDock(camera));
		}
		Debug.Log("select tag" + o.tag);
	}
	
	//摄像机移动到船体内部
	public virtual IEnumerator TranslateShipInside(Vector3 targetPos)
	{
		//贝塞尔曲线
		Vector3	distance = (targetPos - this.transform.position) / 3;
		// The control points split the straight line into thirds but are flattened to y = 0: from
		// (0,50,0) to (90,10,0) they become (30,0,0) and (60,0,0), so the path dips before rising
		// to the target.
		Vector3 v0 = transform.position;
		Vector3 v1 = v0 + distance;
		Vector3 v2 = v1 + distance;
		Vector3 v3 = targetPos;
		v1.y = 0; v2.y = 0;
		Bezier bezier = new Bezier(v0,v1,v2,v3);
		float time = 0;
		// The curve time grows by each frame's delta, and the flight ends once the camera is
		// within 30 units, not at the target itself.
		while( Vector3.Distance( this.transform.position, targetPos) >= 30) {
			this.transform.position = bezier.GetPointAtTime(time);
			time += Time.deltaTime;
			this.transform.LookAt(targetPos);
			yield return new WaitForSeconds(Time.deltaTime);
		}
		
		
		//大约1.5s后航船内部
		Debug.Log ("enter ship inside");
		ShipInsideScene shipScene = new ShipInsideScene();
		Debug.Log ("ShipInsideScene");
		shipScene.Init();
		HTSceneManager.GetInstance().LoadScene(shipScene);
		Debug.Log ("load scene");
	}
	
	//摄像机移动进码头人视角
	public virtual IEnumerator TranslateDock(Transform target_camera_)
	{
		// Waits for the move to finish before the panel is created.
		yield return StartCoroutine(TranslateCamera(target_camera_));
		
		GameObject dockCanvas = Instantiate(Resources.Load("GUI/Ship/DockPanel")) as GameObject;
	}
	
	
	public virtual IEnumerator TranslateBack()
	{
		yield return StartCoroutine(TranslateCamera(GameObject.Find("HarborCamera").transform));
	}
	
	public virtual IEnumerator TranslateCamera(Transform target_camera_)
	{
		Vector3 origin_angles_ = transform.localEulerAngles;
		Vector3 origin_pos_ = transform.localPosition;
		
		float close_dis = 1f;
		float close_angle = 1f;
		float to_camera_time = 0.25f;
		
		float start_time_ = Time.time;
		Vector3 move_velocity_ = Vector3.zero;
		Quaternion origin_rotation_ = transform.localRotation;
		// Rotation slerps by elapsed/0.25 s, so it is complete after 0.25 s (40% of the way at 0.1
		// s), while SmoothDamp eases the position in; poses are compared in local space, so they
		// match the target only when both share a parent.
		while(Quaternion.Angle(transform.localRotation,
			target_camera_.localRotation) > close_angle
			||Vector3.Distance(transform.localPosition,
			target_camera_.localPosition) > close_dis)
		{
			transform.localRotation =
			Quaternion.Slerp(origin_rotation_,target_camera_.localRotation,
			(Time.time - start_time_)/to_camera_time);
			
			transform.localPosition =
			Vector3.SmoothDamp(transform.localPosition,
			target_camera_.localPosition,
			ref move_velocity_, to_camera_time);

			yield return new WaitForSeconds(0.01f);
		}
		// Snaps the last unit or degree exactly onto the target.
		transform.localRotation = target_camera_.localRotation;
		transform.localPosition = target_camera_.localPosition;
	}
	
}
