/*
 * Base for root UI screens that page a draggable panel by whole pages and pulse two anchor sprites
 * while the panel can scroll. One page is pageItemWidth * pageItemCount units of the panel's
 * Move.x, and each page change tweens Move over 0.5 seconds.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

[Serializable]
public class UIRootComponent : UIMaskComponent
{
	[NonSerialized()]
	const float TIME_MOVE = 0.5f;
	
	public UIDraggablePanel dragPanel;
	public UISprite rightAnchor;
	public UISprite leftAnchor;
	
	public int pageItemWidth;
	public int pageItemCount;
	public UILabel[] startNullLabels;
	
	/// <summary>
	/// Guards PlayAnchorAction so repeated calls do not stack looping tweens.
	/// </summary>
	protected bool isShineAnchor_ = false;
	
	public override void Start ()
	{
		base.Start();
		foreach(UILabel ui in startNullLabels)
			ui.text = string.Empty;
	}
	
	public virtual void OnPrePage ()
	{
		if(dragPanel == null)
			return;

        if (!dragPanel.shouldMoveHorizontally && !dragPanel.shouldMoveVertically)
            return;
		
		Vector3 curMove = dragPanel.Move;
		// The current page is the nearest whole page to |Move.x|: with width 100 and count 4 a
		// page is 400, so Move.x -850 gives round(2.125) = 2, minus 1 is 1, and the panel tweens
		// to x -400; page 0 is the floor.
		int pageNo = Mathf.RoundToInt(Mathf.Abs(curMove.x) / (pageItemWidth * pageItemCount));
		pageNo -= 1;
		pageNo = Mathf.Max(pageNo, 0);
		
		HOTween.To(dragPanel,TIME_MOVE,new TweenParms()
                        .Prop ("Move", new Vector3(-pageNo * pageItemWidth * pageItemCount, 0, 0))).Play();
	}
	
	public virtual void OnNextPage ()
	{
		if(dragPanel == null)
			return;
		
         if (!dragPanel.shouldMoveHorizontally && !dragPanel.shouldMoveVertically)
            return;
		
		// Last page index from the content width: bounds of 1500 over a page of 400 give
		// ceil(3.75) - 1 = 3, so Next from page 2 goes to 3 and from page 3 stays at 3.
		float maxPageNo = Mathf.Ceil((float)dragPanel.bounds.size.x / (pageItemWidth * pageItemCount)) - 1;
		
		Vector3 curMove = dragPanel.Move;
		int pageNo = Mathf.RoundToInt(Mathf.Abs(curMove.x) / (pageItemWidth * pageItemCount));
		pageNo += 1;
		pageNo = (int)Mathf.Min(pageNo, maxPageNo);
		
		HOTween.To(dragPanel,TIME_MOVE,new TweenParms()
                        .Prop ("Move", new Vector3(-pageNo * pageItemWidth * pageItemCount, 0, 0))).Play();
	}

	protected override void DestroyImpl ()
	{
		base.DestroyImpl ();
		UIManager.GetInstance().UnloadUnusedAssets();
		
	}
	
	protected virtual void PlayAnchorAction ()
	{
		if(isShineAnchor_)
			return;
		
		// The flag is set before the null check, so with missing anchors later calls still return
		// early.
		isShineAnchor_ = true;
		
		if(rightAnchor == null || leftAnchor == null)
			return;
		
		HOTween.To(rightAnchor, 1.5f, new TweenParms().Prop ("color", Color.white).Loops(-1, LoopType.Yoyo)).Play();
		HOTween.To(leftAnchor, 1.5f, new TweenParms().Prop ("color", Color.white).Loops(-1, LoopType.Yoyo)).Play();
	}
	
	protected virtual void StopAnchorAction()
	{
		isShineAnchor_ = false;
		
		if(rightAnchor == null || leftAnchor == null)
			return;	
		
		HOTween.Kill(rightAnchor);
		HOTween.Kill(leftAnchor);
		
		ResetShineAnchor();
	}
	
	protected virtual void ResetShineAnchor()
	{
		Color rightMatColor = rightAnchor.color;
		rightMatColor.a = 0;
		rightAnchor.color = rightMatColor;
		
		Color leftMatColor = leftAnchor.color;
		leftMatColor.a = 0;
		leftAnchor.color = leftMatColor;
	}
	
	protected virtual void DetectDragPanelMove ()
	{
          if (dragPanel.shouldMoveHorizontally || dragPanel.shouldMoveVertically)
               PlayAnchorAction();
          else
             StopAnchorAction();
	}
}
