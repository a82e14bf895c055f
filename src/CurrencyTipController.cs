/*
 * Shows a short-lived popup with a signed amount and a currency icon. It fades in, drifts upward
 * and then destroys itself. Create instantiates the prefab and calls Init, which picks the text,
 * colour and icon from the tip's type and hides every fade widget. Start then runs PlayAnimation,
 * which schedules the callback, the fade-in, a delayed fade-out and a one-second rise whose
 * completion calls End. OnDestroy kills the rise sequence if the object goes away before that
 * sequence finishes.
 */
using System;
using System.Collections;

using UnityEngine;
using Holoville.HOTween;

using Boo.Lang;

[Serializable]
public class CurrencyTipController : UIComponent
{
	const string GUI_PATH = "GUI/Global/CurrencyTipPanel";

	const string ADD_VALUE_FORMAT = "+ {0}";
	const string DEC_VALUE_FORMAT = "- {0}";

	public UILabel labelSprite;
	public UISprite iconSprite;

	public UIWidget[] fadeWidgets;

	public Color addColor;
	public Color decColor;
		
	/// <summary>
	/// Set in Init and read once by RunCallback; it may be null, in which case nothing is called.
	/// </summary>
	private ICallable callback_;
	/// <summary>
	/// Non-null only while the rise tween is running, from PlayAnimation until End; OnDestroy uses
	/// this to tell whether the tween still needs killing.
	/// </summary>
	private Sequence action_;
		
	public CurrencyTipController()
	{
		
	}
		
	public static CurrencyTipController Create(WeakTip weakTip, ICallable callback)
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		CurrencyTipController com = (CurrencyTipController)go.GetComponent(typeof(CurrencyTipController));
		com.Init(weakTip, callback);
		return com;
	}
		
	public virtual void Init(WeakTip weakTip, ICallable callback)
	{
		callback_ = callback;

		string labelTxt = string.Empty;
		Color labelColor = new Color();
		string spriteName = string.Empty;
		
		// Each Add type formats with "+ {0}" and addColor, and each Dec type with "- {0}" and
		// decColor. For example, AddCoin with a value of 50 gives "+ 50" in addColor with the coin
		// icon. A type that matches no branch leaves the text, colour and sprite name at their
		// initial values.
		WeakTip.WeakType wt = weakTip.GetWeakType();
		if(wt == WeakTip.WeakType.AddCoin)
		{
			labelTxt = String.Format(ADD_VALUE_FORMAT, weakTip.GetVal());
			labelColor = addColor;
			spriteName = KnapsackManager.GetInstance().GetIcon(KnapsackType.Coin);
		}
		else if(wt == WeakTip.WeakType.AddMoney)
		{
			labelTxt = String.Format(ADD_VALUE_FORMAT, weakTip.GetVal());
			labelColor = addColor;
			spriteName = KnapsackManager.GetInstance().GetIcon(KnapsackType.Money);
		}
		else if(wt == WeakTip.WeakType.AddRepute)
		{
			labelTxt = String.Format(ADD_VALUE_FORMAT, weakTip.GetVal());
			labelColor = addColor;
			spriteName = KnapsackManager.GetInstance().GetIcon(KnapsackType.Repute);
		}
		else if(wt == WeakTip.WeakType.AddEng)
		{
			labelTxt = String.Format(ADD_VALUE_FORMAT, weakTip.GetVal());
			labelColor = addColor;
			spriteName = KnapsackManager.GetInstance().GetIcon(KnapsackType.PhysicalPower);
		}
		else if(wt == WeakTip.WeakType.DecCoin)
		{
			labelTxt = String.Format(DEC_VALUE_FORMAT, weakTip.GetVal());
			labelColor = decColor;
			spriteName = KnapsackManager.GetInstance().GetIcon(KnapsackType.Coin);
		}
		else if(wt == WeakTip.WeakType.DecMoney)
		{
			labelTxt = String.Format(DEC_VALUE_FORMAT, weakTip.GetVal());
			labelColor = decColor;
			spriteName = KnapsackManager.GetInstance().GetIcon(KnapsackType.Money);
		}
		else if(wt == WeakTip.WeakType.DecRepute)
		{
			labelTxt = String.Format(DEC_VALUE_FORMAT, weakTip.GetVal());
			labelColor = decColor;
			spriteName = KnapsackManager.GetInstance().GetIcon(KnapsackType.Repute);
		}
		else if(wt == WeakTip.WeakType.DecEng)
		{
			labelTxt = String.Format(DEC_VALUE_FORMAT, weakTip.GetVal());
			labelColor = decColor;
			spriteName = KnapsackManager.GetInstance().GetIcon(KnapsackType.PhysicalPower);
		}
								
		labelSprite.color = labelColor;
		NGUIUtility.SetLabelText(labelTxt, labelSprite.transform);
		NGUIUtility.SetSprite(spriteName, iconSprite.transform, true);

		// Alpha starts at zero so the widgets stay invisible until FadeAllWidgets(1) fades them in
		// after the first frame.
		for(int i=0; i<fadeWidgets.Length; i++)
		{
			Color tmpColor = fadeWidgets[i].color;
			tmpColor.a = 0;
			fadeWidgets[i].color = tmpColor;
		}
	}
		
	public override void Start()
	{
		// Only the x rotation is reset; the y and z angles keep whatever the instance already has.
		transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
		UIManager.GetInstance().CreateTopLayer(transform);
		StartCoroutine(PlayAnimation());
	}
				
	public virtual IEnumerator PlayAnimation()
	{
		// Yielding a plain value resumes on a later frame, so the animation starts only after
		// Start has moved the panel into the top layer.
		yield return 2;

		transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);

		// Timeline from here: the callback fires at 0.2 s and the widgets fade in over 0.3 s. The
		// fade-out starts at 0.7 s and ends at 1.0 s, matching the one-second rise whose
		// completion calls End.
		StartCoroutine(RunCallback());
		FadeAllWidgets(1);
		StartCoroutine(FadeOutCallback());
				
		Vector3 pos = transform.localPosition;
		
		// The 90-unit rise is measured from the position captured just above, so it is relative to
		// wherever the panel sits at this frame.
		action_ = new Sequence(new SequenceParms().OnComplete(End));	
		action_.Append(HOTween.To(transform, 1.0f, new TweenParms().Prop("localPosition", new Vector3(pos.x, pos.y+90, pos.z))));
		action_.Play();

		yield return 0;
	}
		
	public virtual IEnumerator FadeOutCallback()
	{
		yield return new WaitForSeconds(0.7f);
		
		FadeAllWidgets(0);
	}
	
	/// <summary>
	/// Only alpha changes. Each widget tweens linearly over 0.3 s from its current colour to the
	/// same colour with alpha set to val, so 1 fades in and 0 fades out.
	/// </summary>
	void FadeAllWidgets(int val)
	{
		for(int i=0; i<fadeWidgets.Length; i++)
		{
			Color tmpColor = fadeWidgets[i].color;
			tmpColor.a = val;

			HOTween.To(fadeWidgets[i], 0.3f, new TweenParms().Prop("color", tmpColor).Ease(EaseType.Linear)).Play();
		}
	}
				
	public virtual IEnumerator RunCallback()
	{
		yield return new WaitForSeconds(0.2f);
		
		// The callback, if set, receives an empty argument array.
		if(callback_ != null) callback_.Call(new object[0]);
	}
	
	public override void End()
	{
		// Detaching takes effect at once, while Destroy is deferred until the end of the frame.
		// Clearing action_ afterwards stops OnDestroy from killing a sequence that has already
		// completed.
		transform.parent = null;
		GameObject.Destroy(gameObject);
		
		action_ = null;
	}
	
	/// <summary>
	/// Only kills the rise when the object is destroyed before End ran, so no tween keeps driving a
	/// destroyed transform.
	/// </summary>
	public virtual void OnDestroy()
	{
		if(action_ != null)
		{
			action_.Kill();
			action_ = null;
		}
	}
}
