/*
 * Defines the sailor-related UI panels and the in-cabin sailor behaviour. List panels load a
 * prefab from Resources, find the controller component on it and call Init to fill in labels from
 * a SailorInfo. Employ and fire requests go to the server as socket commands, and local state is
 * changed only in the success callbacks. SailorInHomeController parents a sailor model under a
 * cabin and moves it back and forth, switching between randomly chosen looping animations. The
 * illustrated panel builds one item per reward sailor, then shows the details of the selected item
 * and animates the add-rate progress bar.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using UnityScript.Lang;
using ICallable = Boo.Lang.ICallable;
using Object = UnityEngine.Object;

[Serializable]
public class BarSailorController : ListItemController
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Sailor/BarSailorPanel";

	[NonSerialized]
	private const string NO_ITEM_GUI_PATH = "GUI/Sailor/BarNoSailorPanel";

	public Transform coinTrans;

	private SailorInfo sailor_;

	private int index_;

	/// <summary>
	/// Builds a filled bar entry under parent: instantiates the sailor panel prefab, parents it,
	/// then runs Init so the portrait and cost label match the given sailor.
	/// </summary>
	public static BarSailorController Create(SailorInfo sailor, ICallable callback, GameObject parent)
	{
		GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(gameObject, parent);
		BarSailorController barSailorController = (BarSailorController)gameObject.GetComponent(typeof(BarSailorController));
		barSailorController.Init(sailor, callback);
		return barSailorController;
	}

	/// <summary>
	/// Builds the empty-slot variant from a different prefab and skips Init, so sailor_ and the
	/// callback stay unset on the returned controller.
	/// </summary>
	public static BarSailorController Create(GameObject parent)
	{
		GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load(NO_ITEM_GUI_PATH));
		NGUIUtility.SetParent(gameObject, parent);
		return (BarSailorController)gameObject.GetComponent(typeof(BarSailorController));
	}

	public virtual void Init(SailorInfo sailor, ICallable callback)
	{
		sailor_ = sailor;
		callback_ = callback;
		SailorUtility.Assemble(transform, sailor_);
		// The cost label is optional on the prefab, so it is written only when coinTrans was
		// assigned.
		if (coinTrans != null)
		{
			NGUIUtility.SetLabelText(sailor.GetCostCoin().ToString(), coinTrans);
		}
	}

	public virtual SailorInfo GetSailor()
	{
		return sailor_;
	}

	/// <summary>
	/// The index is only stored here for callers to read back through GetIndex; nothing in this
	/// class uses it.
	/// </summary>
	public virtual void SetIndex(int val)
	{
		index_ = val;
	}

	public virtual int GetIndex()
	{
		return index_;
	}
}

[Serializable]
public class CabinSailorListController : UIRootComponent
{
	[NonSerialized]
	private static string LIST_PATH = "GUI/Sailor/CabinSailorListPanel";

	public Transform titleTrans;

	public UIGrid uiGrid;

	public Transform closeTrans;

	protected List<CabinSailorListItemController> sailorItems_;

	private CabinSailorListItemController currentItem_;

	private CabinInfo cabin_;

	/// <summary>
	/// The list is created up front so RefreshSailors can append to it during Init.
	/// </summary>
	public CabinSailorListController()
	{
		sailorItems_ = new List<CabinSailorListItemController>();
	}

	/// <summary>
	/// Unlike the bar items, the panel is not parented, so it stays a root object as a
	/// UIRootComponent.
	/// </summary>
	public static CabinSailorListController Create(CabinInfo cabin)
	{
		GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load(LIST_PATH));
		CabinSailorListController cabinSailorListController = (CabinSailorListController)gameObject.GetComponent(typeof(CabinSailorListController));
		cabinSailorListController.Init(cabin);
		return cabinSailorListController;
	}

	/// <summary>
	/// Labels are set before RefreshSailors so the title and close text are present while the item
	/// grid is built.
	/// </summary>
	public virtual void Init(CabinInfo cabin)
	{
		cabin_ = cabin;
		SetIsHideMaskLayer(false);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_employ_sailor_list_title"), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
		RefreshSailors();
	}

	public override void NextFrame()
	{
		ResetShineAnchor();
		DetectDragPanelMove();
	}

	/// <summary>
	/// Acts as if the player pressed the first row, which employs or fires that sailor by its
	/// current state; this expects RefreshSailors to have created at least one item.
	/// </summary>
	public virtual void OnEmployFirst()
	{
		sailorItems_[0].OnSelectItem(null);
	}

	/// <summary>
	/// Makes one row per sailor on the current ship, all placed under the grid. Each row gets End
	/// as its final callback, so a successful employ closes the whole list, while a fire leaves it
	/// open.
	/// </summary>
	private void RefreshSailors()
	{
		List<SailorInfo> sailorList = PlayerInfo.GetInstance().GetCurShip().GetSailorList();
		foreach (SailorInfo sailor in sailorList)
		{
			CabinSailorListItemController item = CabinSailorListItemController.Create(sailor, cabin_, uiGrid.gameObject);
			item.SetFinalCallback(new CallableAdapter(End));
			sailorItems_.Add(item);
		}
		// The grid is repositioned once, after all rows exist, so the layout covers every new
		// child.
		uiGrid.Reposition();
	}

	public virtual void OnClose(GameObject target)
	{
		End();
	}
}

[Serializable]
public class CabinSailorListItemController : ListItemController
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Sailor/CabinSailorListItem";

	public Transform employTrans;

	public GameObject perfectJobObj;

	private SailorInfo sailor_;

	private CabinInfo cabin_;

	private ICallable finalCallback_;

	private SocketNetCommand loadCommand_;

	/// <summary>
	/// Instantiates a row, parents it under the grid object and then sets its local z to -1,
	/// overriding whatever depth the parenting left, before Init fills it in.
	/// </summary>
	public static CabinSailorListItemController Create(SailorInfo sailor, CabinInfo cabin, GameObject parent)
	{
		GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(gameObject, parent);
		CabinSailorListItemController cabinSailorListItemController;
		Vector3 localPosition = gameObject.transform.localPosition;
		localPosition.z = -1f;
		gameObject.transform.localPosition = localPosition;
		cabinSailorListItemController = (CabinSailorListItemController)gameObject.GetComponent(typeof(CabinSailorListItemController));
		cabinSailorListItemController.Init(sailor, cabin);
		return cabinSailorListItemController;
	}

	/// <summary>
	/// The action label reads "fire" in the fire colour for a working sailor and "employ" in the
	/// employ colour otherwise, and the perfect-job marker is shown only when the sailor is at
	/// their dream work.
	/// </summary>
	public virtual void Init(SailorInfo sailor, CabinInfo cabin)
	{
		sailor_ = sailor;
		cabin_ = cabin;
		SailorUtility.Assemble(transform, sailor_);
		if (sailor_.IsWorking())
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_fire_verb"), employTrans);
			NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().fireSailorColor, employTrans);
		}
		else
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_employ_verb"), employTrans);
			NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().employSailorColor, employTrans);
		}
		if (sailor_.IsAtDreamWork())
		{
			perfectJobObj.SetActive(true);
		}
		else
		{
			perfectJobObj.SetActive(false);
		}
	}

	/// <summary>
	/// One button serves both actions: the sailor's working state at press time decides whether a
	/// fire or an employ request is sent.
	/// </summary>
	public virtual void OnSelectItem(GameObject target)
	{
		if (sailor_.IsWorking())
		{
			OnFireSailor();
		}
		else
		{
			OnRequestEmploy();
		}
	}

	/// <summary>
	/// Sends only the sailor id; the sailor manager and label are updated in OnFireSuccess, after
	/// the server replies.
	/// </summary>
	private void OnFireSailor()
	{
		SocketNetCommand socketNetCommand = new SocketNetCommand(NetProtocol.ON_FIRE_SAILOR, new CallableAdapter(OnFireSuccess));
		socketNetCommand.AddField("id", sailor_.GetID());
		SocketManager.GetInstance().Send(socketNetCommand);
	}

	/// <summary>
	/// Applies the currency change from the reply, marks the sailor as fired, re-assembles the
	/// portrait from the updated state and flips the button back to employ. The final callback is
	/// not called, so the list stays open.
	/// </summary>
	private void OnFireSuccess(JsonValue json)
	{
		NetUtility.ProcessCurrency(json);
		SailorManager.GetInstance().FireSailor(sailor_);
		SailorUtility.Assemble(transform, sailor_);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_employ_verb"), employTrans);
		NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().employSailorColor, employTrans);
	}

	/// <summary>
	/// The request carries both the sailor id and the cabin index as workCabinId, so the server
	/// learns where the sailor is placed.
	/// </summary>
	public virtual void OnRequestEmploy()
	{
		SocketNetCommand socketNetCommand = new SocketNetCommand(NetProtocol.ON_EMPLOY_SAILOR, new CallableAdapter(OnEmploy));
		socketNetCommand.AddField("id", sailor_.GetID());
		socketNetCommand.AddField("workCabinId", cabin_.GetIndex());
		SocketManager.GetInstance().Send(socketNetCommand);
	}

	/// <summary>
	/// After the server confirms, currency and the local employ record are updated before the final
	/// callback runs, so whatever that callback closes sees the new state.
	/// </summary>
	public virtual void OnEmploy(JsonValue json)
	{
		NetUtility.ProcessCurrency(json);
		SailorManager.GetInstance().EmploySailor(sailor_, cabin_);
		if (finalCallback_ != null)
		{
			finalCallback_.Call(new object[0]);
		}
	}

	public virtual void SetFinalCallback(ICallable callback)
	{
		finalCallback_ = callback;
	}

	public virtual SailorInfo GetSailor()
	{
		return sailor_;
	}
}

[Serializable]
public class LoadingCharacterFactory : MonoBehaviour
{
	[NonSerialized]
	private static LoadingCharacterFactory instance_;

	public FactoryItemPair[] models_;

	/// <summary>
	/// Starts with a single empty slot; the real entries come from the serialized inspector data.
	/// </summary>
	public LoadingCharacterFactory()
	{
		models_ = new FactoryItemPair[1];
	}

	/// <summary>
	/// Each Awake takes over the static instance; a second instance only logs an error and still
	/// replaces the first.
	/// </summary>
	public virtual void Awake()
	{
		if ((bool)instance_)
		{
			Debug.LogError("Constructor twice!!!");
		}
		instance_ = this;
	}

	public static LoadingCharacterFactory GetInstance()
	{
		return instance_;
	}

	/// <summary>
	/// UnityEngine.Random.Range with int bounds excludes the upper bound, so any index from 0 to
	/// Length - 1 can be picked; the chosen model is then loaded by its path.
	/// </summary>
	public virtual GameObject GetRandomModel()
	{
		int num = UnityEngine.Random.Range(0, models_.Length);
		return (GameObject)Resources.Load(models_[num].modelPath, typeof(GameObject));
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public class SailorController : MonoBehaviour
{
	protected SailorInfo sailor_;

	/// <summary>
	/// The base Init only logs an error; subclasses such as SailorInHomeController override it to
	/// place the sailor.
	/// </summary>
	public virtual void Init(SailorInfo sailor)
	{
		Debug.LogError("do not use it directly");
	}
}

[Serializable]
public class SailorInDeckController : SailorController
{
}

[Serializable]
public class SailorInHomeController : SailorController
{
	[NonSerialized]
	private const string WALK_ANIM_NAME = "walk";

	[NonSerialized]
	private const string STAND_ANIM_NAME = "stand";

	[NonSerialized]
	private const string HAPPY_ANIM_NAME = "happy";

	[NonSerialized]
	private const string LAZY_ANIM_NAME = "lazy";

	/// <summary>
	/// Local axes used for placement: stdForward runs along the cabin width, where the bounds
	/// checks in Update and Adjust measure the sailor's position, and stdInward pushes the sailor
	/// away from the cabin's origin plane.
	/// </summary>
	[NonSerialized]
	private static readonly Vector3 stdForward = -Vector3.right;

	[NonSerialized]
	private static readonly Vector3 stdUp = Vector3.up;

	[NonSerialized]
	private static readonly Vector3 stdInward = Vector3.forward;

	/// <summary>
	/// Walking speed in units per second along the sailor's own facing; minAnimTime_ and
	/// maxAnimTime_ bound how long each randomly chosen animation lasts.
	/// </summary>
	public float speed_;

	public float minAnimTime_;

	public float maxAnimTime_;

	public float oneSailorOffset_;

	private CabinInfo cabin_;

	private Vector3 cabinSize_;

	private Vector3 currentDirection_;

	/// <summary>
	/// Starts at 1.5 seconds so the first random animation is picked shortly after spawning; until
	/// then the walk animation started in Start plays.
	/// </summary>
	private float nextAnimTimeRemained_;

	private string curAnimName_;

	private List<string> animNames_;

	private GameObject effectObj_;

	private CabinBehavior cabinBehavior_;

	public SailorInHomeController()
	{
		speed_ = 3f;
		minAnimTime_ = 2f;
		maxAnimTime_ = 6f;
		oneSailorOffset_ = 1.5f;
		nextAnimTimeRemained_ = 1.5f;
		animNames_ = new List<string>();
	}

	/// <summary>
	/// The animation component sits on the first child model, so every animation call goes through
	/// GetChild(0). The pick list starts with one stand and four walk entries, which makes walking
	/// the most likely choice before any other clips are added.
	/// </summary>
	public virtual void Start()
	{
		transform.GetChild(0).animation[WALK_ANIM_NAME].wrapMode = WrapMode.Loop;
		transform.GetChild(0).animation.Play(WALK_ANIM_NAME);
		string[] range = new string[5] { STAND_ANIM_NAME, WALK_ANIM_NAME, WALK_ANIM_NAME, WALK_ANIM_NAME, WALK_ANIM_NAME };
		animNames_.AddRange(range);
		InitAnimations();
	}

	/// <summary>
	/// Adds every other clip on the model once, so clips other than walk and stand get one entry
	/// each in the random pick list.
	/// </summary>
	private void InitAnimations()
	{
		foreach (AnimationState item in transform.GetChild(0).animation)
		{
			if (!(item.name == WALK_ANIM_NAME) && !(item.name == STAND_ANIM_NAME))
			{
				animNames_.Add(item.name);
			}
		}
	}

	/// <summary>
	/// A working sailor goes to its own work cabin; any other sailor is placed in a random cabin
	/// index from 0 up to, but not including, GetCabinGroup().
	/// </summary>
	public override void Init(SailorInfo sailor)
	{
		sailor_ = sailor;
		CabinBehavior cabinBehavior = null;
		if (sailor.IsWorking())
		{
			cabin_ = sailor.GetWorkCabin();
			cabinBehavior = CabinManager.GetInstance().GetCabin(cabin_);
		}
		else
		{
			int cabinIndex = UnityEngine.Random.Range(0, CabinManager.GetInstance().GetCabinGroup());
			cabinBehavior = CabinManager.GetInstance().GetCabin(cabinIndex);
		}
		// This logs and leaves the sailor unplaced.
		if (null == cabinBehavior)
		{
			Debug.Log("[SailorInHomeController] CabinBehavior is Null. Index:" + (cabin_ != null ? cabin_.GetIndex().ToString() : "none"));
			return;
		}
		// Position is reset and rebuilt in cabin-local space: 1.5 units inward, then a random spot
		// across the width that stays 0.5 from each edge. For a cabin 10 wide the offset is taken
		// between -4.5 and 4.5.
		transform.parent = cabinBehavior.transform;
		cabinSize_ = cabinBehavior.GetCabinSize();
		cabinBehavior_ = cabinBehavior;
		transform.localPosition = new Vector3(0f, 0f, 0f);
		transform.localPosition += oneSailorOffset_ * stdInward;
		transform.localPosition += UnityEngine.Random.Range((0f - cabinSize_.x) / 2f + 0.5f, cabinSize_.x / 2f - 0.5f) * stdForward;
		Adjust();
	}

	/// <summary>
	/// Selection is forwarded to the cabin object by message, so clicking a sailor acts like
	/// clicking its cabin.
	/// </summary>
	public virtual void Select()
	{
		cabinBehavior_.gameObject.SendMessage("Select");
	}

	/// <summary>
	/// Picks a new duration and a clip from the list, plays the clip in a loop and drops any sleep
	/// effect left from the last clip. A walk turns the sailor back along its path through Adjust;
	/// any other clip faces the sailor along world right. The lazy clip adds a sleep effect under
	/// the sailor.
	/// </summary>
	private void SelectAnim()
	{
		nextAnimTimeRemained_ = UnityEngine.Random.Range(minAnimTime_, maxAnimTime_);
		curAnimName_ = animNames_[UnityEngine.Random.Range(0, animNames_.Count - 1)];
		transform.GetChild(0).animation[curAnimName_].wrapMode = WrapMode.Loop;
		transform.GetChild(0).animation.Play(curAnimName_);
		if (effectObj_ != null)
		{
			UnityEngine.Object.Destroy(effectObj_);
		}
		if (curAnimName_ != WALK_ANIM_NAME)
		{
			transform.forward = Vector3.right;
		}
		else
		{
			transform.forward = Vector3.forward;
			Adjust();
		}
		if (curAnimName_ == LAZY_ANIM_NAME)
		{
			effectObj_ = HTUtility.BuildPrefab(SailorModelFactory.GetInstance().GetSleepEffect(), transform);
		}
		// The duration is extended to the clip length so a clip is never replaced before it
		// finishes one pass; a 4 second clip with a 2.5 second roll runs 4 seconds.
		float length = transform.GetChild(0).animation[curAnimName_].length;
		if (length > nextAnimTimeRemained_)
		{
			nextAnimTimeRemained_ = length;
		}
	}

	/// <summary>
	/// The angle between forward and its negation is 180, so a walking sailor that touches a
	/// collider turns around; idle clips ignore contacts.
	/// </summary>
	public virtual void OnTriggerEnter(Collider collision)
	{
		if (curAnimName_ == WALK_ANIM_NAME)
		{
			float num = Vector3.Angle(transform.forward, (0f - 1f) * transform.forward);
			if (num != 0f)
			{
				transform.Rotate(new Vector3(0f, (0f - 1f) * num, 0f));
			}
		}
	}

	/// <summary>
	/// The timer runs down every frame whatever the clip. While walking, Translate moves along the
	/// sailor's own facing, and once the position along the cabin width passes 3 units from either
	/// edge Adjust turns it back. For a width of 20 that is below -7 or above 7.
	/// </summary>
	public virtual void Update()
	{
		nextAnimTimeRemained_ -= Time.deltaTime;
		if (curAnimName_ == WALK_ANIM_NAME)
		{
			transform.Translate(currentDirection_ * Time.deltaTime * speed_);
			float num = Vector3.Dot(transform.localPosition, stdForward);
			if (num < (0f - cabinSize_.x) / 2f + 3f || num > cabinSize_.x / 2f - 3f)
			{
				Adjust();
			}
		}
		if (nextAnimTimeRemained_ < 0f)
		{
			SelectAnim();
		}
	}

	/// <summary>
	/// Destroys every child except the one named "sailor", such as a sleep effect, when this object
	/// is destroyed.
	/// </summary>
	public virtual void OnDestroy()
	{
		foreach (Transform item in transform)
		{
			if (item.gameObject.name != "sailor")
			{
				UnityEngine.Object.DestroyObject(item.gameObject);
			}
		}
	}

	/// <summary>
	/// Chooses a target heading from the side of the cabin centre the sailor is on, then rotates
	/// about Y by the negated angle between the current facing and that heading.
	/// </summary>
	private void Adjust()
	{
		float offset = Vector3.Dot(transform.localPosition, stdForward);
		if (offset >= 0f)
		{
			currentDirection_ = -Vector3.forward;
		}
		else
		{
			currentDirection_ = Vector3.forward;
		}
		float angle = Vector3.Angle(transform.forward, currentDirection_);
		if (angle != 0f)
		{
			transform.Rotate(new Vector3(0f, (0f - 1f) * angle, 0f));
		}
		// Reset to local forward because Update translates in the sailor's own space, so after the
		// rotation "forward" already points the new way.
		currentDirection_ = Vector3.forward;
	}
}

[Serializable]
public class SailorIllustratedController : UIRootComponent
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Sailor/Illustrated/SailorIllustratedPanel";

	[NonSerialized]
	private const int NUM_STEP = 50;

	[NonSerialized]
	private const float ANIM_TIME_STEP = 0.6f;

	[NonSerialized]
	private const float TOTAL_ADD_RATE = 400f;

	[NonSerialized]
	private const int MAX_PARTNER_COUNT = 4;

	[NonSerialized]
	private const string HAVE_FETCH = "have_fetch";

	[NonSerialized]
	private const string HAVE_FETCH_LIGHT = "have_fetch_light";

	public UITable uiTable;

	public Transform progressLabelTrans;

	public UISlider progressBar;

	public UILabel[] progressNums;

	public LabelSequence gainLabels;

	public LabelSequence nextGainLabels;

	public Transform iconTrans;

	public Transform nameLabelTrans;

	public GameObject sailorStarPoint;

	public Transform descTrans;

	public UIDraggablePanel descDragPanel;

	public Middle middle;

	private GameObject starObject_;

	private SailorIllustratedItemController currentItem_;

	private int addRateCount;

	private int maxCount_;

	public static SailorIllustratedController Create()
	{
		GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load(GUI_PATH));
		SailorIllustratedController sailorIllustratedController = (SailorIllustratedController)gameObject.GetComponent(typeof(SailorIllustratedController));
		sailorIllustratedController.Init();
		return sailorIllustratedController;
	}

	/// <summary>
	/// Detail widgets stay hidden until an item is selected, and the bar starts empty so
	/// SetProgress can animate it upward. The add rate is stored as the token manager value minus
	/// 1000, in tenths of a percent: 1175 gives 175, shown as 17.5%.
	/// </summary>
	public virtual void Init()
	{
		NGUITools.SetActive(iconTrans.gameObject, false);
		NGUITools.SetActive(nameLabelTrans.gameObject, false);
		NGUITools.SetActive(middle.chapterNameLabelTrans.gameObject, false);
		NGUITools.SetActive(descTrans.gameObject, false);
		progressBar.sliderValue = 0f;
		Dictionary<long, SailorInfo> rewardSailors = SailorTokenManager.GetInstance().GetRewardSailors();
		maxCount_ = SailorTokenManager.GetInstance().GetSailorCount();
		addRateCount = SailorTokenManager.GetInstance().CalSailorAddRate() - 1000;
		NGUIUtility.SetLabelText(addRateCount * 100f / 1000f + "%", progressLabelTrans);
		middle.chapterNameIntroLabel.text = LanguageManager.GetInstance().GetText("dialog_sailor_illustrated_chapter_in");
		SailorIllustratedIconItem[] icons = middle.icons;
		foreach (SailorIllustratedIconItem item in icons)
		{
			item.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The item list is built and the progress animation started in NextFrame rather than in Init.
	/// </summary>
	public override void NextFrame()
	{
		RefreshUI();
		SetProgress();
	}

	/// <summary>
	/// Each 50 points of add rate lights one progress number, staggered 0.6 seconds apart. For 175
	/// there are 3 bands: numbers 0 and 1 turn the passed colour over 0.6 and 1.2 seconds, number 2
	/// turns the last-passed colour over 1.8 seconds, and the bar fills to 175 / 400 = 0.4375 over
	/// max(0.6, 1.8) = 1.8 seconds.
	/// </summary>
	private void SetProgress()
	{
		int bandCount = addRateCount / 50;
		int band = 0;
		while (band < bandCount - 1)
		{
			HOTween.To(progressNums[band], 0.6f * (float)(band + 1), new TweenParms().Prop("color", ColorsFactory.GetInstance().sailorIllustratedColorPassed)).Play();
			band++;
		}
		if (bandCount > 0)
		{
			HOTween.To(progressNums[bandCount - 1], 0.6f * (float)bandCount, new TweenParms().Prop("color", ColorsFactory.GetInstance().sailorIllustratedColorLastPassed)).Play();
		}
		float duration = Mathf.Max(0.6f, 0.6f * (float)bandCount);
		HOTween.To(progressBar, duration, new TweenParms().Prop("sliderValue", UnityBuiltins.parseFloat(addRateCount) / UnityBuiltins.parseFloat(400f))).Play();
	}

	/// <summary>
	/// Creates one item per reward sailor and auto-selects the first one whose icon the current
	/// ship already has. If the ship has none of them, nothing is selected and the detail widgets
	/// stay hidden.
	/// </summary>
	private void RefreshUI()
	{
		SailorIllustratedItemController fistItem = null;
		Dictionary<long, SailorInfo> rewardSailors = SailorTokenManager.GetInstance().GetRewardSailors();
		foreach (KeyValuePair<long, SailorInfo> item in rewardSailors)
		{
			SailorIllustratedItemController sailorIllustratedItemController = SailorIllustratedItemController.Create(item.Value, CallableAdapter.Create<SailorIllustratedItemController>(OnSelectItem), uiTable.gameObject);
			if (fistItem == null && PlayerInfo.GetInstance().GetCurShip().IsSailorIconIn(item.Value.GetIcon()))
			{
				fistItem = sailorIllustratedItemController;
			}
		}
		uiTable.Reposition();
		if (fistItem != null)
		{
			OnSelectItem(fistItem);
		}
	}

	/// <summary>
	/// Deselects the previous item, then shows and fills the detail widgets from the item's sailor.
	/// The drag panel is reset so a long description starts at its top.
	/// </summary>
	public virtual void OnSelectItem(SailorIllustratedItemController item)
	{
		if (currentItem_ != null)
		{
			currentItem_.SetSelect(false);
		}
		currentItem_ = item;
		currentItem_.SetSelect(true);
		NGUITools.SetActive(iconTrans.gameObject, true);
		NGUITools.SetActive(nameLabelTrans.gameObject, true);
		NGUITools.SetActive(middle.chapterNameLabelTrans.gameObject, true);
		NGUITools.SetActive(descTrans.gameObject, true);
		descDragPanel.ResetPosition();
		SailorInfo data = item.GetData();
		NGUIUtility.SetSprite(data.GetIconImage(), iconTrans);
		NGUIUtility.SetLabelText(data.GetLocalName(), nameLabelTrans);
		NGUIUtility.SetLabelText(GetChapterName(data.GetStoryId()), middle.chapterNameLabelTrans);
		// The name colour is looked up by star count in the quality colour array.
		NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().sailorQualityColors[data.GetStar()], nameLabelTrans);
		NGUIUtility.SetLabelText(data.GetLocalDesc(), descTrans);
		AddStar(data.GetStar());
		SailorPatnerConfig partnerConfig = SailorTokenManager.GetInstance().GetPartnerConfig(data.GetIcon());
		middle.titleTxt.text = data.GetLocalTitle();
		middle.partnerNameTxt.text = LanguageManager.GetInstance().GetText(partnerConfig.name_);
		List<string> list = new List<string>();
		// The rate format text is given an empty argument, and the value is shown separately in
		// tenths of a percent: an add rate of 50 shows as 5%.
		list.Add(string.Format(LanguageManager.GetInstance().GetText("dialog_sailor_illustrated_add_rate"), string.Empty));
		list.Add(1f * (float)data.GetAddAllRate() * 100f / 1000f + "%");
		middle.addRateLabels.RefreshContents(list);
		list.Clear();
		list.Add(string.Format(LanguageManager.GetInstance().GetText("dialog_sailor_illustrated_add_rate"), string.Empty));
		list.Add(1f * (float)partnerConfig.addRate_ * 100f / 1000f + "%");
		middle.partnerAddRateLabels.RefreshContents(list);
		// The "have fetch" sprites are lit when the ship has this sailor and when the partner
		// group matches, and stay dim otherwise.
		if (PlayerInfo.GetInstance().GetCurShip().IsSailorIconIn(data.GetIcon()))
		{
			NGUIUtility.SetSprite("have_fetch_light", middle.sailorHaveFetchTrans);
		}
		else
		{
			NGUIUtility.SetSprite("have_fetch", middle.sailorHaveFetchTrans);
		}
		if (SailorTokenManager.GetInstance().CheckPatnerMatch(partnerConfig))
		{
			NGUIUtility.SetSprite("have_fetch_light", middle.partnerHaveFetchTrans);
		}
		else
		{
			NGUIUtility.SetSprite("have_fetch", middle.partnerHaveFetchTrans);
		}
		// Four partner slots are fixed; members beyond the config's count leave the remaining
		// slots hidden, and each shown slot draws its own owned or gray icon.
		for (int i = 0; i < 4; i++)
		{
			if (i >= partnerConfig.members_.Count)
			{
				middle.icons[i].gameObject.SetActive(false);
				continue;
			}
			int icon = partnerConfig.members_[i];
			middle.icons[i].gameObject.SetActive(true);
			middle.icons[i].Init(icon);
		}
	}

	/// <summary>
	/// Falls back to the activity notice text when the story id maps to no chapter.
	/// </summary>
	public virtual string GetChapterName(int storyId)
	{
		string result = null;
		Chapter chapterByStoryId = TranscriptManager.GetInstance().GetChapterByStoryId(storyId);
		if (chapterByStoryId != null)
		{
			result = chapterByStoryId.GetLocalName();
		}
		else
		{
			result = LanguageManager.GetInstance().GetText("dialog_sailor_token_activity_notify");
		}
		return result;
	}

	public virtual void OnClose()
	{
		End();
	}

	public virtual void OnGainDetail(GameObject target)
	{
		LightTipController.Create(LanguageManager.GetInstance().GetText("light_tip_illustrated_gain_detail"), 20, target.transform.position);
	}

	/// <summary>
	/// The old star object is detached before Destroy, which Unity defers to the end of the frame,
	/// so the new star is the only child under the star point at once.
	/// </summary>
	private void AddStar(int star)
	{
		if (starObject_ != null)
		{
			starObject_.transform.parent = null;
			UnityEngine.Object.Destroy(starObject_);
			starObject_ = null;
		}
		starObject_ = (GameObject)Object.Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(star)));
		NGUIUtility.SetParent(starObject_, sailorStarPoint);
	}
	[Serializable]
	public class Middle
	{
		public Transform chapterNameLabelTrans;

		public UILabel chapterNameIntroLabel;

		public UILabel titleTxt;

		public LabelSequence addRateLabels;

		public LabelSequence partnerAddRateLabels;

		public UILabel partnerNameTxt;

		public UILabel partnerAddRateTxt;

		public Transform sailorHaveFetchTrans;

		public Transform partnerHaveFetchTrans;

		public SailorIllustratedIconItem[] icons;
	}
}

[Serializable]
public class SailorIllustratedIconItem : MonoBehaviour
{
	public Transform iconTrans;

	private int icon_;

	/// <summary>
	/// An icon is drawn normally when the current ship has that sailor, and grayed out otherwise.
	/// </summary>
	public virtual void Init(int icon)
	{
		icon_ = icon;
		NameIconHelper nameIconHelper = new NameIconHelper();
		if (PlayerInfo.GetInstance().GetCurShip().IsSailorIconIn(icon_))
		{
			nameIconHelper.SetNormalIcon(icon_, iconTrans, false);
		}
		else
		{
			nameIconHelper.SetGrayIcon(icon_, iconTrans, false);
		}
	}

	/// <summary>
	/// Shows a short tip at this icon with the sailor's name and chapter, looked up from the stored
	/// icon id.
	/// </summary>
	public virtual void OnIconSelect(GameObject selectIconObj)
	{
		SailorInfo sailorByIcon = SailorTokenManager.GetInstance().GetSailorByIcon(icon_);
		string text = string.Format(LanguageManager.GetInstance().GetText("light_tip_illustrated_icon_select_info"), sailorByIcon.GetLocalName(), GetChapterName(sailorByIcon.GetStoryId()));
		LightTipController.Create(text, 20, base.transform.position);
	}

	/// <summary>
	/// Uses the same lookup and fallback as the panel's GetChapterName: the chapter's local name,
	/// or the activity notice text.
	/// </summary>
	public virtual string GetChapterName(int storyId)
	{
		string result = null;
		Chapter chapterByStoryId = TranscriptManager.GetInstance().GetChapterByStoryId(storyId);
		if (chapterByStoryId != null)
		{
			result = chapterByStoryId.GetLocalName();
		}
		else
		{
			result = LanguageManager.GetInstance().GetText("dialog_sailor_token_activity_notify");
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
