/*
 * Shows a dialog that asks whether to add a player as a friend. Create instantiates the panel
 * prefab from Resources and runs Init, which fills the labels from the AbilityInfo and hides the
 * panel by zeroing its alpha. Start then fades the panel in one frame later. Confirming sends an
 * add-friend socket request. Both success and failure fade the panel out and call End, and a
 * failure first shows a tip for the known error codes.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class InquireFriendController : UIComponent
{
private static string GUI_PATH = "GUI/Friend/InquireFriendPanel";
private const string LV_FORMAT = "Lv:{0}";
	public Transform iconTrans;
	public UILabel lvTxt;
	public Transform nameTrans;
	public UILabel closeLabel;
	public UILabel confirmLabel;
	public UILabel introLabel;
	private AbilityInfo abilityInfo_;
	private UIPanel panel_;

	public static InquireFriendController Create(AbilityInfo abilityInfo)
	{
		// The prefab at GUI_PATH must carry this component; Init runs right after instantiation,
		// before Unity calls Start.
		InquireFriendController controller = (InquireFriendController)((GameObject)Instantiate(Resources.Load(GUI_PATH))).GetComponent(typeof(InquireFriendController));
		controller.Init(abilityInfo);
		return controller;
	}
	public virtual void Init(AbilityInfo abilityInfo)
	{
		abilityInfo_ = abilityInfo;
		panel_ = gameObject.GetComponent<UIPanel>();
		// Starts invisible so the fade-in in PlayAnimation begins from zero.
		panel_.alpha = 0;
		closeLabel.text =  LanguageManager.GetInstance().GetText("dialog_button_close");
		confirmLabel.text = LanguageManager.GetInstance().GetText("dialog_button_enter");
		NameIconHelper nameIconHelper = NameIconHelper.GetInstance();
		nameIconHelper.SetName(abilityInfo_.GetName(), abilityInfo_.GetStar(), nameTrans, false);
		nameIconHelper.SetIcon(abilityInfo_.GetIcon(), iconTrans, false);
		lvTxt.text = string.Format(LV_FORMAT, abilityInfo_.GetLevel());
		
		introLabel.text = LanguageManager.GetInstance().GetText("dialog_inquire_add_friend");
	}
	
	public override void Start()
	{
		base.Start();
		StartCoroutine(PlayAnimation());
	}
	
	public virtual System.Collections.IEnumerator PlayAnimation()
	{
		// Waits one frame before fading in.
		yield return 1;
		HOTween.To(panel_, 0.3f, new TweenParms().Prop("alpha", 1)).Play();
	}
	
	public virtual void OnClose()
	{
		HOTween.To(panel_, 0.3f, new TweenParms().Prop("alpha", 0).OnComplete(End)).Play();
	}
	
	public virtual void OnConfirm()
	{
		SocketNetCommand cmd = new SocketNetCommand(SocketCommandId.ADDFRIEND_REQUEST,AddFriendSuccess,AddFriendFail);
		// The target's user id is sent under the field fGpId.
		cmd.AddField("fGpId",abilityInfo_.GetUserId());
		SocketManager.GetInstance().Send(cmd);
	}
	
	private void AddFriendSuccess(JsonValue jsonData)
	{
		HOTween.To(panel_, 0.3f, new TweenParms().Prop("alpha", 0).OnComplete(End)).Play();
	}
	
	private void AddFriendFail(JsonValue jsonData)
	{
		int code = NetUtility.GetStatusCode(jsonData);

		// A database error shows no tip, and neither does any code not listed here; the panel
		// still closes below.
		if (code == ErrorCode.DATABASE_ERROR)                 // 数据库错误
		{
		}
		else if (code == ErrorCode.ALREADY_FRIEND)             // 已经是好友
		{
			WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_add_has_been_friend_notify"),abilityInfo_.GetName()));
		}
		else if (code == ErrorCode.DONT_EXIST)  // 检索好友不存在
		{
			WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_friend_cant_find_notify"),abilityInfo_.GetName()));
		}
		else if (code == ErrorCode.OUT_OF_RANGE)	   // 已达到上限
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_friend_full_notify"));
		}
		
		
		// Runs for every failure code, so the dialog closes after any reply.
		HOTween.To(panel_, 0.3f, new TweenParms().Prop("alpha", 0).OnComplete(End)).Play();
	}
	
	public override void End()
	{
		base.End();
	}
}
