/*
 * Shows a panel for a guide delay step. Create instantiates the prefab and hands it the guide
 * item, PostStart starts a coroutine that waits, and the step then ends through
 * GuideManager.EndAction. Init must run before PostStart.
 */
using UnityEngine;
using System.Collections;

public class GuideDelayController : UIComponent
{
    private const string GUI_PATH = "GUI/Guide/GuideDelayPanel";

    private GuideItem item_;

    public static GuideDelayController Create(GuideItem item)
    {
        GameObject guiGameObject = GameObject.Instantiate(Resources.Load(GUI_PATH)) as GameObject;
        GuideDelayController guiController = guiGameObject.GetComponent(typeof(GuideDelayController)) as GuideDelayController;
        guiController.Init(item);
        return guiController;
    }

	public override void PostStart ()
	{
        StartCoroutine_Auto(StepCoroutine());
	}

	public virtual IEnumerator StepCoroutine ()
	{
        // The item's event id serves here as the wait in seconds, so an id of 3 gives a
        // three-second pause.
        yield return new WaitForSeconds(item_.GetEventId());
        StepCallback();
	}

	public virtual void StepCallback ()
	{
        GuideManager.GetInstance().EndAction();
	}

    //初始化
    public virtual void Init (GuideItem item){
        item_ = item;
    }
}
