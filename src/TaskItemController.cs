/*
 * Builds and fills one row of the task list from a TaskInfo. Create loads the row prefab, parents
 * it and calls Init. Init chooses the icon, writes the title, reward, content and progress labels,
 * and switches the background by state. It then refreshes the layout helpers.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class TaskItemController : ListItemController
{
	const string GUI_PATH = "GUI/Task/TaskItem";
	const string START_STATE = "task_bg_start";
	const string FINISH_STATE = "task_bg_finish";
	
	/// <summary>
	/// NGUI color markup; the reward text is shown in this color after a leading space.
	/// </summary>
	const string TITLE_NUM_FORMAT = " [15506c]{0}[-]";
	/// <summary>
	/// Renders as "&lt;localized label&gt;: current/target", e.g. "...: 3/10".
	/// </summary>
	const string PROGRESS_FORMAT = "[15506c]{0}: {1}/{2}[-]";
	
	public Transform iconTrans;
	public Transform titleTrans;
	public Transform rewardTrans;
	public Transform contentTrans;
	public Transform bgTrans;

	public GameObject finishObj;
	public GameObject processingObj;

	public GameObject progressObj;
	public Transform progressLabelTrans;

	public WidgetsSequence widgetsSequence;

	public GameObject tokenObj;
	public Transform tokenIconTrans;
	public GameObject tokenStarPointObj;

	TaskInfo task_;

	/// <summary>
	/// The z position is forced to -1 after parenting; x and y are kept.
	/// </summary>
	public static TaskItemController Create(TaskInfo task, ICallable callback, GameObject parent)
	{
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(obj, parent);
		TaskItemController ctrl;
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -1);
		ctrl = (TaskItemController)obj.GetComponent(typeof(TaskItemController));
		ctrl.Init(task, callback);
		return ctrl;
	}
	
	/// <summary>
	/// callback_ and wordsShift are inherited from ListItemController.
	/// </summary>
	public virtual void Init(TaskInfo task, ICallable callback)
	{
		task_ = task;
		callback_ = callback;
		// Token reward tasks show the sailor's icon and a star prefab chosen by the sailor's star
		// count, parented under tokenStarPointObj. Other tasks show the task's own icon and hide
		// the token group.
		if (task_.IsRewardTokenLevelTask())
		{
			NGUITools.SetActive(tokenObj, true);
			SailorInfo sailor = task_.GetReward().GetTokenSailor();
			NGUIUtility.SetSprite(sailor.GetIconImage(), tokenIconTrans);
			GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(sailor.GetStar())));
			NGUIUtility.SetParent(obj, tokenStarPointObj);
		}
		else
		{
			NGUIUtility.SetSprite(task_.GetIconName(), iconTrans);
			NGUITools.SetActive(tokenObj, false);
		}
		NGUIUtility.SetLabelText(task.GetLocalTitle(), titleTrans);
		NGUIUtility.SetLabelText(string.Format(TITLE_NUM_FORMAT, task.GetRewardText()), rewardTrans);
		NGUIUtility.SetLabelText(task.GetLocalContent(), contentTrans);
		if (task.IsDisplayProgress())
		{
			NGUITools.SetActive(progressObj, true);
			NGUIUtility.SetLabelText(string.Format(PROGRESS_FORMAT,
									LanguageManager.GetInstance().GetText("dialog_task_progress_notify"),
									task_.GetCurrentValue(),
									task_.GetTargetValue()), progressLabelTrans);
		}
		else
			NGUITools.SetActive(progressObj, false);

		// Only Start uses the start background, shows processingObj and removes this row's box
		// collider. UnStart, Finish and End all take the finish look.
		if (task.IsStart())
		{
			NGUIUtility.SetSprite(START_STATE, bgTrans);
			NGUITools.SetActive(finishObj, false);
			NGUITools.SetActive(processingObj, true);
			NGUIUtility.RemoveBoxCollider(transform);
		}
		else
		{
			NGUIUtility.SetSprite(FINISH_STATE, bgTrans);
			NGUITools.SetActive(finishObj, true);
			NGUITools.SetActive(processingObj, false);
		}
		// Runs after all labels are set, so the layout helpers measure the final text.
		if (wordsShift != null) wordsShift.Refresh();
		widgetsSequence.Refresh();
	}

	public virtual TaskInfo GetTask()
	{
		return task_;
	}
}
