/*
 * Shows a click step: an arrow loops toward the target and the highlight area is placed over it.
 * Create calls Init at once, so item_ is set before PostStart reads it. Any click on the target
 * ends the step, and the skip button skips the whole guide.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;
using MyGUITools;
using Holoville.HOTween;


[System.Serializable]
public class GuideTouchController : UIComponent
{
	private const string GUI_PATH = "GUI/Guide/GuideTouchPanel";

	/// <summary>
	/// Seconds per leg of the arrow's back-and-forth tween.
	/// </summary>
	private const float TIME = 1.0f;

	/// <summary>
	/// Fraction of each coordinate's size that the arrow travels. At (100, 50), direction 0 moves
	/// it to (140, 30).
	/// </summary>
	private const float MOVE_MUL = 0.4f;
	

	public static GuideTouchController Create(GuideItem item)
	{
		GameObject newObject = (GameObject)Object.Instantiate(Resources.Load(GUI_PATH));
		GuideTouchController controller = (GuideTouchController)newObject.GetComponent(typeof(GuideTouchController));
		controller.Init(item);			
		return controller;
	}
	
	public Transform indicatorAreaTrans;
	public GameObject[] indicatorObjs;

	public Transform skipLabelTrans;

	private GuideItem item_;

	public override void PostStart()
	{
		// The step's direction is used as an index into indicatorObjs, so the array needs an entry
		// at that index.
		GameObject obj = indicatorObjs[item_.GetDirection()];	

		NGUITools.SetActive(obj, true);	

		Vector3 targetPosition = new Vector3(0.0f, 0.0f, 0.0f);	

		Vector3 currentPosition = obj.transform.localPosition;	
		
		// Directions 0 to 3 move right-down, left-down, left-up and right-up. An axis whose
		// coordinate is 0 does not move at all.
		switch(item_.GetDirection())
		{
			case 0:
			{
				targetPosition = new Vector3( currentPosition.x + Mathf.Abs( currentPosition.x * MOVE_MUL ), currentPosition.y - Mathf.Abs( currentPosition.y * MOVE_MUL ) , currentPosition.z);
				break;
			}			
			case 1:
			{
				targetPosition = new Vector3( currentPosition.x - Mathf.Abs( currentPosition.x * MOVE_MUL ), currentPosition.y - Mathf.Abs( currentPosition.y * MOVE_MUL ) , currentPosition.z);
				break;
			}			
			case 2:
			{
				targetPosition = new Vector3( currentPosition.x - Mathf.Abs( currentPosition.x * MOVE_MUL ), currentPosition.y + Mathf.Abs( currentPosition.y * MOVE_MUL ) , currentPosition.z);
				break;
			}
			case 3:
			{
				targetPosition = new Vector3( currentPosition.x + Mathf.Abs( currentPosition.x * MOVE_MUL ), currentPosition.y + Mathf.Abs( currentPosition.y * MOVE_MUL ) , currentPosition.z);
				break;
			}			
		}
		
		// Loops forever in Yoyo mode, so the arrow swings between its start and target positions
		// until the panel is destroyed.
		HOTween.To(obj.transform, TIME, new TweenParms().Prop("localPosition",targetPosition).Loops(-1,LoopType.Yoyo).Ease(EaseType.EaseInOutQuad)).Play();
		
		//设置提示区域所在的位置,若有值以绝对位置为主，否则使用相对坐标
		if(NavigatorManager.GetInstance().HasPos(item_.GetEventId()))
		{	
			Vector3 navPos = NavigatorManager.GetInstance().GetPos(item_.GetEventId());
	
			Vector3 vec = indicatorAreaTrans.position;
			vec.x = navPos.x;
			indicatorAreaTrans.position = vec;
	
			vec = indicatorAreaTrans.position;
			vec.y = navPos.y;
			indicatorAreaTrans.position = vec;
		}
		else
		{	
			float pX = 	item_.GetAPointX();
			
			Vector3 vec = indicatorAreaTrans.localPosition;
			vec.x = pX;
			indicatorAreaTrans.localPosition = vec;
	
			float pY = item_.GetAPointY();
			
			vec = indicatorAreaTrans.localPosition;
			vec.y = pY;
			indicatorAreaTrans.localPosition = vec;
		}

		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_skip_guide"), skipLabelTrans);
	}

	public virtual void Init(GuideItem item)
	{
		item_ = item;
	}

	//强制点击
	public virtual void OnClickObject(GameObject target)
	{
		GuideManager.GetInstance().EndAction();
	}
		
	public virtual void OnSkipGuide()
	{
		GuideManager.GetInstance().SkipAllGuide();
	}
}
