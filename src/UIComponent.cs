/*
 * Base behaviour for a stacked 2.5D panel. On Start it registers with the UIManager singleton,
 * which parents it under the anchor, assigns its depth and decides whether it gets touch. A
 * coroutine then plays an optional open animation with an alpha fade and calls the NextFrame and
 * NextSecFrame hooks in that order. End acts only once: it flags recorded commands for
 * destruction, pops the panel so the manager hands touch to the panel below, and destroys the
 * panel either at once or after the close animation. Touch is switched on and off by toggling the
 * BoxColliders under the panel.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class UIComponent : MonoBehaviour
{
	public GameObject animCarrier;
	public string openAnimName;
	public string closeAnimName;
	public ImageWordsShift wordsShift;
	public bool isRootUI_;
	public bool isClose3dCamera_ = true;
	
	protected bool isMask_ = false;
	protected float finalDepth_;
	protected bool isUseFinalDepth_ = false;
	protected bool isNoPermitAnim_ = false;
	protected bool isClosed_ = false;
	
	protected NoDataController noDataController_ = null;
	protected int fixedZ_;
	protected bool isNeedCallResume_ = true;
	
	/// <summary>
	/// Filled only when touch is disabled, and EnableTouch re-enables exactly these colliders, so
	/// colliders added while the panel is disabled are left as they are.
	/// </summary>
	protected BoxCollider[] boxColliders;
	
	/// <summary>
	/// Commands registered through AddCommand. End flags each one for destruction and empties the
	/// list.
	/// </summary>
	protected List<SocketNetCommand> historyCommands_ = new List<SocketNetCommand>();
	
	[NonSerialized]
	private static string NULL_PANEL_PATH = "GUI/NullPanel";
	public static UIComponent CreateNullPanel()
	{
		// Instantiates the prefab at NULL_PANEL_PATH from Resources. GetComponent returns null if
		// that prefab carries no UIComponent.
		GameObject obj = (GameObject) UnityEngine.Object.Instantiate(Resources.Load(NULL_PANEL_PATH, typeof(GameObject)));
		return obj.GetComponent<UIComponent>();
	}
	
	public virtual void Start()
	{
		isMask_ = true;
		
		// While the guide is working, animations are suppressed, so IsHasOpenAnim and
		// IsHasCloseAnim both return false.
		if (GuideManager.GetInstance().IsWorking())
		    SetNoPermitAnim(true);
		
		// Must run before the coroutine starts, because the push gives the panel its parent, scale
		// and z, and disables its touch if it is not on top.
		UIManager.GetInstance().PushUIComponent(this);
		PostStart();
		if(animCarrier!=null)
		{
			HTUtility.LoadAnim(animCarrier, gameObject);
			animation.playAutomatically = false;
		}
		
		NextFrameCoroutine();
		
		int z = 0;

		Vector3 angles = transform.localEulerAngles;
		// Clears the x rotation after the panel has been re-parented under the anchor.
		angles.x = z;
		transform.localEulerAngles = angles;
		
		if (wordsShift != null)
			wordsShift.Refresh();
	}
	
	public virtual void PostStart()
	{
		
	}
	
	public virtual void NextFrameCoroutine()
	{
		StartCoroutine(NextFrameStep());
	}
	
	public virtual IEnumerator NextFrameStep()
	{
		// Shrinks the panel to near zero so it is not seen during the frame before the open
		// animation starts.
		if (IsHasOpenAnim())
		    transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
		
		// A plain value yielded from a Unity coroutine waits one frame, so 1 and 5 here each mean
		// a single frame.
		yield return 1;
		
		if (IsHasOpenAnim())
		{
		    animation.Play(openAnimName);
		    PlayPanelAlphaAnim(false, animation[openAnimName].length);
		    yield return new WaitForSeconds(animation[openAnimName].length);
		}
		else
		    yield return 5;
		
		NextFrame();
		yield return 5;
		NextSecFrame();
	}
	
	private void PlayPanelAlphaAnim(bool isRevert, float time)
	{
		UIPanel uiPanel = GetComponent<UIPanel>();
		// isRevert false fades from 0 to 1 for opening, and true fades from 1 to 0 for closing,
		// over the given time.
		int curAlpha = isRevert ? 1 : 0 ;
		int dstAlpha = isRevert ? 0 : 1 ;
		uiPanel.alpha = curAlpha;
		Holoville.HOTween.HOTween.To(uiPanel, time, new Holoville.HOTween.TweenParms().Prop("alpha", dstAlpha)).Play();
		foreach (UIPanel ui in GetComponentsInChildren(typeof(UIPanel)))
		{
			ui.alpha = curAlpha;
			Holoville.HOTween.HOTween.To(ui, time, new Holoville.HOTween.TweenParms().Prop("alpha", dstAlpha)).Play();
		}
	}
	
	private void ResetPanelAlpha()
	{
		UIPanel uiPanel = GetComponent<UIPanel>();
		uiPanel.alpha = 0;
		foreach (UIPanel ui in GetComponentsInChildren(typeof(UIPanel)))
			ui.alpha = 0;
	}
	
	public virtual void NextFrame()
	{
		
	}
	
	public virtual void NextSecFrame()
	{
		
	}
	
	public virtual void SetFinalDepth(float finalDepth)
	{
		finalDepth_ = finalDepth;
		isUseFinalDepth_ = true;
		// Keeps fixedZ_ equal to the final depth, so GetZ reports the same value either way.
		fixedZ_ = (int)finalDepth_;
	}
	
	public virtual bool IsUseFinalDepth()
	{
		return isUseFinalDepth_;
	}
	
	public virtual int GetFinalDepth()
	{
		return (int)finalDepth_;
	}
	
	public virtual void SetZ(float z)
	{
		// With a final depth in use, the new z replaces it, so later GetFinalDepth and GetZ calls
		// report the depth UIManager stepped to.
		if (isUseFinalDepth_)
			SetFinalDepth(z);
		
		transform.localPosition = new Vector3(0, 0, z);
		fixedZ_ = (int)z;
	}
	
	public virtual float GetZ()
	{
		return isUseFinalDepth_ ? finalDepth_ : fixedZ_;
	}
	
	public virtual void DisableTouch()
	{
		HandleEnable(false);
	}

	public virtual void EnableTouch()
	{
		HandleEnable(true);
	}
	
	public virtual bool IsTopLayer()
	{
		return UIManager.GetInstance().PeakUIComponent() == this ? true : false;
	}
	
	public virtual bool IsNoPermitAnim()
	{
		return isNoPermitAnim_;
	}
	
	public virtual void SetNoPermitAnim(bool isNoPermitAnim)
	{
		isNoPermitAnim_ = isNoPermitAnim;
	}
	
	public virtual bool IsHasOpenAnim()
	{
		return !isNoPermitAnim_ && openAnimName != null && openAnimName != string.Empty;
	}
	
	public virtual bool IsHasCloseAnim()
	{
		return !isNoPermitAnim_ && closeAnimName != null && closeAnimName != string.Empty;
	}

	protected virtual void HandleEnable(bool isEnable)
	{
		// Disabling re-reads the colliders under the panel each time. Enabling uses the cached
		// array and does nothing if touch was never disabled.
		if(!isEnable)
		{
			boxColliders = transform.GetComponentsInChildren<BoxCollider>();
		    
			foreach (BoxCollider boxCollider in boxColliders)
				boxCollider.enabled = isEnable;
		}
		else
		{
		    if(!RuntimeServices.EqualityOperator(boxColliders, null))
		    {
				foreach (BoxCollider boxCollider in boxColliders)
				{
					// Skips colliders destroyed since they were cached.
					if(boxCollider != null)
						boxCollider.enabled = isEnable;
				}
		    }
		}
	}
	
	public virtual void SetIsMaskInput(bool isMask)
	{
		isMask_ = isMask;
		UIManager.GetInstance().SetIsMaskInput(isMask);
	}
	
	public virtual bool IsMaskInput()
	{
		return isMask_;
	}
	
	public virtual void OnResume()
	{
		
	}
	
	public virtual void End()
	{
		if (isClosed_)
		    return ;
		
		isClosed_ = true;
		
	    DestoryCommands();

		// Popping before destruction lets the manager give touch and OnResume to the panel below
		// straight away, while this one is still animating out.
		UIManager.GetInstance().PopUIComponent(this);
		
		if (IsHasCloseAnim())
		{
		    animation.Play(closeAnimName);
		    PlayPanelAlphaAnim(true, animation[closeAnimName].length);
		    StartCoroutine(DestroyUntilAnimComplete());
		    // Stops the closing panel from taking input during its animation.
		    DisableTouch();
		}
		else
		    DestroyImpl();
	}
	
	private IEnumerator DestroyUntilAnimComplete()
	{
		yield return new WaitForSeconds(animation[closeAnimName].length);
		DestroyImpl();
	}
	
	protected virtual void DestroyImpl()
	{
		transform.parent = null;
		// Zero scale hides the panel for the rest of the frame, since Destroy takes effect only at
		// the end of the frame.
		transform.localScale = new Vector3(0, 0, 0);
		UIManager.GetInstance().FinishRemoveUIComponent();
		Destroy(gameObject);
	}
	
	public virtual bool IsNeedCallResume()
	{
		return isNeedCallResume_;
	}
	
	public virtual bool IsRootUI()
	{
		return isRootUI_;
	}

	public virtual void RemoveCloseAnimation()
	{
		// An empty name makes IsHasCloseAnim false, so End then destroys the panel at once.
		closeAnimName = string.Empty;
	}
	
	protected virtual void AddNoDataPanel()
	{
		// Keeps at most one no-data panel per component.
		if (noDataController_ != null)
		    return ;
		
		noDataController_ = NoDataController.Create(gameObject);
	}
	
	protected virtual void RemoveNoDataPanel()
	{
		if (noDataController_ != null)
		    noDataController_.End();
		
		noDataController_ = null;
	}	
	
	public virtual void OnGUIHelp()
	{
		GUIHelpManager.GetInstance().ShowHelp(this);
	}
	
	protected virtual void AddCommand(SocketNetCommand command)
	{
		historyCommands_.Add(command);
	}
	
	protected virtual void DestoryCommands()
	{
		foreach( SocketNetCommand command in historyCommands_)
		{
			if (!RuntimeServices.EqualityOperator(command, null))
			{
				command.SetDestroy(true);
			}
		}
		
		historyCommands_.Clear();
	}
}
