/*
 * Keeps the open panels in a list sorted by integer z, placing each new panel one zInterval (-20)
 * further than the last, so the smallest key is the top panel. Pushing and popping move touch
 * between panels and copy the top panel's input-mask flag. A shared mask layer sits just behind
 * the top panel, and a pop that leaves one panel or none turns the 3D camera back on. The static
 * instance_ set in Awake is how panels reach the manager. Coroutines delay map opening, asset
 * unloading and re-enabling the 2D camera by frames or seconds.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

/*
    @ 2.5D UI管理器
 */

[Serializable]
public class UIManager : MonoBehaviour
{
	public Camera camera3D_;
	public Camera camera2D_;
	public Transform anchor_;
	public bool isMask_;
	public GameObject fpsObj_;				//fps
	public float enableWaitTime_ = 0.5f;	//等等特效
	
	public ScreenAdjust screenAdjust_;		//缩放屏幕
	public BlurEffect blurEffect_;			//模糊背景
	public bool showMaskTex_;				//显示截图
	
	/// <summary>
	/// Keyed by each panel's z as an int, so keys must be unique. Values[0] has the smallest z:
	/// with keys 0, -20 and -40 it is the panel at -40.
	/// </summary>
	private SortedList<int, UIComponent> uiStack_ = new SortedList<int, UIComponent>();
	public UIComponent basePanel_;			//横竖屏切换时，主界面
	
	[NonSerialized]
	public static readonly int TOP_LAYER_Z = -800;
	[NonSerialized]
	static int zInterval = -20;	//每个UIComponent的z轴增量

	[NonSerialized]
	private static UIManager instance_;
	
	private object blurTex_;
	/// <summary>
	/// Next free depth for panels without a final depth. It moves by zInterval on each push and
	/// back on each pop.
	/// </summary>
	private float currentZ = 0;
	private MaskLayerController maskLayer_ = null;
	private Vector3 originCamera3DPos_;
	
	private bool needScreenshot_ = false;
	private bool hasScreenshot_ = false;
	
	private UICamera uiCamera_;
	
	//Awake at every scene reload
	public virtual void Awake()
	{
		// Each Awake overwrites the singleton, so the manager that woke most recently is the one
		// returned.
		instance_ = this;
		
	    uiCamera_ = camera2D_.GetComponent<UICamera>();
	    
		if (blurEffect_ != null)
			blurTex_ = new RenderTexture(Screen.width, Screen.height, 0);
	    
	    if (camera3D_ != null)
	        originCamera3DPos_ = camera3D_.transform.position;
	    
		if (fpsObj_ != null)
			fpsObj_.SetActive(false);
	}
	
	//Start at first scene Load
	public virtual void Start()
	{
		StartCoroutine(StartImpl());
	}
	
	public virtual IEnumerator StartImpl()
	{
		yield return 2;
		
		CreateMaskLayer();
	}
	
	public static bool HasInstance()
	{
		return instance_ != null ;
	}
	
	public static UIManager GetInstance()
	{
		return instance_;
	}
	
	public virtual GameObject GetUIAnchor()
	{
		return anchor_.gameObject;
	}
	
	public virtual void SetIsMaskInput(bool isMask)
	{
		isMask_ = isMask;
	}
	
	public virtual bool GetIsMaskInput()
	{
		return isMask_;
	}

	//是否允许第一层显示界面
	public virtual void EnableFirstTouch(bool isEnable)
	{
		var ui = PeakUIComponent();
		if (ui != null)
		{
			if (!isEnable)
				ui.DisableTouch();
			else
				ui.EnableTouch();
		}
	}
	
	private void DisableSecondTouch()
	{
		//禁用倒数第二层, 优化效率
		if (uiStack_.Count > 1)
		    uiStack_.Values[1].DisableTouch();
	}
	
	private void DisableTouchAllExcept(UIComponent topUI)
	{
		//禁用除了该层以外的所有层
		foreach (UIComponent ui in uiStack_.Values)
		{
			if (ui != topUI)
				ui.DisableTouch();
		}
	}
	
	public virtual int GetUICount()
	{
		return uiStack_.Count;
	}
	
	public virtual UIComponent PeakUIComponent()
	{
		return uiStack_.Count > 0 ? uiStack_.Values[0] : null;
	}

	//加载一个界面组件
	public virtual void PushUIComponent(UIComponent uiComponnent)
	{
		// The first panel pushed into an empty stack becomes the base panel if it is marked as
		// root.
		if (uiStack_.Count == 0 && uiComponnent.IsRootUI())
			basePanel_ = uiComponnent;
		
		uiComponnent.transform.parent = GetAnchor();
		uiComponnent.transform.localScale = new Vector3(1, 1, 1);
		
		// A final-depth panel keeps its own depth and does not advance currentZ. If that key is
		// taken it steps by zInterval, so 100 becomes 80.
		if (uiComponnent.IsUseFinalDepth())
		{
			uiComponnent.SetZ(uiComponnent.GetFinalDepth());
			
			if (uiStack_.ContainsKey((int)uiComponnent.GetZ()))
			{
				uiComponnent.SetZ(uiComponnent.GetZ() + zInterval);
			}
		}
		else
		{
			// With currentZ at 0, the panel gets z 0 and currentZ becomes -20, so the next panel
			// gets -20.
			uiComponnent.SetZ(currentZ);
			currentZ += zInterval;
		}
		
		// A collision here means two panels would share one key. The new panel steps further in
		// until its depth is free, so that Add cannot throw on a duplicate key.
		while (uiStack_.ContainsKey((int)uiComponnent.GetZ()))
		{ 
			Debug.LogError("[UIManager] UI has same z");
			uiComponnent.SetZ(uiComponnent.GetZ() + zInterval);
			if (!uiComponnent.IsUseFinalDepth())
				currentZ += zInterval;
		}
		
		uiStack_.Add((int)uiComponnent.GetZ(), uiComponnent);
		
		var top = PeakUIComponent();
		// A final-depth panel can land below the current top. In that case it is added with touch
		// disabled.
		if (uiComponnent == PeakUIComponent())
		{
			//关闭第二个界面
			DisableSecondTouch();
			SetIsMaskInput(uiComponnent.IsMaskInput());
		}
		else
		{
			//禁用新界面
			uiComponnent.DisableTouch();
		}
	}
	
	//关闭界面
	public virtual void PopUIComponent(UIComponent uiComponnent)
	{
		if (!uiStack_.ContainsValue(uiComponnent))
			return;
		
		var top = PeakUIComponent();
		
		// Removed by its current z, which must still match the key it was added under.
		uiStack_.Remove((int)uiComponnent.GetZ());
		
		if (uiComponnent == top)
		{
			top = PeakUIComponent();
			if (top != null)				//may be no other ui
			{
				top.EnableTouch();
				SetIsMaskInput(top.IsMaskInput());

				if (uiComponnent.IsNeedCallResume())
					top.OnResume();

				// Every other panel is disabled as well, so only the new top keeps touch.
				DisableTouchAllExcept(top);
			}
		}

		if (!uiComponnent.IsUseFinalDepth())
		    currentZ -= zInterval;	//恢复z轴空间

		if (uiStack_.Count == 0)
		{
			basePanel_ = null;
			
			SetIsMaskInput(false);
		}
		
		if (uiStack_.Count <= 1)
			Enable3DCamera(true);
	}
	
	public virtual void FinishRemoveUIComponent()
	{
		if (camera3D_ == null)
		    return ;
		
		// needScreenshot_ is set only once DelayEnable2DCamera has finished. When exactly one
		// panel is left, the 3D camera object gets ResetMoveState, and no error is raised if
		// nothing handles it.
		if (needScreenshot_ && uiStack_.Count == 1)
		{
			camera3D_.gameObject.SendMessage("ResetMoveState", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual UIComponent GetBasePanel()
	{
		return basePanel_;
	}
	
	public virtual Transform GetAnchor()
	{
		return anchor_;
	}
	
	public virtual Transform GetUICamera()
	{
		return camera2D_.transform;
	}

	public virtual void CreateTopLayer(Transform topLayer)
	{
		topLayer.transform.parent = GetAnchor();
		topLayer.transform.localScale = new Vector3(1, 1, 1);
		topLayer.transform.localPosition = new Vector3(0, 0, TOP_LAYER_Z + 2);	//放在第一层UI之前
	}
	
	public virtual void CreateMaskLayer()
	{
		if (maskLayer_ == null)
		{
			maskLayer_ = MaskLayerController.Create();
			maskLayer_.ShowMaskTex(showMaskTex_);
			maskLayer_.transform.parent = GetAnchor();
			maskLayer_.transform.localScale = new Vector3(1, 1, 1);
			// z -10 lies between the first panel at 0 and the second at -20.
			maskLayer_.transform.localPosition = new Vector3(0, 0, zInterval + 10);
			
			maskLayer_.SetTexture((RenderTexture)blurTex_);
			if (blurEffect_ != null)
				maskLayer_.ShowBlurObject();
			else
				maskLayer_.ShowNormalMask();
			
			HideMaskLayer();
		}
	}
	
	public virtual void ShowMaskLayer()
	{
		if (maskLayer_ != null)
		{
			maskLayer_.gameObject.SetActive(true);
			
			var ui = PeakUIComponent();
			if (null != ui)
				maskLayer_.SetMaskPosZ(ui.transform.localPosition.z + 10);
			else
			{
				Vector3 pos = maskLayer_.transform.localPosition;
				pos.z = zInterval + 10;
				maskLayer_.transform.localPosition = pos;
			}

			// The blur or normal look is chosen only while one or two panels are open. With more
			// panels open, the mask keeps its current look.
			if (blurEffect_ != null && uiStack_.Count <= 2)
			{
				if (hasScreenshot_)
					maskLayer_.ShowBlurObject();
				else
					maskLayer_.ShowNormalMask();
			}
			
			if (showMaskTex_ && ui.isClose3dCamera_)
			    Enable3DCamera(false);
		}
	}
	
	public virtual void Screenshot()
	{
	}
	
	public virtual void HideMaskLayer()
	{
		if (maskLayer_ != null)
			maskLayer_.gameObject.SetActive(false);
	}
	
	public virtual MaskLayerController GetMaskLayer()
	{
		return maskLayer_;
	}

	public virtual void Enable3DCamera(bool enable)
	{
		if (camera3D_ != null)
		{
			Debug.Log("enable the camera " + enable);
			if (camera3D_.enabled && enable == false)
				camera3D_.enabled = false;
			else
				camera3D_.enabled = enable;
		}
	}
	
	private IEnumerator DelayClose3DCamera() 
	{
		yield return 1;
		
		if (camera3D_ != null)
			camera3D_.enabled = false;
	}

	public virtual Vector3 ToNGUIPoint(Vector3 p)
	{
		if (camera3D_ != null)
			return camera2D_.ScreenToWorldPoint(camera3D_.WorldToScreenPoint(p));
		
		return camera2D_.ScreenToWorldPoint(camera2D_.WorldToScreenPoint(p));
	}
	
	//类似UIModelDisplay抖左右的效果, 有可能会迟一帧？
	public virtual void DelayEnable2DCamera()
	{
		StartCoroutine(DelayEnable2dCameraImpl());
	}
	
	private IEnumerator DelayEnable2dCameraImpl()
	{
		camera2D_.enabled = false;
		
		yield return new WaitForSeconds(enableWaitTime_);
		
		camera2D_.enabled = true;
		
		needScreenshot_ = true;
	}
	
	public virtual void UnloadUnusedAssets()
	{
		StartCoroutine(UnloadUnusedAssetsCallback());
	}
	
	private IEnumerator UnloadUnusedAssetsCallback()
	{
		yield return 2;
		
		Resources.UnloadUnusedAssets();
		
		yield return 2;
		
		System.GC.Collect();
	}
	
	public virtual void LazyOpenTranscript(int chapterId, ICallable callback)
	{
		StartCoroutine(LazyOpenTranscriptStep(chapterId, callback));
	}
	
	public virtual IEnumerator LazyOpenTranscriptStep(int chapterId, ICallable callback)
	{
		yield return 6;
		
		var controller = MapController.Create();
		
		yield return 8;
		
		// History opens only for a positive chapter id. The callback is called in either case,
		// with no arguments.
		if (chapterId > 0)
		{
			controller.OpenHistory(chapterId);

			yield return 6;
		}
		
		callback.Call(new object[0]);
	}
	
	public virtual void LazyOpenTreasure()
	{
		StartCoroutine(LazyOpenTreasureStep());
	}
	
	public virtual IEnumerator LazyOpenTreasureStep()
	{
		yield return 6;
		
		var controller = MapController.Create();
		
		yield return 8;
		
		TreasureController.Create(controller);
	}
	
	public virtual float GetScale()
	{
		return screenAdjust_ != null ? screenAdjust_.GetScale() : 1;
	}
	
	public virtual void ReLocateCamera3D()
	{
		if (camera3D_ == null)
		    return ;
		
		camera3D_.transform.position = originCamera3DPos_;
	}
	
	public virtual void CloseAllUI()	//横竖屏切换时，关闭所有的界面!
	{
		// Every panel except the base panel is unparented and destroyed without running End.
		foreach (var ui in uiStack_.Values)
		{
			if (ui != basePanel_)
			{
				ui.transform.parent = null;
				GameObject.Destroy( ui.gameObject );
			}
		}
		
		// Resetting currentZ means the base panel, when pushed again, gets z 0 unless it uses a
		// final depth.
		currentZ = 0;
		uiStack_.Clear();
		
		NavigatorManager.GetInstance().ClearUIStatck();
		
		GetInstance().HideMaskLayer();
		Enable3DCamera(true);
		
		if (basePanel_ != null)
		{
		    basePanel_.EnableTouch();
		    PushUIComponent(basePanel_);
		}
	}
}
