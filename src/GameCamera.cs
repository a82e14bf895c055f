/*
 * Turns a tap at a screen position into a selection by casting a ray from this object's camera
 * into the scene. For the nearest hit, a "Ship" tag tells cameraSwitch_ to switch to the ship
 * camera. A "cabin" tag makes the hit's parent the active cabin and sends that parent "Select".
 * BeOccupied records the first object that claims the camera.
 */
using UnityEngine;
using System;

[Serializable]
public class GameCamera:MonoBehaviour
{
	[NonSerialized]
	static string SelectBeganFunName = "OnSelectBegan";	//子节点响应点击事件的响应函数
	[NonSerialized]
	static string SelectMoveFunName = "OnSelectMove";	//子节点响应点击事件的响应函数
	[NonSerialized]
	static string SelectEndFunName = "OnSelectEnd";		//子节点响应点击事件的响应函数

	GameObject objectHold_;	//当前获得选择框的对象
	
	public GameObject cameraSwitch_;
	
	public virtual void Start()
	{
		objectHold_ = null;
	}
	
	public virtual void Awake()
	{
	
	}
	
	public virtual void Update()
	{

	}

	public virtual void GameSelect(Vector2 pos)
	{
		GameObject select_object = SelectObject(pos);
		if(select_object != null) {
			if( select_object.CompareTag("Ship") ) {
				cameraSwitch_.SendMessage("SetToShip");
			} else if( select_object.CompareTag("cabin") ) {
				// The parent is taken as the cabin, so a tagged object with no parent would throw
				// here.
				CabinManager.GetInstance().activeCabin = select_object.transform.parent.gameObject;
				select_object.transform.parent.SendMessage("Select");
			}
			print( "select  ---  :  " + select_object.name );
		}
		else
			print("no object select");
	}

	public virtual void BeOccupied(GameObject holdObject)
	{
		// The first holder wins; later calls only print, and objectHold_ stays set until Start
		// clears it again.
		if( objectHold_ != null ) {
		print ("the camera has been occupied");
		} else {
			objectHold_ = holdObject;
		}
	}

	public virtual GameObject SelectCabin( Vector2 pos)
	{
		Ray ray = transform.gameObject.camera.ScreenPointToRay(pos);
		RaycastHit hint;
		// The range is unlimited and only the first collider along the ray counts, so any object
		// in front hides a cabin behind it.
		if( Physics.Raycast(ray, out hint, Mathf.Infinity)) {
			if( hint.transform.gameObject.CompareTag ("cabin") ) {
				return hint.transform.parent.gameObject;
			}
		}
		return null;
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
}
