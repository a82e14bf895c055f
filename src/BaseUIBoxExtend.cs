/*
 * Animates a box opening. ScaleTo records where the wheel and the right box sit, slides them to
 * marker objects, collapses the box horizontally, spins a wheel and hides labels. ScaleFrom plays
 * the reverse using the recorded positions and brings the labels back once it ends. ScaleTo must
 * run before ScaleFrom, because the return targets are only set there.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class BaseUIBoxExtend : MonoBehaviour {
	public GameObject 	rightWheelObj;
	//BOX
	public GameObject 	boxRightWheelObj;
	public GameObject 	boxRightWheelPointObj;
	public GameObject 	boxRightObj;
	public GameObject 	boxRightPointObj;
	public GameObject[]	hideLabelObj;
	
	bool				isScale_ = true;
	
	Vector3				orginPos_;
	Vector3				orginBoxRightPos_;
	
	private const string	EASE_TYPE = "easeInOutCirc";
	private const float		TIME = 0.6f;

	// Use this for initialization
	public virtual void Start (){
	}
	
	/// <summary>
	/// Start and OnBoxExtend do nothing in this class.
	/// </summary>
	public virtual void OnBoxExtend (){
	}
	
	
	
	void ScaleTo(){
		
		orginPos_ = boxRightWheelObj.transform.position;
		orginBoxRightPos_ = boxRightObj.transform.position;
		
		HideLabels();
		HOTween.To(boxRightWheelObj.transform,TIME, new TweenParms().
			Prop("position", boxRightWheelPointObj.transform.position)
			).Play();
		// The 0.4 s move followed by the 0.2 s collapse of x scale to 0 adds up to TIME, so the
		// box finishes together with the wheel.
		Sequence boxRight = new Sequence();	
		boxRight.Append(
		HOTween.To(boxRightObj.transform,0.4f, new TweenParms().
			Prop("position", boxRightPointObj.transform.position)
			));
		
		boxRight.Append(
		HOTween.To(boxRightObj.transform,0.2f, new TweenParms().
			Prop("localScale", new Vector3(0, 1, 1))
			));
		boxRight.Play();
		
		// A From tween starts at the given value, so the wheel spins from 720 degrees back to its
		// current rotation.
		HOTween.From(rightWheelObj.transform,TIME, new TweenParms().
			Prop("rotation", new Vector3(0, 0, 720))
			).Play();
	}
	
	void ScaleFrom(){
		
		StartCoroutine(ShowLabels(TIME));
		
		HOTween.To(boxRightWheelObj.transform,TIME, new TweenParms().
			Prop("position", orginPos_)
			).Play();
		// The order is mirrored here: the scale is restored before the box moves back.
		Sequence boxRight = new Sequence();	
		
		boxRight.Append(
		HOTween.To(boxRightObj.transform,0.2f, new TweenParms().
			Prop("localScale", new Vector3(1, 1, 1))
			)); 
		
		boxRight.Append(
		HOTween.To(boxRightObj.transform,0.4f, new TweenParms().
			Prop("position", orginBoxRightPos_)
			));
		boxRight.Play();
		
		
		HOTween.From(rightWheelObj.transform,TIME, new TweenParms().
			Prop("rotation", new Vector3(0, 0, -720))
			).Play();	
	}

	void HideLabels(){
		
		for(int i=0; i<hideLabelObj.Length; i++)	NGUITools.SetActive(hideLabelObj[i], false);
	}
	
	/// <summary>
	/// Waiting TIME seconds keeps the labels hidden until the return animation has ended.
	/// </summary>
	IEnumerator ShowLabels(float delta){
		
		yield return  new WaitForSeconds(delta);
		for(int i=0; i<hideLabelObj.Length; i++)	NGUITools.SetActive(hideLabelObj[i], true);
	}
}
