/*
 * Builds one reward entry: Create instantiates the GUI_PATH resource, and Init hands the item to
 * its StoryRewardController and writes "x" plus the amount to the label under numTrans.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TaskRewardItemController : MonoBehaviour
{
	[NonSerializedAttribute]
	private static string GUI_PATH = "GUI/Task/TaskRewardItem";
	[NonSerializedAttribute]
	private static string NUM_FORMAT = "x{0}";
	public StoryRewardController itemController;
	public Transform numTrans;

	private KnapsackItem item_;

	public static TaskRewardItemController Create(KnapsackItem item)
	{
		GameObject node = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		TaskRewardItemController controller = node.GetComponent<TaskRewardItemController>();
		controller.Init(item);

		return controller;
	}

	public virtual void Init(KnapsackItem item)
	{
		this.item_ = item;
		this.itemController.Init(this.item_);
		// Coin amounts go through CurrencyUtility.CutDownNum first; other items show the raw
		// count.
		if(item_.IsCoin())
			NGUIUtility.SetLabelText(string.Format(NUM_FORMAT, CurrencyUtility.CutDownNum(this.item_.GetNum())), numTrans);
		else
			NGUIUtility.SetLabelText(string.Format(NUM_FORMAT, this.item_.GetNum()), numTrans);
	}

	public virtual void End()
	{
		transform.parent = null;
		GameObject.Destroy(gameObject);
	}
}
