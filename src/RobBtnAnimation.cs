/*
 * Slides a group of widgets between a hidden spot and their laid-out spot while fading their
 * alpha, using HOTween tweens. StartImpl runs once, lazily, from Start or from either play
 * coroutine. It takes the object's current local position as the shown position and offsets it to
 * get the hidden one. PlayAnimation moves in and fades up, and PlayRevertAnimation moves out and
 * fades down, each clearing a finish flag that IsFinish reports until the move completes. With
 * isPanelChange set, the object is reparented under its original parent while it animates and
 * moved to that parent's parent when closed.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;



public class RobBtnAnimation : MonoBehaviour
{



    public UIWidget[] btnWidgets;

    // 隐藏偏移量
    public float hideOffsetX;

    public float hideOffsetY;

    //出现的参数
    public float outTime;
    public float alphaOutTime;

    public int waitTurnCount = 2;

    public EaseType easeType;

    public bool isAtSource;

    public bool isPanelChange;

    private bool isFinish_ = true;
		
	private Vector3 destPos_;
	private Vector3 sourcePos_;
	
    private bool isStart_;

    private Transform panelTrans_;



    public virtual void Start()
    {
        if (!isStart_)
            StartImpl();
    }

    public virtual void StartImpl()
    {
        panelTrans_ = transform.parent;

        destPos_ = transform.localPosition;
        // Example: a shown position of (100, 0, 0) with hideOffsetX 200 and hideOffsetY 0 gives a
        // hidden position of (-100, 0, 0); z is kept.
        sourcePos_ = new Vector3(destPos_.x - hideOffsetX, destPos_.y - hideOffsetY, destPos_.z);
		
		Debug.Log("the beh is " + enabled);
		
        // Starting at the source leaves the widgets hidden and transparent; otherwise they stay
        // where they are, reparented out of the panel when isPanelChange is set.
        if (isAtSource)
        {
            transform.localPosition = sourcePos_;
            foreach (UIWidget ui in btnWidgets)
            {
                ui.alpha = 0;
            }
        }
        else
        {
            ClosePanel();
        }

        isStart_ = true;

    }

    public virtual IEnumerator PlayAnimation()
    {
        //调整位置
        if (!isStart_)
            StartImpl();


        isFinish_ = false;
		
        OpenPanel();
		
		transform.localPosition = sourcePos_;


        foreach (UIWidget ui in btnWidgets)
        {
            ui.alpha = 0;
        }

        yield return waitTurnCount;

        // The fade tweens run alongside the move but outside the sequence, so completion, and with
        // it IsFinish, follows outTime and not alphaOutTime.
        foreach (UIWidget ui in btnWidgets)
        {
            Color newColor = ui.color;
            newColor.a = 1;

            HOTween.To(ui, alphaOutTime, new TweenParms().Prop("color", newColor)).Play();
        }


        Sequence animSeq = new Sequence(new SequenceParms().OnComplete(FinishPlay));
        animSeq.Append(HOTween.To(transform, outTime, new TweenParms().Prop("localPosition", destPos_).Ease(easeType)));


        animSeq.Play();
    }

    /// <summary>
    /// Jumps to the shown state without tweens and leaves the finish flag alone; destPos_ is only
    /// filled by StartImpl, so this needs Start to have run first.
    /// </summary>
    public virtual void OpenDirect()
    {
        OpenPanel();
        transform.localPosition = destPos_;
        foreach (UIWidget ui in btnWidgets)
        {
            ui.alpha = 1;
        }
        ClosePanel();
    }

    /// <summary>
    /// Completion handler for the forward move: it marks the animation done and takes the object
    /// back out of the panel.
    /// </summary>
    public virtual void FinishPlay()
    {
        isFinish_ = true;
        ClosePanel();
    }

    public virtual void Finish()
    {
        isFinish_ = true;
    }

    public virtual bool IsFinish()
    {
        return isFinish_;
    }

    private void OpenPanel()
    {
        if (!isPanelChange)
            return;
        // The object goes back under the parent recorded in StartImpl.
        HTUtility.WorldAssignParent(transform, panelTrans_);
        // Turning the object off and on again makes it run its disable and enable handlers under
        // the new parent.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    private void ClosePanel()
    {
        if (!isPanelChange)
            return;
        // Closing moves the object one level up, to the parent of the recorded panel.
        HTUtility.WorldAssignParent(transform, panelTrans_.parent);
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }


    /// <summary>
    /// Reverse of PlayAnimation: it does not reset the position first, so it tweens from wherever
    /// the object is to the hidden position; on completion it calls Finish, which leaves the object
    /// inside the panel.
    /// </summary>
    public virtual IEnumerator PlayRevertAnimation()
    {
        //调整位置
        if (!isStart_)
            StartImpl();


        isFinish_ = false;
        OpenPanel();

        foreach (UIWidget ui in btnWidgets)
        {
            ui.alpha = 1;
        }


        yield return waitTurnCount;

        foreach (UIWidget ui in btnWidgets)
        {
            Color newColor = ui.color;
            newColor.a = 0;

            HOTween.To(ui, alphaOutTime, new TweenParms().Prop("color", newColor)).Play();
        }

        Sequence animSeq = new Sequence(new SequenceParms().OnComplete(Finish));
        animSeq.Append(HOTween.To(transform, outTime, new TweenParms().Prop("localPosition", sourcePos_).Ease(easeType)));


        animSeq.Play();

    }
}
