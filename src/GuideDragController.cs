/*
 * Shows a drag hint for a guide step. Two hand markers and an end marker are placed from the
 * item's A and B points, and hand B then slides from A to B in an endless loop while a skip label
 * is shown. Create calls Init before Start reads the item, and skipping ends every guide through
 * GuideManager and destroys the panel.
 */
using UnityEngine;
using Holoville.HOTween;

public class GuideDragController : UIComponent
{
    private const string GUI_PATH = "GUI/Guide/GuideDragPanel";

    public Transform handATrans;
    public Transform handBTrans;
    public Transform bPointTrans;
    public Transform skipLabelTrans;

    private GuideItem item_;

    public static GuideDragController Create(GuideItem item)
    {
        GameObject guiGameObject = GameObject.Instantiate(Resources.Load(GUI_PATH)) as GameObject;
        GuideDragController guiController = guiGameObject.GetComponent(typeof(GuideDragController)) as GuideDragController;
        guiController.Init(item);
        return guiController;
    }

	public override void Start ()
	{
        UIManager.GetInstance().CreateTopLayer(this.transform);

        // Each axis is written separately from a fresh read of localPosition, so the prefab's z is
        // kept.
        float aPointX = item_.GetAPointX();
        Vector3 handAPos = handATrans.localPosition;
        handAPos.x = aPointX;
        handATrans.localPosition = handAPos;

        float aPointY = item_.GetAPointY();
        handAPos = handATrans.localPosition;
        handAPos.y = aPointY;
        handATrans.localPosition = handAPos;

        // Hand B also starts at point A, because it is the hand the tween moves. For example, with
        // A=(100,-50) and B=(200,30), both hands sit at (100,-50) and the end marker at (200,30).
        float bPointX = item_.GetAPointX();
        Vector3 handBPos = handBTrans.localPosition;
        handBPos.x = bPointX;
        handBTrans.localPosition = handBPos;

        float bPointY = item_.GetAPointY();
        handBPos = handBTrans.localPosition;
        handBPos.y = bPointY;
        handBTrans.localPosition = handBPos;

        float endPoinX = item_.GetBPointX();
        Vector3 endPos = bPointTrans.localPosition;
        endPos.x = endPoinX;
        bPointTrans.localPosition = endPos;

        float endPoinY = item_.GetBPointY();
        endPos = bPointTrans.localPosition;
        endPos.y = endPoinY;
        bPointTrans.localPosition = endPos;

        // The target is the end marker's world position, read once after its local position was
        // set. Loops(-1, Restart) repeats the 2.5-second linear slide forever and jumps back to A
        // each time.
        HOTween.To(handBTrans, 2.5f, new TweenParms().Prop("position", bPointTrans.position).Ease(EaseType.Linear).Loops(-1, LoopType.Restart)).Play();

        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_skip_guide"), skipLabelTrans);
    }

    //初始化
    public virtual void Init (GuideItem item){
        item_ = item;
    }

    public override void End ()
	{
        // Detaching first removes the panel from its parent's hierarchy at once, because Destroy
        // only takes effect at the end of the frame.
        this.transform.parent = null;
        Destroy(this.gameObject);
    }

    public virtual void OnSkipGuide ()
	{
        GuideManager.GetInstance().SkipAllGuide();
        End();
    }
}
