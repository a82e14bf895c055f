/*
 * Builds the shop goods rows and the skill screen of an NGUI interface. ShopManager keeps goods
 * parsed from a JSON array, and ShopItemController fills one prefab row per good, choosing labels
 * by the player's money total and by platform. SkillController lays available skills out in a grid
 * above a row of selected slots, and turns press, drag and release events into edits of a
 * slot-to-skill map. Before each edit it backs the map up, and after the edit it sends all six
 * slots to the server, restoring the backup if the save fails. The detail controllers list one
 * skill's description rows, and JsonCallable wraps a JsonValue handler as the callback type socket
 * commands take.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

[System.Serializable]
public class ShopItemController : ListItemController {
	
	[System.NonSerialized]
	private const string GUI_PATH = "GUI/Shop/ShopItem";
	[System.NonSerialized]
	private const string SPRITE_FORMATE = "diamond_{0}";
	[System.NonSerialized]
	private const string CURRENCY_FORMATE = "{0} {1}";
	[System.NonSerialized]
	private const string DOUBLE_FORMATE = "{0} [34e23c]x2[-]";
	[System.NonSerialized]
	private const string VIP_FORMATE = "VIP {0}";
	public Transform moneyTrans;
	public Transform priceTrans;
	public Transform iconTrans;
	public GameObject currencySpriteObj;
	public GameObject firstSpriteObj;
	public GameObject vipObj;
	public Transform vipLabelTrans;
	private GoodsInfo item_;
	
	public ShopItemController() {
	}
	
	/// <summary>
	/// The prefab must carry a ShopItemController; otherwise the cast yields null and Init throws.
	/// </summary>
	public static ShopItemController Create ( GoodsInfo goods , Boo.Lang.ICallable callback , GameObject parent ) {
		GameObject gb = ( GameObject ) Object.Instantiate ( Resources.Load ( GUI_PATH ) );
		NGUIUtility.SetParent ( gb , parent );
		// Keeps x and y from parenting but forces local z to -1.
		gb . transform . localPosition = new Vector3 ( gb . transform . localPosition . x , gb . transform . localPosition . y , - 1 );
		var controller = ( ShopItemController ) gb . GetComponent ( typeof ( ShopItemController ) );
		controller . Init ( goods , callback );
		return controller;
	}
	
	/// <summary>
	/// callback_ is inherited from ListItemController and is only stored here.
	/// </summary>
	public virtual void Init ( GoodsInfo goods , Boo.Lang.ICallable callback ) {
		item_ = goods;
		callback_ = callback;
		// A player with a money total above zero sees the bare amount with firstSpriteObj hidden.
		if ( ( ( UserEntity ) PlayerInfo . GetInstance () ) . GetMoneyTotal () > 0 ) {
			NGUITools . SetActive ( firstSpriteObj , false );
			NGUIUtility . SetLabelText ( item_ . GetMoney () . ToString () , moneyTrans );
		}
		else {
			// Otherwise the row shows firstSpriteObj and the doubled marker, e.g. amount 100 gives
			// "100 [34e23c]x2[-]", plus the VIP level that amount would reach.
			NGUITools . SetActive ( firstSpriteObj , true );
			NGUIUtility . SetLabelText ( String . Format ( DOUBLE_FORMATE , item_ . GetMoney () ) , moneyTrans );
			int newVIPLevel = PlayerManager . GetInstance () . CalVipLevel ( item_ . GetMoney () );
			// A computed level of 0 or less hides the VIP badge; e.g. level 3 shows "VIP 3".
			if ( newVIPLevel > 0 ) {
				NGUITools . SetActive ( vipObj , true );
				NGUIUtility . SetLabelText ( String . Format ( VIP_FORMATE , newVIPLevel ) , vipLabelTrans );
			}
			else {
				NGUITools . SetActive ( vipObj , false );
			}
		}
		// The ND branch shows the currency sprite with the bare price; PP puts the price before
		// the currency text ("6 C"); any other platform puts the currency text first ("C 6").
		if ( GamePlatform . GetInstance () . IsNDPlatform () ) {
			NGUITools . SetActive ( currencySpriteObj , true );
			NGUIUtility . SetLabelText ( item_ . GetPrice () . ToString () , priceTrans );
		}
		else if ( GamePlatform . GetInstance () . IsPPPlatform () ) {
			NGUITools . SetActive ( currencySpriteObj , false );
			NGUIUtility . SetLabelText ( String . Format ( CURRENCY_FORMATE , item_ . GetPrice () , LanguageManager . GetInstance () . GetCurrency () ) , priceTrans );
		}
		else {
			NGUITools . SetActive ( currencySpriteObj , false );
			NGUIUtility . SetLabelText ( String . Format ( CURRENCY_FORMATE , LanguageManager . GetInstance () . GetCurrency () , item_ . GetPrice () ) , priceTrans );
		}
		// Sprite name comes from the icon value, e.g. icon 2 gives "diamond_2".
		NGUIUtility . SetSprite ( String . Format ( SPRITE_FORMATE , item_ . GetIcon () ) , iconTrans , true );
	}
	
	public virtual GoodsInfo GetData () {
		return item_;
	}
}
[System.Serializable]
public class ShopManager {
	private List<GoodsInfo> data_;
	[System.NonSerialized]
	static ShopManager instance_;
	
	public ShopManager () {
		data_ = new List<GoodsInfo> ();
	}

	public static ShopManager GetInstance () {
		if ( instance_ == null )
			instance_ = new ShopManager ();
		return instance_;
	}
	
	/// <summary>
	/// Clears first, so a null payload leaves an empty list rather than stale goods.
	/// </summary>
	public virtual void SetGoods ( JsonValue jsonData ) {
		data_ . Clear ();
		if ( jsonData . IsNull () )
			return;
		for ( int i = 0 ; i < jsonData . GetLength () ; i ++ ) {
			var goods = new GoodsInfo ();
			goods . Init ( jsonData . Get ( i ) );
			data_ . Add ( goods );
		}
	}
	
	/// <summary>
	/// Returns the live list, so a later SetGoods clears and refills the same list a caller holds.
	/// </summary>
	public virtual List<GoodsInfo> GetGoods () {
		return data_;
	}
}
[System.Serializable]
public class ShowFPS : MonoBehaviour {
	public float updateInterval = 0.5f;
	private float accum = 0;
	private int frames = 0;
	private float timeleft;
	
	public virtual void  Start (){
		timeleft = updateInterval;
	}
	
	public virtual void  Update (){
		timeleft -= Time . deltaTime;
		// At 60 fps with timeScale 1, deltaTime is about 0.0167, adding about 60 per frame.
		accum += Time . timeScale / Time . deltaTime;
		++ frames;
		// Once the window has run out, writes the mean with two decimals (e.g. "59.87") and starts
		// a new window.
		if ( timeleft <= 0.0f ) {
			NGUIUtility . SetLabelText ( string . Empty + ( accum / frames ) . ToString ( "f2" ) , transform );
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
	public virtual void Main () {}
}
[System.Serializable]
public class SkillController : UIRootComponent {
	#region fileds
	[System.NonSerialized]
	const string GUI_PATH = "GUI/Skill/SkillPanel";
	[System.NonSerialized]
	const string SKILL_ITEM_PATH = "GUI/Skill/SkillItem";
	[System.NonSerialized]
	const string SKILL_ITEM_DROP_PATH = "GUI/Skill/SkillDragItem";
	[System.NonSerialized]
	const string SKILL_LOCK_PATH = "GUI/Skill/SkillLock";
	[System.NonSerialized]
	const string ATLAS_GRAY_NAME = "Atlas/SkillGrayIconAtlas";
	[System.NonSerialized]
	const string ATLAS_NAME = "Atlas/SkillIconAtlas";
	
	[System.NonSerialized]
	const int MAX_COL_COUNT = 9;
	[System.NonSerialized]
	const int OFFSET_X = 90;
	[System.NonSerialized]
	const int OFFSET_Y = 90;
	
	public GameObject skillPoint;
	public GameObject skillSelectedPoint;
	public Transform closeTrans;
	public Transform resetLabelTrans;
	public Transform titleTrans;
	/// <summary>
	/// Skill ID to level; level 0 means not learned and is drawn from the gray atlas.
	/// </summary>
	private Dictionary<int , int> skillAvailable_;
	private Dictionary<int , GameObject> skillAllObjs_;
	/// <summary>
	/// Slot index to skill ID; 0 marks an empty slot.
	/// </summary>
	private Dictionary<int , int> skillSelected_;
	/// <summary>
	/// Copy of skillSelected_ taken before each edit and restored when the save fails.
	/// </summary>
	private Dictionary<int , int> skillSelectedBackup_;
	/// <summary>
	/// Slot nodes by slot index; skillAllObjs_ holds grid nodes by skill ID.
	/// </summary>
	private Dictionary<int , GameObject> skillSelectedObj_;
	private GameObject skillLockObj_;
	private Camera uiCamera_;
	/// <summary>
	/// Item under the current press; cleared once a drag starts so OnClick will not open details.
	/// </summary>
	private GameObject currentHitObject_;
	/// <summary>
	/// Drag ghost, alive between the first drag event and release.
	/// </summary>
	private GameObject currentSkillObject_;
	private SocketNetCommand loadCommand_;
	
	/// <summary>
	/// skillAvailable_ and skillSelected_ are only assigned in InitSkills, so NextFrame must run
	/// before the input handlers use them.
	/// </summary>
	public SkillController() {
		skillAllObjs_ = new Dictionary<int , GameObject> ();
		skillSelectedBackup_ = new Dictionary<int , int> ();
		skillSelectedObj_ = new Dictionary<int , GameObject> ();
	}
	#endregion
	
	/// <summary>
	/// Init only sets localized titles; the nodes are built in NextFrame.
	/// </summary>
	public static SkillController Create () {
		GameObject gb = ( GameObject ) Object.Instantiate ( Resources.Load ( GUI_PATH ) );
		var controller = ( SkillController ) gb . GetComponent ( typeof ( SkillController ) );
		controller . Init ();
		return controller;
	}
	
	public virtual void Init () {
		NGUIUtility . SetLabelText ( LanguageManager . GetInstance () . GetText ( "dialog_button_close" ) , closeTrans );
		NGUIUtility . SetLabelText ( LanguageManager . GetInstance () . GetText ( "dialog_button_reset" ) , resetLabelTrans );
		NGUIUtility . SetLabelText ( LanguageManager . GetInstance () . GetText ( "dialog_skill_title" ) , titleTrans );
	}
	
	/// <summary>
	/// Lays out skills in rows of MAX_COL_COUNT, in dictionary order, 90 units apart. Example: the
	/// 10th skill (colIndex 9) starts row 1 at x 0, y -90, and the 11th sits at x 90, y -90.
	/// </summary>
	public override void NextFrame () {
		InitSkills ();
		uiCamera_ = UIManager . GetInstance () . GetUICamera () . camera;
		var rowIndex = 0;
		var colIndex = 0;
		foreach ( var pos in skillAvailable_ . Keys ) {
			if ( colIndex > 0 && colIndex % MAX_COL_COUNT == 0 )
				rowIndex ++;
			var skillNode = CreateSkillNode ( pos , skillAvailable_ [ pos ] , false , 0 , colIndex % MAX_COL_COUNT * OFFSET_X , - rowIndex * OFFSET_Y , skillPoint );
			skillAllObjs_ [ pos ] = skillNode;
			colIndex ++;
		}
		// Slot nodes sit at pos * 90 from skillSelectedPoint. An ID missing from skillAvailable_,
		// such as 0 for an empty slot, gets level 0 and a gray icon.
		foreach ( var pos in skillSelected_ . Keys ) {
			var level = 0;
			if ( ! skillAvailable_ . TryGetValue ( skillSelected_ [ pos ] , out level ) )
				level = 0;
			var skillNode = CreateSkillNode ( skillSelected_ [ pos ] , level , true , pos , pos * OFFSET_X , 0 , skillSelectedPoint );
			skillSelectedObj_ [ pos ] = skillNode;
			// Slot 6 gets a lock overlay unless the player has the expanded slot.
			if ( pos == 6 && ! PlayerInfo . GetInstance () . IsExpandSkillSlot () )
				skillLockObj_ = CreateSkillLock ( skillNode );
		}
	}
	
	void InitSkills () {
		// Levels are recalculated before both maps are read.
		PlayerManager . GetInstance () . CalSkillLevel ( PlayerInfo . GetInstance () );
		skillSelected_ = ( ( UserEntity ) PlayerInfo . GetInstance () ) . GetSelectedSkills ();
		skillAvailable_ = PlayerInfo . GetInstance () . GetSkillAvailable ();
	}
	
	/// <summary>
	/// Raycasts every collider on the "gui" layer at the last touch and acts on the first SkillItem
	/// other than the panel itself. RaycastAll results are not sorted by distance, so array order
	/// decides. A press only remembers the item; a release applies the drop.
	/// </summary>
	public virtual void OnPress ( bool isDown ) {
		if ( UICamera . lastTouchPosition == null || uiCamera_ == null )
			return;
		var hasHitObject = false;
		var ray = uiCamera_ . ScreenPointToRay ( UICamera . lastTouchPosition );
		var hits = Physics . RaycastAll ( ray , float . PositiveInfinity , 1 << LayerMask . NameToLayer ( "gui" ) );
		for ( int i = 0 ; i < hits . Length ; i ++ ) {
			RaycastHit hitInfo = hits [ i ];
			if ( hitInfo . collider . gameObject != this . gameObject && hitInfo . collider . gameObject . GetComponent<SkillItem> () ) {
				if ( isDown )
					SelectSkill ( hitInfo . collider . gameObject );
				else
					HandleSelectSkill ( hitInfo . collider . gameObject );
				hasHitObject = true;
				break;
			}
		}
		// A release over no SkillItem may still clear a slot, through HandleNoHitSelectSkill.
		if ( ! hasHitObject )
			HandleNoHitSelectSkill ();
		// Every release destroys the ghost, whatever the drop did.
		if ( ! isDown )
			ClearCurrentSelect ();
	}
	
	/// <summary>
	/// The first drag event after a press turns the remembered item into the ghost; later events
	/// move it to the touch point at local z -10.
	/// </summary>
	public virtual void OnDrag ( Vector2 delta ) {
		if ( currentHitObject_ != null ) {
			CreateSkillDrag ( currentHitObject_ );
			currentHitObject_ = null;
		}
		if ( null != currentSkillObject_ ) {
			Vector3 position = uiCamera_ . ScreenToWorldPoint ( UICamera . lastTouchPosition );
			currentSkillObject_ . transform . position = position;
			currentSkillObject_ . transform . localPosition = new Vector3 ( currentSkillObject_ . transform . localPosition . x , currentSkillObject_ . transform . localPosition . y , - 10 );
		}
	}
	
	/// <summary>
	/// Opens details only when the press was not turned into a drag.
	/// </summary>
	public virtual void OnClick () {
		if ( currentHitObject_ != null )
			ShowSkillDetail ( currentHitObject_ );
		currentHitObject_ = null;
	}
	
	public virtual void OnUnlockSlot ( GameObject target ) {
		ShowUnlockSkillSlotConfirm ();
	}
	
	/// <summary>
	/// An ID of 0 or less is an empty slot. Level is raised to at least 1 so unlearned skills show
	/// their level-1 data. The ID must be a key of skillAvailable_.
	/// </summary>
	public virtual void ShowSkillDetail ( GameObject target ) {
		var skillItem = target . GetComponent<SkillItem> ();
		var skillID = skillItem . GetID ();
		if ( skillID <= 0 )
			return;
		var level = Mathf . Max ( 1 , skillAvailable_ [ skillID ] );
		var skill = SkillManager . GetInstance () . GetSkillInfo ( skillID , level );
		SkillUtility . ShowSkill ( skill );
	}
	
	public virtual void SelectSkill ( GameObject target ) {
		currentHitObject_ = target;
	}
	
	/// <summary>
	/// Refuses an empty slot and an unlearned skill. The ghost copies ID, selected flag and slot
	/// index so the drop handlers know its source.
	/// </summary>
	void CreateSkillDrag ( GameObject target ) {
		ClearCurrentSelect ();
		var skillItem = target . GetComponent<SkillItem> ();
		if ( skillItem . IsSelected () && skillItem . GetID () == 0 )
			return;
		if ( skillAvailable_ [ skillItem . GetID () ] == 0 )
			return;
		currentSkillObject_ = ( GameObject ) Object.Instantiate ( Resources.Load ( SKILL_ITEM_DROP_PATH ) );
		var currentScale = currentSkillObject_ . transform . localScale;
		// Reparenting keeps world scale and rewrites localScale, so the prefab's scale is put back
		// afterwards.
		currentSkillObject_ . transform . parent = transform;
		Vector3 position = uiCamera_ . ScreenToWorldPoint ( UICamera . lastTouchPosition );
		currentSkillObject_ . transform . position = position;
		currentSkillObject_ . transform . localPosition = new Vector3 ( currentSkillObject_ . transform . localPosition . x , currentSkillObject_ . transform . localPosition . y , - 10 );
		currentSkillObject_ . transform . localScale = currentScale;
		NGUIUtility . SetSprite ( GlobalConfig . GetSkillImageName ( skillItem . GetID () ) , currentSkillObject_ . transform . FindChild ( "SkillIcon" ) );
		var component = currentSkillObject_ . GetComponent<SkillItem> ();
		component . SetID ( skillItem . GetID () );
		component . SetSelected ( skillItem . IsSelected () );
		component . SetIndex ( skillItem . GetIndex () );
		AudioManager . GetInstance () . PlaySound ( AudioManager . SoundType . Drag );
	}
	
	/// <summary>
	/// Drop rules: equal IDs do nothing. From a slot onto a grid item, the slot is cleared; onto
	/// another slot, nothing happens. From the grid onto a locked slot, the unlock tip shows; onto
	/// a slot, the skill moves there if it already sits in a slot, and otherwise replaces that
	/// slot's skill.
	/// </summary>
	public virtual void HandleSelectSkill ( GameObject target ) {
		if ( null == currentSkillObject_ )
			return;
		var targetItem = target . GetComponent<SkillItem> ();
		if ( targetItem == null )
			return;
		var dragItem = currentSkillObject_ . GetComponent<SkillItem> ();
		if ( targetItem . GetID () == dragItem . GetID () )
			return;
		if ( dragItem . IsSelected () ) {
			if ( ! targetItem . IsSelected () )
				RemoveSelectedSkill ( dragItem );
		}
		else {
			if ( targetItem . IsLock () )
				ShowUnlockSkillSlotConfirm ();
			else {
				if ( targetItem . IsSelected () ) {
					// The ghost's index is overwritten with the slot already holding the skill.
					// Example: skill 12 in slot 2 dropped on slot 4 (holding 7) sets slot 4 to 12
					// and slot 2 to 0.
					if ( ContainsSkill ( dragItem . GetID () ) ) {
						SetSelectedSkillIndex ( dragItem );
						MoveSelectedSkill ( dragItem , targetItem );
					}
					else {
						ReplaceSelectedSkill ( dragItem , targetItem );
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Dropping a slot's skill onto empty space clears that slot.
	/// </summary>
	public virtual void HandleNoHitSelectSkill () {
		if ( null == currentSkillObject_ )
			return;
		var dragItem = currentSkillObject_ . GetComponent<SkillItem> ();
		if ( dragItem . IsSelected () )
			RemoveSelectedSkill ( dragItem );
	}
	
	public virtual void OnReset () {
		// When the player owns as many skills as exist, only a tip shows; otherwise a confirm
		// dialog quotes the reset cost.
		if ( PlayerInfo . GetInstance () . GetSkills () . Count >= SkillManager . GetInstance () . GetSkillCount () )
			WeakTipController . Create ( LanguageManager . GetInstance () . GetText ( "dialog_all_skills_full_not_reset_notify" ) );
		else
			UIConfirmController . CreateWithText ( OnResetConfirm , null , String . Format ( LanguageManager . GetInstance () . GetText ( "dialog_all_skills_reset_notify" ) , GlobalConfigManager . ResetPlayerSkillsMoneyNum ) );
	}
	
	public virtual void OnResetConfirm () {
		// The reset command is given a success handler only.
		var command = new SocketNetCommand ( ( ( short ) 1105 ) , new JsonCallable ( OnResetSuccess ) );
		SocketManager . GetInstance () . Send ( command );
	}
	
	/// <summary>
	/// Charges the reset cost locally, stores the server's skills and selection, and reloads both
	/// maps. Then it redraws the existing nodes.
	/// </summary>
	public virtual void OnResetSuccess ( JsonValue jsonData ) {
		WeakTipManager . GetInstance () . DecMoney ( GlobalConfigManager . ResetPlayerSkillsMoneyNum );
		PlayerInfo . GetInstance () . CostMoney ( GlobalConfigManager . ResetPlayerSkillsMoneyNum );
		PlayerInfo . GetInstance () . SetSkills ( jsonData . Get ( "skills" ) );
		PlayerInfo . GetInstance () . SetSelectedSkills ( jsonData . Get ( "selectedSkills" ) );
		InitSkills ();
		RefreshUI ();
	}
	
	/// <summary>
	/// Reuses nodes from NextFrame, so every returned skill ID needs a grid node. Slots are redrawn
	/// without saving because the map already holds these values.
	/// </summary>
	void RefreshUI () {
		foreach ( var skillId in skillAvailable_ . Keys )
			SetSkillIcon ( skillId , skillAvailable_ [ skillId ] , skillAllObjs_ [ skillId ] );
		foreach ( var index in skillSelected_ . Keys ) {
			ReplaceSelectedSkill ( index , skillSelected_ [ index ] , false );
		}
	}
	
	public virtual void OnClose () {
		// Closing is ignored while the guide waits for a drag.
		if ( GuideManager . GetInstance () . IsDragAction () )
			return;
		End ();
	}
	
	/// <summary>
	/// Each edit wrapper backs up, writes with isSave true, then pushes.
	/// </summary>
	void RemoveSelectedSkill ( SkillItem dragItem ) {
		BackupSelectedSkills ();
		ReplaceSelectedSkill ( dragItem . GetIndex () , 0 , true );
		PushSelectedSkillsToServer ();
	}

	void ReplaceSelectedSkill ( SkillItem dragItem , SkillItem targetItem ) {
		BackupSelectedSkills ();
		ReplaceSelectedSkill ( targetItem . GetIndex () , dragItem . GetID () , true );
		PushSelectedSkillsToServer ();
	}

	void MoveSelectedSkill ( SkillItem dragItem , SkillItem targetItem ) {
		BackupSelectedSkills ();
		ReplaceSelectedSkill ( targetItem . GetIndex () , dragItem . GetID () , true );
		ReplaceSelectedSkill ( dragItem . GetIndex () , 0 , true );
		PushSelectedSkillsToServer ();
	}

	/// <summary>
	/// Ends any active guide action first. It then sends slots 1 to 6 in order, with 0 for empty,
	/// which requires all six keys to be present.
	/// </summary>
	void PushSelectedSkillsToServer () {
		if ( GuideManager . GetInstance () . IsWorking () )
			GuideManager . GetInstance () . EndAction ();
		loadCommand_ = new SocketNetCommand ( ( ( short ) 1100 ) , new JsonCallable ( OnSaveSelectedSkillsSuccess ) , new JsonCallable ( OnSaveSelectedSkillsFail ) );
		var skillsArr = JsonValue . Array ();
		for ( int i = 1 ; i <= 6 ; i ++ )
			skillsArr . Add ( skillSelected_ [ i ] );
		loadCommand_ . AddField ( "skillIds" , skillsArr );
		SocketManager . GetInstance () . Send ( loadCommand_ );
	}
	
	/// <summary>
	/// Local state was already changed before sending, so success needs no work.
	/// </summary>
	void OnSaveSelectedSkillsSuccess ( JsonValue jsonData ) {
	}
	
	void OnSaveSelectedSkillsFail ( JsonValue jsonData ) {
		RollBackSelectedSkills ();
	}
	
	/// <summary>
	/// The drop sound plays only when a ghost existed.
	/// </summary>
	void ClearCurrentSelect () {
		if ( null != currentSkillObject_ ) {
			Destroy ( currentSkillObject_ );
			currentSkillObject_ = null;
			AudioManager . GetInstance () . PlaySound ( AudioManager . SoundType . Drop );
		}
	}
	
	/// <summary>
	/// Places the node at referObj's position plus the offset, at local z -1, restoring the prefab
	/// scale after reparenting. It also clears any lock flag.
	/// </summary>
	GameObject CreateSkillNode ( int skillId , int level , bool isSelected , int pos , float xOffset , float yOffset , GameObject referObj ) {
		var gb = ( GameObject ) Object . Instantiate ( Resources . Load ( SKILL_ITEM_PATH ) );
		var currentScale = gb . transform . localScale;
		gb . transform . parent = transform;
		gb . transform . localPosition = new Vector3 ( referObj . transform . localPosition . x + xOffset , gb . transform . localPosition . y , gb . transform . localPosition . z );
		gb . transform . localPosition = new Vector3 ( gb . transform . localPosition . x , referObj . transform . localPosition . y + yOffset , gb . transform . localPosition . z );
		gb . transform . localPosition = new Vector3 ( gb . transform . localPosition . x , gb . transform . localPosition . y , - 1 );
		gb . transform . localScale = currentScale;
		SetSkillIcon ( skillId , level , gb );
		var component = gb . GetComponent<SkillItem> ();
		component . SetID ( skillId );
		component . SetSelected ( isSelected );
		component . SetIndex ( pos );
		component . SetLock ( false );
		return gb;
	}
	
	/// <summary>
	/// Places the overlay over the node at z -2 and flags the node locked, so drops on it show the
	/// unlock tip. A UIButtonMessage on the overlay, if present, is aimed at this panel.
	/// </summary>
	GameObject CreateSkillLock ( GameObject skillNode ) {
		var gb = ( GameObject ) Object . Instantiate ( Resources . Load ( SKILL_LOCK_PATH ) );
		var currentScale = gb . transform . localScale;
		gb . transform . parent = transform;
		gb . transform . localPosition = new Vector3 ( skillNode . transform . localPosition . x , gb . transform . localPosition . y , gb . transform . localPosition . z );
		gb . transform . localPosition = new Vector3 ( gb . transform . localPosition . x , skillNode . transform . localPosition . y , gb . transform . localPosition . z );
		gb . transform . localPosition = new Vector3 ( gb . transform . localPosition . x , gb . transform . localPosition . y , - 2 );
		gb . transform . localScale = currentScale;
		var itemComponent = skillNode . GetComponent<SkillItem> ();
		itemComponent . SetLock ( true );
		var component = gb . GetComponent<UIButtonMessage> ();
		if ( null != component )
			component . target = gameObject;
		return gb;
	}
	
	/// <summary>
	/// Level 0 gives an empty level label, the gray atlas and the NONE cover. Any other level gives
	/// the number, the normal atlas and the cover for the skill's cast time.
	/// </summary>
	void SetSkillIcon ( int skillId , int level , GameObject target ) {
		NGUIUtility . SetLabelText ( level == 0 ? string . Empty : level . ToString () , target . transform . FindChild ( "Level" ) );
		if ( level == 0 ) {
			NGUIUtility . SetAtlas ( ATLAS_GRAY_NAME , target . transform . FindChild ( "SkillIcon" ) , GlobalConfig . GetSkillImageName ( skillId ) , false );
			SetSkillCover ( BattleSkillCastTime . NONE , target );
		}
		else {
			NGUIUtility . SetAtlas ( ATLAS_NAME , target . transform . FindChild ( "SkillIcon" ) , GlobalConfig . GetSkillImageName ( skillId ) , false );
			var castTime = SkillManager . GetInstance () . GetSkillCastTime ( skillId );
			SetSkillCover ( castTime , target );
		}
	}
	
	void SetSkillCover ( BattleSkillCastTime castTime , GameObject target ) {
		// The cover sprite is chosen from the cast time's integer value.
		NGUIUtility . SetSprite ( GlobalConfig . GetSkillCover ( ( int ) castTime ) , target . transform . FindChild ( "Cover" ) );
	}
	
	bool ContainsSkill ( int skillId ) {
		// Searches values, since skillSelected_ maps slots to IDs.
		return skillSelected_ . ContainsValue ( skillId );
	}
	
	void SetSelectedSkillIndex ( SkillItem dragItem ) {
		// Takes the first slot in dictionary order holding the ID.
		foreach ( var skill in skillSelected_ ) {
			if ( skill . Value == dragItem . GetID () ) {
				dragItem . SetIndex ( skill . Key );
				break;
			}
		}
	}
	
	void ShowUnlockSkillSlotConfirm () {
		WeakTipController . Create ( String . Format ( LanguageManager . GetInstance () . GetText ( "skill_slot_unlock_notify" ) , 3 ) );
	}
	
	/// <summary>
	/// Removes the overlay and clears the lock flag on slot 6. It does nothing if no overlay was
	/// created.
	/// </summary>
	void UnlockSkillSlot () {
		if ( null != skillLockObj_ ) {
			Destroy ( skillLockObj_ );
			skillLockObj_ = null;
			var skillNode = skillSelectedObj_ [ 6 ];
			var itemComponent = skillNode . GetComponent<SkillItem> ();
			itemComponent . SetLock ( false );
		}
	}
	
	void BackupSelectedSkills () {
		// A full copy, so later edits to skillSelected_ do not touch it.
		skillSelectedBackup_ . Clear ();
		foreach ( var selectedSkill in skillSelected_ )
			skillSelectedBackup_ . Add ( selectedSkill . Key , selectedSkill . Value );
	}
	
	/// <summary>
	/// Writes each backed-up value back, then redraws every slot without saving. Slots added after
	/// the backup keep their values.
	/// </summary>
	void RollBackSelectedSkills () {
		if ( null != skillSelectedBackup_ ) {
			foreach ( var selectedSkill in skillSelectedBackup_ )
				skillSelected_ [ selectedSkill . Key ] = selectedSkill . Value;
			foreach ( var selectedItem in skillSelected_ )
				ReplaceSelectedSkill ( selectedItem . Key , selectedItem . Value , false );
		}
	}
	
	/// <summary>
	/// Sets the node's ID and redraws it; an ID missing from skillAvailable_ (e.g. 0) is drawn as
	/// level 0. Only isSave true writes the map, e.g. index 3 with ID 0 stores map[3] = 0.
	/// </summary>
	void ReplaceSelectedSkill ( int index , int skillId , bool isSave ) {
		var skillNode = skillSelectedObj_ [ index ];
		var skillItem = skillNode . GetComponent<SkillItem> ();
		skillItem . SetID ( skillId );
		var level = 0;
		if ( ! skillAvailable_ . TryGetValue ( skillItem . GetID () , out level ) )
			level = 0;
		SetSkillIcon ( skillItem . GetID () , level , skillNode );
		if ( isSave )
			skillSelected_ [ index ] = skillItem . GetID ();
	}
}
[System.Serializable]
public class SkillDetailController : UIMaskComponent {
	#region fields
	[System.NonSerialized]
	const string GUI_PATH = "GUI/Skill/SkillDetailPanel";
	[System.NonSerialized]
	protected const string NAME_FORMAT = "{0} LV{1}";
	
	public Transform closeButtonTrans;
	public Transform titleTrans;
	public Transform skillIconTrans;
	public Transform skillNameTrans;
	public UITable uiTable;
	private Boo.Lang.ICallable closeCallback_;
	#endregion
	
	public static SkillDetailController Create ( SkillInfo skill) {
		GameObject gb = ( GameObject ) Object.Instantiate ( Resources.Load ( GUI_PATH ) );
		var controller = ( SkillDetailController ) gb . GetComponent ( typeof ( SkillDetailController ) );
		controller . Init ( skill );
		return controller;
	}
	
	public virtual void Init ( SkillInfo skill ) {
		NGUIUtility . SetLabelText ( LanguageManager . GetInstance () . GetText ( "dialog_button_close" ) , closeButtonTrans );
		NGUIUtility . SetLabelText ( LanguageManager . GetInstance () . GetText ( "dialog_skill_detail_title" ) , titleTrans );
		NGUIUtility . SetSprite ( GlobalConfig . GetSkillImageName ( skill . GetID () ) , skillIconTrans );
		NGUIUtility . SetLabelText ( string . Format ( NAME_FORMAT , LanguageManager . GetInstance () . GetText ( skill . GetName () ) , skill . GetLevel () ) , skillNameTrans );
		// Placeholders in each localized value are filled by the skill's ReplacePropValueDesc
		// through SkillUtility.GetPropValueDesc.
		var replacer = new System.Text.RegularExpressions.MatchEvaluator ( skill . ReplacePropValueDesc );
		var desc = skill . GetDesc ();
		var keys = desc . GetKeys ();
		for ( int i = 0 , length = keys . Length ; i < length ; i ++ ) {
			var desc_value = SkillUtility . GetPropValueDesc ( LanguageManager . GetInstance () . GetText ( desc . Get ( keys [ i ] ) . GetString () ) , replacer );
			// Rows go under the UITable's GameObject, with the localized key as the label.
			var component = SkillDetailItemController . Create ( LanguageManager . GetInstance () . GetText ( keys [ i ] ) , desc_value , uiTable . gameObject );
		}
	}
	
	public virtual void SetCloseCallback ( Boo.Lang.ICallable closeCallback ) {
		closeCallback_ = closeCallback;
	}
	
	/// <summary>
	/// Passes this controller as the only argument before End.
	/// </summary>
	public virtual void OnClose ( GameObject target ) {
		if ( closeCallback_ != null )
			closeCallback_ . Call ( new object [] { this } );
		End ();
	}
}
[System.Serializable]
public class SkillDetailItemController : MonoBehaviour {
	[System.NonSerialized]
	const string GUI_PATH = "GUI/Skill/SkillDetailItem";
	[System.NonSerialized]
	const string LABEL_FORMAT = "{0}:";
	
	public Transform labelTrans;
	public Transform valueTrans;
	
	public static SkillDetailItemController Create ( string label , string val , GameObject parent ) {
		GameObject gb = ( GameObject ) Object.Instantiate ( Resources . Load ( GUI_PATH ) );
		NGUIUtility . SetParent ( gb , parent );
		var controller = ( SkillDetailItemController ) gb . GetComponent ( typeof ( SkillDetailItemController ) );
		controller . Init ( label , val );
		return controller;
	}
	
	public virtual void Init ( string label , string val ) {
		NGUIUtility . SetLabelText ( String . Format ( LABEL_FORMAT , label ) , labelTrans );
		NGUIUtility . SetLabelText ( val , valueTrans );
	}
}
/// <summary>
/// Lets an Action&lt;JsonValue&gt; serve as a callback. Call casts the first argument to JsonValue,
/// throws on an empty array, and returns null.
/// </summary>
class JsonCallable : Boo.Lang.ICallable {
	private Action<JsonValue> handler_;
	
	public JsonCallable ( Action<JsonValue> handler ) {
		handler_ = handler;
	}
	
	public object Call ( object [] args ) {
		handler_ ( ( JsonValue ) args [ 0 ] );
		return null;
	}
}
