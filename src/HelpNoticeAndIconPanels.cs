/*
 * Builds the in-game help, notice and player-icon screens on NGUI. HelpManager reads a localized
 * JSON config into a three-level tree of HelpTipTopInfo, HelpTipInfo and HelpTipSubInfo nodes,
 * which the help list items render. HelpTabController hosts a help tab and a notice tab and
 * forwards resume and paging to whichever tab is current. NoticeController shows the cached
 * session notice, then asks the server for a fresh notice and the server list. IconManager loads
 * icon configs by id, and IconSelectPanel lays them out in a two-row grid of
 * IconSelectItemController cells; each cell shows lock, price or VIP state and opens a detail, buy
 * or confirm flow that reports back through socket commands.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Renders one HelpTipSubInfo: a colored title on a background sized to fit it, above a single
/// label holding every content string, one per line.
/// </summary>
[Serializable]
public class HelpInfoItemController : ListItemController
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Help/HelpInfoItem";

	/// <summary>
	/// Wraps the title in NGUI color markup; {0} is the title text.
	/// </summary>
	[NonSerialized]
	private const string TITLE_FORMAT = "[eea642]{0}[-]";

	/// <summary>
	/// Each content string gets its own color markup and a trailing newline, so the lines stack
	/// inside one label.
	/// </summary>
	[NonSerialized]
	private const string CONTENT_ITEM_FORMAT = "[d1c1b8]{0}[-]\n";

	[NonSerialized]
	private const int BACKGROUND_GAP = 25;

	/// <summary>
	/// Floor for the background's x scale, so short titles still get a background of at least this
	/// width.
	/// </summary>
	[NonSerialized]
	private const int BACKGROUND_MIN_WIDTH = 110;

	public UILabel titleUILabel;

	public Transform contentTrans;

	public UISprite backgroundSprite;

	private HelpTipSubInfo item_;

	public HelpInfoItemController()
	{
		return;
	}

	public static HelpInfoItemController Create(HelpTipSubInfo helpInfo, GameObject parent)
	{
		// Loads the prefab from Resources and parents it, then sets local z to -1 so it sits one
		// unit forward of its parent along z; Init runs last so the component's serialized
		// references are already in place.
		var obj = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH)));
		NGUIUtility.SetParent(obj, parent);
		var component = (HelpInfoItemController)(obj.GetComponent(typeof(HelpInfoItemController)));
		Vector3 localPosition = obj.transform.localPosition;
		localPosition.z = -1;
		obj.transform.localPosition = localPosition;
		component.Init(helpInfo);
		return component;
	}

	public virtual void Init(HelpTipSubInfo helpInfo)
	{
		item_ = helpInfo;
		NGUIUtility.SetLabelText(string.Format(TITLE_FORMAT, item_.GetTitle()), ((Component)titleUILabel).transform);
		// Width is the title label's rendered width (relativeSize times x scale) plus 25 on each
		// side, floored at 110. Example: relativeSize.x 3 with scale 30 gives 90 + 50 = 140;
		// relativeSize.x 1 gives 30 + 50 = 80, which is raised to 110.
		float num = Mathf.Max((titleUILabel.relativeSize.x * ((UIWidget)titleUILabel).cachedTransform.localScale.x) + 25 + 25, (float)BACKGROUND_MIN_WIDTH);
		Vector3 localScale = ((Component)backgroundSprite).transform.localScale;
		localScale.x = num;
		((Component)backgroundSprite).transform.localScale = localScale;
		var stringBuilder = new StringBuilder();
		List<string> content = item_.GetContent();
		// Joins every content line into one string. For example, ["A", "B"] yields two colored
		// lines, each ending in a newline. An empty list leaves the label empty.
		IEnumerator enumerator = (content.GetEnumerator());
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is string)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(string));
			string value = (string)current;
			stringBuilder.Append(string.Format(CONTENT_ITEM_FORMAT, value));
		}
		NGUIUtility.SetLabelText(stringBuilder.ToString(), contentTrans);
	}
}

/// <summary>
/// Renders one HelpTipInfo as a list row that shows only its title; the whole node stays on the
/// item for GetData.
/// </summary>
[Serializable]
public class HelpItemController : ListItemController
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Help/HelpItem";

	public Transform labelTrans;

	private HelpTipInfo item_;

	public HelpItemController()
	{
		return;
	}

	public static HelpItemController Create(HelpTipInfo helpInfo, Boo.Lang.ICallable callback, GameObject parent)
	{
		var obj = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH)));
		NGUIUtility.SetParent(obj, parent);
		var component = (HelpItemController)(obj.GetComponent(typeof(HelpItemController)));
		Vector3 localPosition = obj.transform.localPosition;
		localPosition.z = -1;
		obj.transform.localPosition = localPosition;
		component.Init(helpInfo, callback);
		return component;
	}

	/// <summary>
	/// Stores the callback in the inherited callback_ field before setting the title label.
	/// </summary>
	public virtual void Init(HelpTipInfo helpInfo, Boo.Lang.ICallable callback)
	{
		item_ = helpInfo;
		callback_ = callback;
		NGUIUtility.SetLabelText(item_.GetTitle(), labelTrans);
	}

	/// <summary>
	/// Returns the HelpTipInfo passed to Init, so callers can get from a row back to its
	/// sub-entries through GetContent.
	/// </summary>
	public virtual HelpTipInfo GetData()
	{
		return item_;
	}
}

/// <summary>
/// Lazily created singleton that holds the help tree parsed from the localized help config.
/// </summary>
[Serializable]
public class HelpManager : RootManager
{
	private List<HelpTipTopInfo> data_;

	[NonSerialized]
	private static HelpManager instance_;

	[NonSerialized]
	private const string CONFIG_PREFIX_NAME = "GameConfigHelp";

	[NonSerialized]
	public const string JSON_TITLE = "title";

	[NonSerialized]
	public const string JSON_CONTENT = "content";

	public HelpManager()
	{
		data_ = new List<HelpTipTopInfo>();
	}

	/// <summary>
	/// Creates the instance on the first call and returns that same one afterwards; Init is not run
	/// here, so data_ stays empty until Init is called.
	/// </summary>
	public static HelpManager GetInstance()
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(instance_, null))
		{
			instance_ = new HelpManager();
		}
		return instance_;
	}

	public virtual void Clear()
	{
		data_.Clear();
	}

	/// <summary>
	/// The file name is the prefix plus the current language suffix, so each language reads its own
	/// config. Entries under root are appended without clearing data_, so running Init again
	/// without Clear adds every entry a second time.
	/// </summary>
	public override void Init()
	{
		JsonValue json = HTUtility.LoadJsonConfig(Boo.Lang.Runtime.RuntimeServices.op_Addition(CONFIG_PREFIX_NAME, LanguageManager.GetInstance().GetLanguageSuffix())).Get("root");
		for (int i = 0; i < json.GetLength(); i++)
		{
			var helpTipTopInfo = new HelpTipTopInfo();
			helpTipTopInfo.Init(json.Get(i));
			data_.Add(helpTipTopInfo);
		}
	}

	/// <summary>
	/// Returns the live list rather than a copy, so changes made by callers alter the manager's
	/// data.
	/// </summary>
	public virtual List<HelpTipTopInfo> GetData()
	{
		return data_;
	}
}

/// <summary>
/// Container with two tabs, help and notice, whose tab buttons are keyed to the TabItemController
/// they show.
/// </summary>
[Serializable]
public class HelpTabController : UIRootComponent
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Help/HelpTabPanel";

	public Transform closeTrans;

	public GameObject helpObj;

	public GameObject noticeObj;

	/// <summary>
	/// Maps each tab button object to its content controller; AddTab fills it and ActiveTab looks
	/// tabs up by button.
	/// </summary>
	private Dictionary<GameObject, TabItemController> tabs_;

	/// <summary>
	/// Tab last chosen by ActiveTab; OnResume and the paging handlers forward to it, so they assume
	/// a tab has been activated.
	/// </summary>
	private TabItemController currentTab_;

	public HelpTabController()
	{
		tabs_ = new Dictionary<GameObject, TabItemController>();
	}

	public static HelpTabController Create()
	{
		var obj = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH)));
		var component = (HelpTabController)(obj.GetComponent(typeof(HelpTabController)));
		component.Init();
		return component;
	}

	/// <summary>
	/// Sets the localized labels only; the tabs themselves are created later, across NextFrame, the
	/// LoadStep coroutine and NextSecFrame.
	/// </summary>
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_help_title"), helpObj.transform.FindChild("Label"));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_notice_title"), noticeObj.transform.FindChild("Label"));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
	}

	public override void NextFrame()
	{
		AddTab(helpObj, HelpController.Create());
		StartCoroutine(LoadStep());
	}

	/// <summary>
	/// Yielding a plain int makes Unity resume the coroutine on the following frame, so the notice
	/// tab is added one frame after the help tab.
	/// </summary>
	public virtual IEnumerator LoadStep()
	{
		yield return 5;
		AddTab(noticeObj, NoticeController.Create());
	}

	/// <summary>
	/// Selects the help tab as the initial view.
	/// </summary>
	public override void NextSecFrame()
	{
		ActiveTab(helpObj);
	}

	public virtual void OnTab(GameObject target)
	{
		ActiveTab(target);
	}

	public virtual void OnClose(GameObject target)
	{
		End();
	}

	/// <summary>
	/// Deactivates every tab's content before the base teardown, which gives NoticeController the
	/// chance to flag its pending request.
	/// </summary>
	public override void End()
	{
		IEnumerator enumerator = (tabs_.Values.GetEnumerator());
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is TabItemController)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(TabItemController));
			TabItemController tabItemController = (TabItemController)current;
			tabItemController.Unactive();
		}
		base.End();
	}

	public override void OnResume()
	{
		base.OnResume();
		currentTab_.OnResume();
	}

	public override void OnPrePage()
	{
		currentTab_.OnPrePage();
	}

	public override void OnNextPage()
	{
		currentTab_.OnNextPage();
	}

	/// <summary>
	/// TryGetValue writes to currentTab_ directly: when tabObj is not a registered button,
	/// currentTab_ becomes null and nothing else changes. Otherwise every other tab is deactivated
	/// and shown unselected, and then the chosen tab is activated and shown pressed.
	/// </summary>
	private void ActiveTab(GameObject tabObj)
	{
		if (tabs_.TryGetValue(tabObj, out currentTab_))
		{
			IEnumerator enumerator = (tabs_.GetEnumerator());
			while (enumerator.MoveNext())
			{
				var keyValuePair = (KeyValuePair<GameObject, TabItemController>)enumerator.Current;
				if (keyValuePair.Key != (UnityEngine.Object)tabObj)
				{
					keyValuePair.Value.InActiveTab();
					SelectTab(keyValuePair.Key, false);
				}
			}
			currentTab_.ActiveTab();
			SelectTab(tabObj, true);
		}
	}

	/// <summary>
	/// Dictionary.Add throws if the same button is added twice. The content is reparented under
	/// this panel, moved to z = -1 and deactivated, so only ActiveTab makes it visible.
	/// </summary>
	private void AddTab(GameObject tabObj, TabItemController tabItem)
	{
		tabs_.Add(tabObj, tabItem);
		NGUIUtility.SetParent(tabItem.gameObject, gameObject);
		Vector3 localPosition;
		var transform = ((Component)tabItem).transform;
		localPosition = transform.localPosition;
		localPosition.z = -1;
		transform.localPosition = localPosition;
		tabItem.InActiveTab();
	}

	/// <summary>
	/// Swaps the first UISprite under the button between the pressed and normal sprite names; a
	/// button with no UISprite is left as it is.
	/// </summary>
	private void SelectTab(GameObject tabObj, bool isSelect)
	{
		var componentInChildren = tabObj.GetComponentInChildren<UISprite>();
		if (componentInChildren != null)
		{
			if (isSelect)
			{
				componentInChildren.spriteName = "tab_enge_pressed";
			}
			else
			{
				componentInChildren.spriteName = "tab_enge_normal";
			}
		}
	}
}

/// <summary>
/// Middle level of the help tree: a title plus the HelpTipSubInfo entries parsed from the JSON
/// content array.
/// </summary>
[Serializable]
public class HelpTipInfo
{
	private string tilte_;

	private List<HelpTipSubInfo> content_;

	public HelpTipInfo()
	{
		content_ = new List<HelpTipSubInfo>();
	}

	/// <summary>
	/// Expects title as a string and content as an array; each array element is parsed as a
	/// HelpTipSubInfo. As with the other help nodes, repeated Init calls append to content_.
	/// </summary>
	public virtual void Init(JsonValue jsonData)
	{
		tilte_ = jsonData.Get("title").GetString();
		JsonValue jsonValue = jsonData.Get("content");
		for (int num = 0; num < jsonValue.GetLength(); num++)
		{
			var helpTipSubInfo = new HelpTipSubInfo();
			helpTipSubInfo.Init(jsonValue.Get(num));
			content_.Add(helpTipSubInfo);
		}
	}

	public virtual string GetTitle()
	{
		return tilte_;
	}

	public virtual List<HelpTipSubInfo> GetContent()
	{
		return content_;
	}
}

/// <summary>
/// Row with two labels, one for the content text and one for its value.
/// </summary>
[Serializable]
public class HelpTipItemController : ListItemController
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Help/HelpTipItem";

	public Transform contentTrans;

	public Transform valueTrans;

	public HelpTipItemController()
	{
		return;
	}

	public static HelpTipItemController Create(string content, string val, GameObject parent)
	{
		var obj = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH)));
		NGUIUtility.SetParent(obj, parent);
		var component = (HelpTipItemController)(obj.GetComponent(typeof(HelpTipItemController)));
		Vector3 localPosition = obj.transform.localPosition;
		localPosition.z = -1;
		obj.transform.localPosition = localPosition;
		component.Init(content, val);
		return component;
	}

	public virtual void Init(string content, string val)
	{
		NGUIUtility.SetLabelText(content, contentTrans);
		NGUIUtility.SetLabelText(val, valueTrans);
	}
}

/// <summary>
/// Leaf of the help tree: a title and the plain strings read from the JSON content array, which
/// HelpInfoItemController renders.
/// </summary>
[Serializable]
public class HelpTipSubInfo
{
	private string tilte_;

	private List<string> content_;

	public HelpTipSubInfo()
	{
		content_ = new List<string>();
	}

	public virtual void Init(JsonValue jsonData)
	{
		tilte_ = jsonData.Get("title").GetString();
		JsonValue jsonValue = jsonData.Get("content");
		for (int num = 0; num < jsonValue.GetLength(); num++)
		{
			content_.Add(jsonValue.Get(num).GetString());
		}
	}

	public virtual string GetTitle()
	{
		return tilte_;
	}

	public virtual List<string> GetContent()
	{
		return content_;
	}
}

/// <summary>
/// Top level of the help tree; HelpManager creates one for each element of the config's root array.
/// </summary>
[Serializable]
public class HelpTipTopInfo
{
	private string tilte_;

	private List<HelpTipInfo> content_;

	public HelpTipTopInfo()
	{
		content_ = new List<HelpTipInfo>();
	}

	public virtual void Init(JsonValue jsonData)
	{
		tilte_ = jsonData.Get("title").GetString();
		JsonValue jsonValue = jsonData.Get("content");
		for (int num = 0; num < jsonValue.GetLength(); num++)
		{
			var helpTipInfo = new HelpTipInfo();
			helpTipInfo.Init(jsonValue.Get(num));
			content_.Add(helpTipInfo);
		}
	}

	public virtual string GetTitle()
	{
		return tilte_;
	}

	public virtual List<HelpTipInfo> GetContent()
	{
		return content_;
	}
}

/// <summary>
/// Notice tab content: shows the notice cached in SessionManager, then refreshes it from a server
/// request sent in NextFrame.
/// </summary>
[Serializable]
public class NoticeController : TabItemController
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Help/NoticePanel";

	public Transform contentTrans;

	public UIDraggablePanel contentDragPanel;

	/// <summary>
	/// Request kept so InActiveTab can flag it with SetDestroy; after the request completes, this
	/// still refers to it.
	/// </summary>
	private SocketNetCommand loadCommand_;

	public NoticeController()
	{
		return;
	}

	public static NoticeController Create()
	{
		var obj = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH)));
		var component = (NoticeController)(obj.GetComponent(typeof(NoticeController)));
		component.Init();
		return component;
	}

	/// <summary>
	/// Shows whatever notice the session already holds, so the tab has content before the server
	/// answers.
	/// </summary>
	public virtual void Init()
	{
		RefreshUI();
	}

	public override void NextFrame()
	{
		base.NextFrame();
		GetServerList();
	}

	public override void ActiveTab()
	{
		NGUITools.SetActive(((Component)this).gameObject, true);
		base.ActiveTab();
	}

	/// <summary>
	/// Flags any stored request through SetDestroy before the base deactivation, then hides the
	/// object.
	/// </summary>
	public override void InActiveTab()
	{
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(loadCommand_, null))
		{
			loadCommand_.SetDestroy(true);
		}
		base.InActiveTab();
		NGUITools.SetActive(((Component)this).gameObject, false);
	}

	/// <summary>
	/// Resets the drag panel after new text is set, so scrolling starts from the reset position for
	/// the new content length.
	/// </summary>
	private void RefreshUI()
	{
		NGUIUtility.SetLabelText(SessionManager.GetInstance().GetNotice(), contentTrans);
		contentDragPanel.ResetPosition();
	}

	/// <summary>
	/// A fixed host and port are set on the command, and UnAddGID is called before the fields are
	/// added. The request carries the session sign, the language and a client version string.
	/// </summary>
	private void GetServerList()
	{
		loadCommand_ = new SocketNetCommand(NetProtocol.ON_GET_SERVERS, new ActionCallable(GetServerSuccess), new ActionCallable(GetServerFail));
		loadCommand_.SetHost("203.0.113.10");
		loadCommand_.SetPort(2234);
		loadCommand_.UnAddGID();
		((NetCommand)loadCommand_).AddField("nSign", SessionManager.GetInstance().GetSign());
		((NetCommand)loadCommand_).AddField("lang", LanguageManager.GetInstance().GetLanguage());
		((NetCommand)loadCommand_).AddField("version", "1.5");
		SocketManager.GetInstance().Send(loadCommand_);
	}

	/// <summary>
	/// The sign and the notice are overwritten only when the reply contains them, so a missing
	/// field keeps the previous value; areaList is always passed to SetServers. RefreshUI then
	/// shows the notice, which may have been updated.
	/// </summary>
	private void GetServerSuccess(JsonValue jsonData)
	{
		if (!jsonData.Get("nSign").IsNull())
		{
			SessionManager.GetInstance().SetSign(jsonData.Get("nSign").GetString());
		}
		if (!jsonData.Get("notice").IsNull())
		{
			SessionManager.GetInstance().SetNotice(jsonData.Get("notice").GetString());
		}
		SessionManager.GetInstance().SetServers(jsonData.Get("areaList"));
		RefreshUI();
	}

	/// <summary>
	/// On failure, the session state and the shown notice stay as they were.
	/// </summary>
	private void GetServerFail(JsonValue jsonData)
	{
		return;
	}
}

/// <summary>
/// Purchase dialog for a locked icon that the player is allowed to buy, built on RequireBuyPanel.
/// </summary>
[Serializable]
public class IconBuyPanel : RequireBuyPanel
{

	public IconBuyPanel()
	{
		return;
	}

	/// <summary>
	/// Clones the prefab object passed in by the caller instead of loading one from Resources.
	/// </summary>
	public static IconBuyPanel Create(GameObject prePanel, RequireConfig iconConfig, IconSelectItemController iconSelectItem)
	{
		var obj = (GameObject)(UnityEngine.Object.Instantiate((UnityEngine.Object)prePanel));
		var component = (IconBuyPanel)(obj.GetComponent(typeof(IconBuyPanel)));
		component.Init(iconConfig, iconSelectItem);
		return component;
	}

	public virtual void Init(RequireConfig iconConfig, IconSelectItemController iconSelectItem)
	{
		base.Init(iconConfig);
	}

	/// <summary>
	/// Checks the configured currency locally first. If the player is short, a weak tip with the
	/// shortfall message is shown at depth TOP_LAYER_Z minus 10. Otherwise the icon id is sent with
	/// ON_BUY_ICON, and the reply arrives in OnBuySuccess.
	/// </summary>
	public virtual void OnBuy()
	{
		if (!MoneyTypeHelper.CheckEnough(requireConfig_.moneyType_, requireConfig_.moneyCount_))
		{
			var weakTipController = WeakTipController.Create(MoneyTypeHelper.GetMoneyTypeNoEnough(requireConfig_.moneyType_));
			((UIComponent)weakTipController).SetFinalDepth((float)(UIManager.TOP_LAYER_Z - 10));
		}
		else
		{
			var socketNetCommand = new SocketNetCommand(NetProtocol.ON_BUY_ICON, new ActionCallable(OnBuySuccess));
			((NetCommand)socketNetCommand).AddField("icon", requireConfig_.id_);
			SocketManager.GetInstance().Send(socketNetCommand);
		}
	}

	/// <summary>
	/// Replaces the owned icons from the reply and deducts currency using the type and amount the
	/// server reports, not the local config; the panel then closes.
	/// </summary>
	public virtual void OnBuySuccess(JsonValue json)
	{
		PlayerInfo.GetInstance().SetIcons(json.Get("icons"));
		MoneyTypeHelper.CutDown((MoneyType)json.Get("currencyType").GetInt(), json.Get("costCurrency").GetInt(), true);
		((UIComponent)this).End();
	}

	protected override string GetProductName()
	{
		return LanguageManager.GetInstance().GetText("dialog_icon_name");
	}
}

/// <summary>
/// Requirement detail dialog for an icon that can be neither used nor bought, with an extra row for
/// a required sailor.
/// </summary>
[Serializable]
public class IconDetailPanel : RequireDetailPanel
{
	private IconConfig iconConfig_;

	public IconDetailPanel()
	{
		return;
	}

	public static IconDetailPanel Create(GameObject prePanel, RequireConfig iconConfig, IconSelectItemController iconSelectItem)
	{
		var obj = (GameObject)(UnityEngine.Object.Instantiate((UnityEngine.Object)prePanel));
		var component = (IconDetailPanel)(obj.GetComponent(typeof(IconDetailPanel)));
		component.Init(iconConfig, iconSelectItem);
		return component;
	}

	public virtual void Init(RequireConfig iconConfig, IconSelectItemController iconSelectItem)
	{
		iconConfig_ = (IconConfig)iconConfig;
		base.Init(iconConfig);
	}

	/// <summary>
	/// Fills the row only when the icon needs a sailor: the localized template receives the
	/// sailor's local name, and the label turns red when IconConfigHelper reports the requirement
	/// as unmet.
	/// </summary>
	protected override void RefreshDetail(int curIndex, UILabel[] labelArray)
	{
		var iconConfigHelper = new IconConfigHelper();
		if (iconConfig_.needSailor_)
		{
			var sailorByIcon = SailorTokenManager.GetInstance().GetSailorByIcon(iconConfig_.id_);
			string text = LanguageManager.GetInstance().GetText("dialog_icon_need_sailor");
			text = string.Format(text, sailorByIcon.GetLocalName());
			labelArray[curIndex].text = text;
			if (!iconConfigHelper.CheckNeedSailor((RequireConfig)iconConfig_))
			{
				((UIWidget)labelArray[curIndex]).color = Color.red;
			}
		}
	}

	/// <summary>
	/// Adds one row for the sailor requirement; for example, 2 base rows become 3 when needSailor_
	/// is set.
	/// </summary>
	protected override int GetRequireCount(RequireConfig config)
	{
		if (!iconConfig_.needSailor_)
		{
			return base.GetRequireCount(config);
		}
		return base.GetRequireCount(config) + 1;
	}
}

/// <summary>
/// Lazily created singleton that maps each icon id to its IconConfig, loaded from the player-icon
/// config.
/// </summary>
[Serializable]
public class IconManager : RootManager
{
	[NonSerialized]
	private static IconManager instance_;

	[NonSerialized]
	private const string ICON_CONFIG_FILE = "GameConfigPlayerIcon";

	private Dictionary<int, IconConfig> iconMap_;

	public IconManager()
	{
		iconMap_ = new Dictionary<int, IconConfig>();
	}

	public static IconManager GetInstance()
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(instance_, null))
		{
			instance_ = new IconManager();
		}
		return instance_;
	}

	public virtual void Clear()
	{
		iconMap_.Clear();
	}

	/// <summary>
	/// Clears the map first, so reloading replaces the entries instead of appending them. If an id
	/// appears twice, the later entry is kept because the indexer overwrites.
	/// </summary>
	public override void Init()
	{
		iconMap_.Clear();
		JsonValue json = HTUtility.LoadJsonConfig(ICON_CONFIG_FILE).Get("root");
		for (int i = 0; i < json.GetLength(); i++)
		{
			JsonValue iconJson = json.Get(i);
			var iconConfig = new IconConfig();
			iconConfig.Init(iconJson);
			iconMap_[iconConfig.id_] = iconConfig;
		}
	}

	/// <summary>
	/// Returns null for an unknown id instead of throwing.
	/// </summary>
	public virtual IconConfig GetIconConfig(int iconId)
	{
		IconConfig value = null;
		iconMap_.TryGetValue(iconId, out value);
		return value;
	}

	/// <summary>
	/// Returns a fresh array copy of the configs in dictionary order, which is not a defined order;
	/// IconSelectPanel sorts the array before using it.
	/// </summary>
	public virtual IconConfig[] GetIconConfigArray()
	{
		var array = new IconConfig[iconMap_.Count];
		iconMap_.Values.CopyTo(array, 0);
		return array;
	}

	public virtual int GetIconCount()
	{
		return iconMap_.Count;
	}
}

/// <summary>
/// One cell of the icon grid. It shows its icon in color or gray with lock, price and VIP badges,
/// and routes clicks to the detail, buy or use flow.
/// </summary>
[Serializable]
public class IconSelectItemController : MonoBehaviour
{
	public GameObject selectObj_;

	public GameObject noSelectObj_;

	public GameObject lockObj_;

	public Transform iconTrans_;

	public GameObject requireCurrencyObj_;

	public Transform requireCurrencyIcon_;

	public UILabel requireCurrencyValue_;

	public GameObject vipRequireObj_;

	public UILabel vipLabel_;

	public GameObject preDetailPanel_;

	public GameObject preBuyPanel_;

	private RequireConfig iconConfig_;

	private bool isSelect_;

	private IconSelectPanel iconSelectPanel_;

	[NonSerialized]
	private const string ATLAS_GRAY_NAME = "Atlas/PlayerIconGrayAtlas";

	[NonSerialized]
	private const string ATLAS_NAME = "Atlas/PlayerIconAtlas";

	private IconConfigHelper requireConfigHelper_;

	public IconSelectItemController()
	{
		requireConfigHelper_ = new IconConfigHelper();
	}

	/// <summary>
	/// Parented under the panel's drag panel, so the cell scrolls with it.
	/// </summary>
	public static IconSelectItemController Create(GameObject preItem, RequireConfig iconConfig, IconSelectPanel iconSelectPanel)
	{
		var obj = (GameObject)(UnityEngine.Object.Instantiate((UnityEngine.Object)preItem));
		NGUIUtility.SetParent(obj, ((Component)iconSelectPanel.dragPanel).gameObject);
		var component = (IconSelectItemController)(obj.GetComponent(typeof(IconSelectItemController)));
		Vector3 localPosition = obj.transform.localPosition;
		localPosition.z = -1;
		obj.transform.localPosition = localPosition;
		component.Init(iconConfig, iconSelectPanel);
		return component;
	}

	public virtual void Init(RequireConfig iconConfig, IconSelectPanel iconSelectPanel)
	{
		iconConfig_ = iconConfig;
		iconSelectPanel_ = iconSelectPanel;
		RefreshItem();
	}

	/// <summary>
	/// Hides the VIP badge first, then recomputes selection and lock state from PlayerInfo, so the
	/// method can be re-run after purchases or icon changes. An icon is usable when
	/// IconConfigHelper permits it or the player owns it; a usable icon gets the color atlas with
	/// no lock and no price. Otherwise the gray atlas and the lock are shown, and the price appears
	/// only if the icon is buyable. The VIP badge shows whenever the required level exceeds the
	/// player's.
	/// </summary>
	public virtual void RefreshItem()
	{
		vipRequireObj_.SetActive(false);
		// Selecting here notifies the panel, which is how the panel's selectItem_ gets set during
		// its Init.
		SetSelect(((UserEntity)PlayerInfo.GetInstance()).GetIcon() == iconConfig_.id_);
		if (requireConfigHelper_.IsPermitUse(iconConfig_) || PlayerInfo.GetInstance().IsInIcons(iconConfig_.id_))
		{
			NGUIUtility.SetAtlas(ATLAS_NAME, iconTrans_, GlobalConfig.GetPhotoNameById(iconConfig_.id_), false);
			lockObj_.SetActive(false);
			requireCurrencyObj_.SetActive(false);
		}
		else
		{
			NGUIUtility.SetAtlas(ATLAS_GRAY_NAME, iconTrans_, GlobalConfig.GetPhotoNameById(iconConfig_.id_), false);
			lockObj_.SetActive(true);
			if (requireConfigHelper_.IsPermitBuy(iconConfig_))
			{
				requireCurrencyObj_.SetActive(true);
				NGUIUtility.SetSprite(MoneyTypeHelper.GetCurrencyIconName(iconConfig_.moneyType_), requireCurrencyIcon_);
				requireCurrencyValue_.text = iconConfig_.moneyCount_.ToString();
			}
			else
			{
				requireCurrencyObj_.SetActive(false);
			}
		}
		if (iconConfig_.vipLevel_ > ((UserEntity)PlayerInfo.GetInstance()).GetVipLevel())
		{
			vipRequireObj_.SetActive(true);
			vipLabel_.text = string.Format(LanguageManager.GetInstance().GetText("dialog_icon_need_vip"), iconConfig_.vipLevel_.ToString());
		}
	}

	/// <summary>
	/// Only the true branch notifies the panel. The panel's SelectItem calls SetSelect(false) on
	/// the previous cell, and that call does not notify the panel, so the two methods never
	/// recurse.
	/// </summary>
	public virtual void SetSelect(bool isSelect)
	{
		isSelect_ = isSelect;
		if (isSelect_)
		{
			noSelectObj_.SetActive(false);
			selectObj_.SetActive(true);
			iconSelectPanel_.SelectItem(this);
		}
		else
		{
			noSelectObj_.SetActive(true);
			selectObj_.SetActive(false);
		}
	}

	public virtual bool IsSelect()
	{
		return isSelect_;
	}

	/// <summary>
	/// There are four outcomes. A locked icon that cannot be bought opens the detail panel, and a
	/// locked buyable icon opens the buy panel. A usable icon that is already selected does
	/// nothing; any other usable icon asks for confirmation before OnRequireSelect.
	/// </summary>
	public virtual void OnSelectIcon()
	{
		if (!requireConfigHelper_.IsPermitUse(iconConfig_) && !PlayerInfo.GetInstance().IsInIcons(iconConfig_.id_))
		{
			if (!requireConfigHelper_.IsPermitBuy(iconConfig_))
			{
				IconDetailPanel.Create(preDetailPanel_, iconConfig_, this);
			}
			else
			{
				IconBuyPanel.Create(preBuyPanel_, iconConfig_, this);
			}
		}
		else
		{
			if (isSelect_)
			{
				return;
			}
			UIConfirmController.CreateWithText(new ActionCallable(OnRequireSelect), null, LanguageManager.GetInstance().GetText("dialog_selected_icon"));
		}
	}

	public virtual void OnRequireSelect()
	{
		var socketNetCommand = new SocketNetCommand(NetProtocol.ON_USE_ICON, new ActionCallable(OnUseIcon));
		((NetCommand)socketNetCommand).AddField("icon", iconConfig_.id_);
		SocketManager.GetInstance().Send(socketNetCommand);
	}

	/// <summary>
	/// Applies the server's current icon and owned-icon list, then selects this cell, which
	/// deselects the previous cell through the panel.
	/// </summary>
	public virtual void OnUseIcon(JsonValue json)
	{
		PlayerInfo.GetInstance().SetIcon(json.Get("icon").GetInt());
		PlayerInfo.GetInstance().SetIcons(json.Get("icons"));
		SetSelect(true);
	}
}

/// <summary>
/// Scrollable grid of every configured icon; three hidden sample objects define the grid's origin
/// and spacing.
/// </summary>
[Serializable]
public class IconSelectPanel : UIRootComponent
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/User/IconSelectPanel";

	[NonSerialized]
	private const float TIME_MOVE = 0.5f;

	public UILabel closeLabel_;

	public UILabel titleLabel_;

	public GameObject preIconSelectItem;

	public GameObject sample1;

	public GameObject sample2;

	public GameObject sample3;

	protected List<IconSelectItemController> items_;

	protected IconSelectItemController selectItem_;

	private float columnDist_;

	private float rowDist_;

	public IconSelectPanel()
	{
		items_ = new List<IconSelectItemController>();
	}

	public static IconSelectPanel Create()
	{
		var obj = (GameObject)(UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH)));
		var component = (IconSelectPanel)(obj.GetComponent(typeof(IconSelectPanel)));
		component.Init();
		return component;
	}

	public virtual void Init()
	{
		closeLabel_.text = LanguageManager.GetInstance().GetText("dialog_button_close");
		titleLabel_.text = LanguageManager.GetInstance().GetText("dialog_icon_select_title");
		// The spacing comes from the samples: the column step is sample2.x minus sample1.x, and
		// the row step is sample3.y minus sample1.y. Sample1 also supplies the first cell's
		// position and scale.
		columnDist_ = sample2.transform.localPosition.x - sample1.transform.localPosition.x;
		rowDist_ = sample3.transform.localPosition.y - sample1.transform.localPosition.y;
		IconConfig[] iconConfigArray = IconManager.GetInstance().GetIconConfigArray();
		float offsetX = 0f;
		float offsetY = 0f;
		// Array.Sort uses IconConfig's own comparison, and the cells are built in that sorted
		// order.
		Array.Sort(iconConfigArray);
		for (int i = 0; i < iconConfigArray.Length; i++)
		{
			IconConfig iconConfig = iconConfigArray[i];
			IconSelectItemController iconSelectItemController = IconSelectItemController.Create(preIconSelectItem, iconConfig, this);
			Transform transform = iconSelectItemController.transform;
			transform.localScale = sample1.transform.localScale;
			float x = sample1.transform.localPosition.x + offsetX;
			Vector3 localPosition = transform.localPosition;
			localPosition.x = x;
			transform.localPosition = localPosition;
			float y = sample1.transform.localPosition.y + offsetY;
			localPosition = transform.localPosition;
			localPosition.y = y;
			transform.localPosition = localPosition;
			((UnityEngine.Object)((Component)transform).gameObject).name = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition((object)iconConfig.order_, " "), (object)iconConfig.id_);
			items_.Add(iconSelectItemController);
			// Fills two rows column by column: after an even i the next cell goes to the second
			// row, and after an odd i it returns to the first row one column over. Example with
			// column step 100 and row step -80: i=0 at (0,0), i=1 at (0,-80), i=2 at (100,0), i=3
			// at (100,-80), all relative to sample1.
			if (i%2 == 0)
			{
				offsetY = rowDist_;
			}
			else
			{
				offsetY = 0f;
				offsetX += columnDist_;
			}
		}
		// The samples are hidden only after layout, because the loop reads their positions.
		sample1.SetActive(false);
		sample2.SetActive(false);
		sample3.SetActive(false);
	}

	public override void NextFrame()
	{
		MoveToCurrent();
	}

	/// <summary>
	/// When the player's icon id is above 8, tweens the drag panel's Move property over 0.5 seconds
	/// to the negative x of the selected cell. This relies on selectItem_ having been set by a cell
	/// during Init.
	/// </summary>
	public virtual void MoveToCurrent()
	{
		int icon = ((UserEntity)PlayerInfo.GetInstance()).GetIcon();
		if (icon > 8)
		{
			int num = (int)(-((Component)selectItem_).transform.localPosition.x);
			HOTween.To((object)dragPanel, 0.5f, new TweenParms().Prop("Move", new Vector3(num, 0f, 0f))).Play();
		}
	}

	/// <summary>
	/// Keeps a single selected cell: the previous one is unselected unless it is the same cell, so
	/// re-selecting a cell does not clear it.
	/// </summary>
	public virtual void SelectItem(IconSelectItemController iconSelectItem)
	{
		if (selectItem_ != null && iconSelectItem != selectItem_)
		{
			selectItem_.SetSelect(false);
		}
		selectItem_ = iconSelectItem;
	}

	public override void PostStart()
	{
		ResetShineAnchor();
	}

	public override void NextSecFrame()
	{
		DetectDragPanelMove();
	}

	/// <summary>
	/// Refreshes every cell on resume, so lock, price and selection reflect any PlayerInfo changes
	/// made since the cells were built.
	/// </summary>
	public override void OnResume()
	{
		base.OnResume();
		IEnumerator enumerator = (items_.GetEnumerator());
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is IconSelectItemController)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(IconSelectItemController));
			IconSelectItemController iconSelectItemController = (IconSelectItemController)current;
			iconSelectItemController.RefreshItem();
		}
	}

	public virtual void OnClose()
	{
		((UIMaskComponent)this).End();
	}
}

/// <summary>
/// Plain holder pairing a skill id with its level.
/// </summary>
[Serializable]
public class SkillPair
{
	public int id_;

	public int level_;

	public SkillPair(int id, int level)
	{
		this.id_ = id;
		this.level_ = level;
	}
}
