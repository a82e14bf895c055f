/*
 * Routes integer command ids from the UI flow to UI actions, and keeps a stack of open UI objects
 * plus a table of stored positions. RunCommand first asks OpenPage to build a screen for the id.
 * If a screen comes back, it is pushed onto objStack_ and nothing else runs. Otherwise the id is
 * matched against dialog, base-panel and per-screen command constants, and the chosen action is
 * sent with Unity SendMessage to the object on top of the stack or to a fixed object such as the
 * base panel or a cabin. Dialog commands and some screen commands then pop or clear the stack, so
 * a top-object command must arrive while the intended object is still on top.
 */
using System.Collections.Generic;

[System.Serializable]
public class NavigatorManager : global::RootManager
{
    /// <summary>
    /// Dialog command ids are 100, 101 and 103 in decimal. RunCommand handles them only after
    /// OpenPage has returned null for them. Each one sends a closing or confirming message to the
    /// top UI object and then pops that object off the stack.
    /// </summary>
    public const int DIALOG_COMMAND_CLOSE = 0x64;
    public const int DIALOG_COMMAND_ENTER = 0x65;
    public const int DIALOG_COMMAND_CLOSE_WITH_MASK = 0x67;
    /// <summary>
    /// Ids 200 and 201, and the block from 301 to 313, all go to the base panel fetched from
    /// UIManager. They act the same whatever is on the UI stack, and none of them pushes or pops
    /// it.
    /// </summary>
    public const int BASE_COMMAND_NAV_OPEN = 200;
    public const int BASE_COMMAND_NAV_CLOSE = 201;
    public const int BASE_COMMAND_DISPLAY_GIFT = 301;
    public const int BASE_COMMAND_NOT_DISPLAY_GIFT = 302;
    /// <summary>
    /// These two ids form a second show/hide pair beside 301 and 302. Each id maps to its own
    /// message name in RunCommand, so adding a new pair means adding two constants and two
    /// branches.
    /// </summary>
    public const int BASE_COMMAND_DISPLAY_GIFT_ENG = 303;
    public const int BASE_COMMAND_NOT_DISPLAY_GIFT_ENG = 304;
    public const int BASE_COMMAND_DISPLAY_NEWBIE_TASK = 305;
    public const int BASE_COMMAND_NOT_DISPLAY_NEWBIE_TASK = 306;
    public const int BASE_COMMAND_DISPLAY_SIGN_IN_TASK = 307;
    public const int BASE_COMMAND_NOT_DISPLAY_SIGN_IN_TASK = 308;
    public const int BASE_COMMAND_DISPLAY_DAILY_TASK = 309;
    public const int BASE_COMMAND_NOT_DISPLAY_DAILY_TASK = 310;
    /// <summary>
    /// Ids 311 to 313 each send a different state message to the base panel and have no matching
    /// hide id. Nothing in this class remembers which of the three states was set last.
    /// </summary>
    public const int BASE_COMMAND_DISPLAY_DAILY_TASK_UNSTART_STATE = 311;
    public const int BASE_COMMAND_DISPLAY_DAILY_TASK_START_STATE = 312;
    public const int BASE_COMMAND_DISPLAY_DAILY_TASK_FINISH_STATE = 313;
    /// <summary>
    /// From here on, most ids come in blocks. A PAGE_ value on a round thousand opens a screen
    /// through OpenPage. The COMMAND_ values just above it, such as 10011 to 10022 after 10000, are
    /// sent to whatever object is on top, which is that screen if it was the last one pushed.
    /// </summary>
    public const int PAGE_USER_INFO = 10000;
    public const int COMMAND_USER_VIP = 10011;
    public const int COMMAND_USER_NOBILITY = 10021;
    public const int COMMAND_USER_NOBILITY_UPGRADE = 10022;
    /// <summary>
    /// In this block, 20003 and 20004 pop the top object right after their message. 20001 and 20002
    /// leave the stack as it is, so further prison commands keep reaching the same top object.
    /// </summary>
    public const int PAGE_PRISON = 20000;
    public const int COMMAND_PRISON_EXTEND = 20001;
    public const int COMMAND_PRISON_FIRST_SAILOR = 20002;
    public const int COMMAND_PRISON_RECRUIT_SAILOR = 20003;
    public const int COMMAND_PRISON_FREE_SAILOR = 20004;
    /// <summary>
    /// The bar screen opens through BarController. Its two commands send messages to the top object
    /// and do not change the stack.
    /// </summary>
    public const int PAGE_BAR = 21000;
    public const int COMMAND_BAR_REFRESH = 21001;
    public const int COMMAND_BAR_RECRUIT_FIRST_SAILOR = 21002;
    /// <summary>
    /// A single command belongs to the task screen. It sends OnGetTopTask to the top object and
    /// leaves the stack unchanged.
    /// </summary>
    public const int PAGE_TASK = 30000;
    public const int COMMAND_GET_TOP_TASK = 30001;
    /// <summary>
    /// PAGE_SKILL has no command ids of its own. OpenPage is the only code here that uses it.
    /// </summary>
    public const int PAGE_SKILL = 40000;
    /// <summary>
    /// PAGE_SAILOR is 22000, which places it numerically between the bar and token blocks even
    /// though it is declared after PAGE_SKILL. The ids under it are grouped by tens: 2200x for the
    /// living upgrade, 2201x for the list tab, 2202x for the upgrade tab and 2203x for the skill
    /// tab.
    /// </summary>
    public const int PAGE_SAILOR = 22000;
    public const int COMMAND_SAILOR_LIVING_UPGRADE = 22001;
    public const int COMMAND_SAILOR_LIVING_UPGRADE_SPEED_UP = 22002;
    public const int COMMAND_SAILOR_TAB_LIST = 22011;
    public const int COMMAND_SAILOR_TAB_UPGRADE = 22021;
    public const int COMMAND_SAILOR_TAB_UPGRADE_FIRST_SAILOR = 22022;
    public const int COMMAND_SAILOR_TAB_UPGRADE_SMALL_BOOK = 22023;
    public const int COMMAND_SAILOR_TAB_UPGRADE_MEDIUM_BOOK = 22024;
    public const int COMMAND_SAILOR_TAB_UPGRADE_LARGE_BOOK = 22025;
    public const int COMMAND_SAILOR_TAB_SKILL_RESET = 22031;
    public const int COMMAND_SAILOR_TAB_SKILL_FIRST_SAILOR = 22032;
    public const int COMMAND_SAILOR_TAB_SKILL_RESET_SKILL = 22033;
    public const int COMMAND_SAILOR_TAB_SKILL_LEARN_SKILL = 22034;
    /// <summary>
    /// The token screen opens through SailorTokenController. Its one command, 23001, sends
    /// OnExchangeTopItem to the top object.
    /// </summary>
    public const int PAGE_SAILOR_TOKEN = 23000;
    public const int COMMAND_EXCHANGE_TOP_TOKEN = 23001;
    /// <summary>
    /// The illustrated screen has a page id only. It opens through SailorIllustratedController and
    /// no command targets it.
    /// </summary>
    public const int PAGE_SAILOR_ILLUSTRATED = 24000;
    /// <summary>
    /// Arena ids step by ten per feature, with 50051 and 50052 forming a pair. Of these, 50052 is
    /// the one that clears the whole UI stack after its message.
    /// </summary>
    public const int PAGE_ARENA = 50000;
    public const int COMMAND_ARENA_RANK = 50011;
    public const int COMMAND_ARENA_GET_REWARD = 50021;
    public const int COMMAND_ARENA_REFRESH = 50031;
    public const int COMMAND_ARENA_LOG = 50041;
    public const int COMMAND_ARENA_FIRST_PLAYER = 50051;
    public const int COMMAND_ARENA_CONFIRM_FIRST_PLAYER = 50052;
    /// <summary>
    /// PAGE_TRANSCRIPT opens MapController in OpenPage, so the page constant and the controller
    /// name differ. Search by the constant when tracing it. Commands 60011 to 60031 go to the top
    /// object, and 60031 clears the stack afterwards.
    /// </summary>
    public const int PAGE_TRANSCRIPT = 60000;
    public const int COMMAND_TRANSCRIPT_BIG_MAP_FIRST_NODE = 60011;
    public const int COMMAND_TRANSCRIPT_SMALL_MAP_FIRST_NODE = 60021;
    public const int COMMAND_TRANSCRIPT_STORY_FIGHT = 60031;
    /// <summary>
    /// The cabin commands have no PAGE_ id. Several of them address a cabin fetched from
    /// CabinManager instead of the stack top. 70002 and 70029 are the ones that pop the stack.
    /// </summary>
    public const int COMMAND_CABIN_EMPLOY = 70001;
    public const int COMMAND_CABIN_EMPLOY_FIRST_SAILOR = 70002;
    public const int COMMAND_CABIN_FIRST_LIVING_SELECT = 70011;
    public const int COMMAND_CABIN_FIRST_MILITARY_SELECT = 70021;
    public const int COMMAND_CABIN_MILITARY_UPGRADE = 70023;
    public const int COMMAND_CABIN_FIRST_MILITARY_BUILD_FIRST = 70029;
    public const int COMMAND_CABIN_FIRST_BUSINESS_SELECT = 70031;
    public const int COMMAND_CABIN_SECOND_BUSINESS_SELECT = 70032;
    public const int COMMAND_CABIN_THIRD_BUSINESS_SELECT = 70033;
    /// <summary>
    /// The pages from 80000 to 130000 have page ids only. Each maps to one controller's Create in
    /// OpenPage, and RunCommand has no commands for them.
    /// </summary>
    public const int PAGE_SUIT = 80000;
    public const int PAGE_ROB = 90000;
    public const int PAGE_FISH = 100000;
    public const int PAGE_FRIEND = 110000;
    public const int PAGE_ARMAMENT = 120000;
    public const int PAGE_STORE = 130000;
    //Singleton
    [System.NonSerialized]
    static NavigatorManager instance_;
    /// <summary>
    /// Open UI objects, with the most recently opened one on top. PushUI adds entries. PopUI,
    /// Clear, ClearUIStatck and CloseAllUI remove them. Every top-object command in RunCommand
    /// reads this stack through PeekUI, so the stack order decides which object receives a message.
    /// </summary>
    Stack<UnityEngine.GameObject> objStack_;
    /// <summary>
    /// Positions stored by integer key through AddPos and read back through HasPos and GetPos.
    /// Nothing inside this class reads them itself; they are kept only for callers.
    /// </summary>
    Dictionary<int, UnityEngine.Vector3> posBucket_;
    
    /// <summary>
    /// Both collections are created here rather than in Init, so they exist as soon as GetInstance
    /// returns, even if Init is never called.
    /// </summary>
    public NavigatorManager()
    {
        this.objStack_ = new Stack<UnityEngine.GameObject>();
        this.posBucket_ = new Dictionary<int, UnityEngine.Vector3>();
    }
    
    /// <summary>
    /// Creates the instance lazily. Example: the first call finds instance_ null and builds a
    /// manager with an empty stack and an empty table. A second call returns that same manager,
    /// including anything pushed since.
    /// </summary>
    public static new NavigatorManager GetInstance()
    {
        if (instance_ == null)
            instance_ = new NavigatorManager();
        
        return instance_;
    }
    
    /// <summary>
    /// Empties both the UI stack and the position table at once. Unlike CloseAllUI, it sends no End
    /// or other message to the stacked objects and does not destroy them; it only forgets the
    /// references.
    /// </summary>
    public virtual  void  Clear()
    {
        this.objStack_.Clear();
        this.posBucket_.Clear();
    }
    
    /// <summary>
    /// Empty override of the RootManager hook. All setup already happens in the constructor, so
    /// calling Init changes nothing.
    /// </summary>
    public override  void  Init()
    {
    }
    
    /// <summary>
    /// Inserts or overwrites, so a repeated key replaces the old position instead of triggering the
    /// exception Dictionary.Add throws for a duplicate key. Example: AddPos(3, a) then AddPos(3, b)
    /// leaves one entry, and GetPos(3) returns b.
    /// </summary>
    public virtual  void  AddPos( int  key,  UnityEngine.Vector3  pos)
    {
        if (this.posBucket_.ContainsKey(key))
            this.posBucket_[key] = pos;
        else
            this.posBucket_.Add(key, pos);
    }
    
    /// <summary>
    /// Guard for GetPos, which indexes the dictionary directly. It returns false for any key never
    /// passed to AddPos, and for every key after Clear.
    /// </summary>
    public virtual  bool  HasPos( int  key)
    {
        return this.posBucket_.ContainsKey(key);
    }
    
    /// <summary>
    /// Throws KeyNotFoundException for a missing key instead of returning a default vector. Callers
    /// that are not sure the key exists check HasPos first.
    /// </summary>
    public virtual  UnityEngine.Vector3  GetPos( int  key)
    {
        return this.posBucket_[key];
    }
    
    /// <summary>
    /// Does no null or duplicate check. Pushing the same object twice stores it twice, and each
    /// copy must be popped separately before the object below is on top again.
    /// </summary>
    public virtual  void  PushUI( UnityEngine.GameObject  obj)
    {
        this.objStack_.Push(obj);
    }
    
    /// <summary>
    /// Returns null instead of throwing when the stack is empty, so RunCommand can pop after a
    /// dialog command even if nothing was pushed. It only removes the reference. Ending or
    /// destroying the object depends on the message sent before the pop, if any.
    /// </summary>
    public virtual  UnityEngine.GameObject  PopUI()
    {
        return this.objStack_.Count > 0 ? this.objStack_.Pop() : null;
    }
    
    /// <summary>
    /// Returns the top object without removing it, or null on an empty stack. InvokeTopObjectMethod
    /// relies on this null to skip sending a message.
    /// </summary>
    public virtual  UnityEngine.GameObject  PeekUI()
    {
        return this.objStack_.Count > 0 ? this.objStack_.Peek() : null;
    }
    
    /// <summary>
    /// Pops from the top down and sends End to each object, so the most recently opened UI ends
    /// first. Example: with page A pushed and then dialog B, B receives End, then A does, and the
    /// stack is empty afterwards. The count is checked again before every pop, so the loop stops
    /// exactly when the stack runs out.
    /// </summary>
    public virtual  void  CloseAllUI()
    {
        while (this.objStack_.Count > 0)
            this.CloseUI(this.PopUI());
    }
    
    /// <summary>
    /// Drops every reference at once and sends no messages, unlike CloseAllUI. RunCommand calls it
    /// after the arena-confirm and story-fight commands, once the top object has already received
    /// its message.
    /// </summary>
    public virtual  void  ClearUIStatck()
    {
        this.objStack_.Clear();
    }
    
    /// <summary>
    /// Builds a new screen for a PAGE_ id by calling the matching controller's static Create and
    /// returning its GameObject. It does not push the screen; RunCommand does that. Every other id,
    /// including all COMMAND_, DIALOG_ and BASE_ values, falls through every branch and returns
    /// null. RunCommand relies on that null to move on to its command chain. Nothing here checks
    /// whether a screen for the same id is already on the stack before calling Create again.
    /// </summary>
    public virtual  UnityEngine.GameObject  OpenPage( int  pageId)
    {
        // Stays null unless a branch below matches. That null is how callers tell a page id from
        // any other id.
        UnityEngine.GameObject  page = null;
        {
            // The page constants tested here are all distinct, so the order of the comparisons
            // affects only how many tests run, not which branch is taken.
            int _switchTmp0 = pageId;
            if (_switchTmp0 == PAGE_PRISON)
            {
                // Builds the prison screen. Once it is pushed and on top, the 20001 to 20004
                // commands in RunCommand are sent to it.
                page = global::PrisonController.Create().gameObject;
            }
            else
            {
                if (_switchTmp0 == PAGE_BAR)
                {
                    // Builds the bar screen, which becomes the receiver for 21001 and 21002 while
                    // it stays on top.
                    page = global::BarController.Create().gameObject;
                }
                else
                {
                    if (_switchTmp0 == PAGE_TASK)
                    {
                        // Builds the task screen. 30001 in RunCommand then messages it while it is
                        // the top object.
                        page = global::TaskController.Create().gameObject;
                    }
                    else
                    {
                        if (_switchTmp0 == PAGE_SKILL)
                        {
                            // Builds the skill screen. It is the only branch whose page id has no
                            // related COMMAND_ constant.
                            page = global::SkillController.Create().gameObject;
                        }
                        else
                        {
                            if (_switchTmp0 == PAGE_SAILOR)
                            {
                                // Builds the sailor tab screen. The 22001 to 22034 commands in
                                // RunCommand address it by message name while it is on top.
                                page = global::SailorTabController.Create().gameObject;
                            }
                            else
                            {
                                if (_switchTmp0 == PAGE_ARENA)
                                {
                                    // Builds the arena screen. Of its commands, 50051 and 50052 in
                                    // RunCommand send messages to the top object.
                                    page = global::ArenaController.Create().gameObject;
                                }
                                else
                                {
                                    if (_switchTmp0 == PAGE_SUIT)
                                    {
                                        // Builds the suit panel. It has no commands in RunCommand,
                                        // so after opening it is reached only through the dialog
                                        // and stack methods.
                                        page = global::SuitPanelController.Create().gameObject;
                                    }
                                    else
                                    {
                                        if (_switchTmp0 == PAGE_TRANSCRIPT)
                                        {
                                            // PAGE_TRANSCRIPT is served by MapController. The
                                            // first-node and story-fight commands later message
                                            // whichever object is then on top.
                                            page = global::MapController.Create().gameObject;
                                        }
                                        else
                                        {
                                            if (_switchTmp0 == PAGE_USER_INFO)
                                            {
                                                // Builds the user info screen. After
                                                // RunCommand(10000), with nothing pushed since,
                                                // 10011 to 10022 reach this screen's GameObject.
                                                page = global::UserInfoController.Create().gameObject;
                                            }
                                            else
                                            {
                                                if (_switchTmp0 == PAGE_SAILOR_TOKEN)
                                                {
                                                    // Builds the token screen that 23001 later messages
                                                    // with OnExchangeTopItem.
                                                    page = global::SailorTokenController.Create().gameObject;
                                                }
                                                else
                                                {
                                                    if (_switchTmp0 == PAGE_SAILOR_ILLUSTRATED)
                                                    {
                                                        // Builds the illustrated screen. It has a page id
                                                        // only and no related commands.
                                                        page = global::SailorIllustratedController.Create().gameObject;
                                                    }
                                                    else
                                                    {
                                                        if (_switchTmp0 == PAGE_ROB)
                                                        {
                                                            // Builds the rob tab screen. It has a page id only
                                                            // and no related commands.
                                                            page = global::RobTabController.Create().gameObject;
                                                        }
                                                        else
                                                        {
                                                            if (_switchTmp0 == PAGE_FISH)
                                                            {
                                                                // Builds the fish panel. It has a page id only and
                                                                // no related commands.
                                                                page = global::FishUIPanelController.Create().gameObject;
                                                            }
                                                            else
                                                            {
                                                                if (_switchTmp0 == PAGE_FRIEND)
                                                                {
                                                                    // This is the only factory here that is called with
                                                                    // an argument, true. The other branches all use a
                                                                    // parameterless Create.
                                                                    page = global::FriendTabController.Create(true).gameObject;
                                                                }
                                                                else
                                                                {
                                                                    if (_switchTmp0 == PAGE_ARMAMENT)
                                                                    {
                                                                        // Builds the armament tab screen. It has a page id
                                                                        // only and no related commands.
                                                                        page = global::ArmamentTabController.Create().gameObject;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (_switchTmp0 == PAGE_STORE)
                                                                        {
                                                                            // Last page tested. Any id not matched by this point
                                                                            // leaves page null.
                                                                            page = global::StoreController.Create().gameObject;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // A null result means the id is not a page id, and RunCommand goes on to its command
        // chain.
        return page;
    }
    
    /// <summary>
    /// Single entry point for a numeric command. Page ids open a screen and push it; every other id
    /// is matched in one long chain. Messages are delivered with SendMessage by method name, so
    /// renaming a handler such as OnConfirm on a controller breaks the link without a compile
    /// error. By default Unity only logs an error at run time when no component on the object has
    /// that method.
    /// </summary>
    public virtual  void  RunCommand( int  commId)
    {
        // OpenPage is tried first. If an id were listed both there and in the chain below, it
        // would always open a page and never reach its command branch.
        UnityEngine.GameObject  page = this.OpenPage(commId);
        if (page != null)
        {
            // The new screen becomes the top. Example: RunCommand(20000) pushes the prison screen,
            // and a following RunCommand(20004) sends OnFree to it and then pops it.
            this.PushUI(page);
            // Returning here skips the command chain, so a page id never also runs a command.
            return;
        }
        else
        {
            // All the command constants compared below are distinct, so each id selects at most
            // one branch, and the order of the tests does not change the outcome.
            int _switchTmp1 = commId;
            if (_switchTmp1 == DIALOG_COMMAND_ENTER)
            {
                // OnConfirm must reach the dialog before the pop. Swapping the two calls would
                // send the message to whatever lies beneath. Example: with page P and dialog D on
                // top, 101 sends OnConfirm to D and then pops D, leaving P on top.
                this.InvokeTopObjectMethod("OnConfirm");
                // PopUI only removes the stack entry. Nothing here sends End to the dialog or
                // destroys it.
                this.PopUI();
            }
            else
            {
                if (_switchTmp1 == DIALOG_COMMAND_CLOSE)
                {
                    // Sends the same End message that CloseUI and CloseAllUI use, so 100 amounts
                    // to closing exactly one level of the stack.
                    this.InvokeTopObjectMethod("End");
                    this.PopUI();
                }
                else
                {
                    if (_switchTmp1 == DIALOG_COMMAND_CLOSE_WITH_MASK)
                    {
                        // Same pattern as 100 but with the EndWithMask message. Here too the
                        // message is sent before the pop, so it reaches the object that is being
                        // removed.
                        this.InvokeTopObjectMethod("EndWithMask");
                        this.PopUI();
                    }
                    else
                    {
                        if (_switchTmp1 == BASE_COMMAND_NAV_OPEN)
                        {
                            // The base panel is looked up from UIManager on every call and
                            // receives the message directly. It does not have to be on the stack,
                            // and the stack is left unchanged by this and every other BASE_
                            // branch.
                            this.InvokeObjectMethod("NavOpen", UIManager.GetInstance().GetBasePanel().gameObject);
                        }
                        else
                        {
                            if (_switchTmp1 == BASE_COMMAND_NAV_CLOSE)
                            {
                                this.InvokeObjectMethod("NavClose", UIManager.GetInstance().GetBasePanel().gameObject);
                            }
                            else
                            {
                                if (_switchTmp1 == BASE_COMMAND_DISPLAY_GIFT)
                                {
                                    // Showing and hiding use separate ids and separate messages
                                    // rather than a toggle. 301 always sends the display message
                                    // and 302 always sends the hide message.
                                    this.InvokeObjectMethod("DisplayGiftButton", UIManager.GetInstance().GetBasePanel().gameObject);
                                }
                                else
                                {
                                    if (_switchTmp1 == BASE_COMMAND_NOT_DISPLAY_GIFT)
                                    {
                                        this.InvokeObjectMethod("HideGiftButton", UIManager.GetInstance().GetBasePanel().gameObject);
                                    }
                                    else
                                    {
                                        if (_switchTmp1 == BASE_COMMAND_DISPLAY_GIFT_ENG)
                                        {
                                            // The second button pair follows the same split: 303
                                            // shows and 304 hides, both on the base panel.
                                            this.InvokeObjectMethod("DisplayGiftEngButton", UIManager.GetInstance().GetBasePanel().gameObject);
                                        }
                                        else
                                        {
                                            if (_switchTmp1 == BASE_COMMAND_NOT_DISPLAY_GIFT_ENG)
                                            {
                                                this.InvokeObjectMethod("HideGiftEngButton", UIManager.GetInstance().GetBasePanel().gameObject);
                                            }
                                            else
                                            {
                                                if (_switchTmp1 == BASE_COMMAND_DISPLAY_NEWBIE_TASK)
                                                {
                                                    // 305 and 306 form the show/hide pair for the newbie
                                                    // task button, both delivered to the base panel.
                                                    this.InvokeObjectMethod("DisplayNewbieTaskButton", UIManager.GetInstance().GetBasePanel().gameObject);
                                                }
                                                else
                                                {
                                                    if (_switchTmp1 == BASE_COMMAND_NOT_DISPLAY_NEWBIE_TASK)
                                                    {
                                                        this.InvokeObjectMethod("HideNewbieTaskButton", UIManager.GetInstance().GetBasePanel().gameObject);
                                                    }
                                                    else
                                                    {
                                                        if (_switchTmp1 == BASE_COMMAND_DISPLAY_SIGN_IN_TASK)
                                                        {
                                                            // 307 and 308 form the show/hide pair for the
                                                            // sign-in button, both delivered to the base panel.
                                                            this.InvokeObjectMethod("DisplaySignInTaskButton", UIManager.GetInstance().GetBasePanel().gameObject);
                                                        }
                                                        else
                                                        {
                                                            if (_switchTmp1 == BASE_COMMAND_NOT_DISPLAY_SIGN_IN_TASK)
                                                            {
                                                                this.InvokeObjectMethod("HideSignInTaskButton", UIManager.GetInstance().GetBasePanel().gameObject);
                                                            }
                                                            else
                                                            {
                                                                if (_switchTmp1 == BASE_COMMAND_DISPLAY_DAILY_TASK)
                                                                {
                                                                    // 309 and 310 show or hide the daily task button.
                                                                    // The three state ids below set its look separately.
                                                                    this.InvokeObjectMethod("DisplayDailyTaskButton", UIManager.GetInstance().GetBasePanel().gameObject);
                                                                }
                                                                else
                                                                {
                                                                    if (_switchTmp1 == BASE_COMMAND_NOT_DISPLAY_DAILY_TASK)
                                                                    {
                                                                        this.InvokeObjectMethod("HideDailyTaskButton", UIManager.GetInstance().GetBasePanel().gameObject);
                                                                    }
                                                                    else
                                                                    {
                                                                        if (_switchTmp1 == BASE_COMMAND_DISPLAY_DAILY_TASK_UNSTART_STATE)
                                                                        {
                                                                            // 311, 312 and 313 each send one state message.
                                                                            // Sending one does not undo another here; any
                                                                            // exclusivity is up to the receiving panel.
                                                                            this.InvokeObjectMethod("DisplayDailyTaskUnStartState", UIManager.GetInstance().GetBasePanel().gameObject);
                                                                        }
                                                                        else
                                                                        {
                                                                            if (_switchTmp1 == BASE_COMMAND_DISPLAY_DAILY_TASK_START_STATE)
                                                                            {
                                                                                this.InvokeObjectMethod("DisplayDailyTaskStartState", UIManager.GetInstance().GetBasePanel().gameObject);
                                                                            }
                                                                            else
                                                                            {
                                                                                if (_switchTmp1 == BASE_COMMAND_DISPLAY_DAILY_TASK_FINISH_STATE)
                                                                                {
                                                                                    this.InvokeObjectMethod("DisplayDailyTaskFinishState", UIManager.GetInstance().GetBasePanel().gameObject);
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (_switchTmp1 == COMMAND_USER_VIP)
                                                                                    {
                                                                                        // Goes to whatever is on top. After
                                                                                        // RunCommand(10000) with nothing pushed since, that
                                                                                        // is the user info screen. The stack is not changed,
                                                                                        // so later user commands reach the same object.
                                                                                        this.InvokeTopObjectMethod("OnVIP");
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (_switchTmp1 == COMMAND_USER_NOBILITY)
                                                                                        {
                                                                                            // Same receiver rule as 10011. The top object is
                                                                                            // messaged and left in place.
                                                                                            this.InvokeTopObjectMethod("OnNobility");
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (_switchTmp1 == COMMAND_USER_NOBILITY_UPGRADE)
                                                                                            {
                                                                                                // 10022 sends UpgradeRequest to the top object
                                                                                                // without popping it, so the screen stays on top
                                                                                                // after the request.
                                                                                                this.InvokeTopObjectMethod("UpgradeRequest");
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (_switchTmp1 == COMMAND_PRISON_EXTEND)
                                                                                                {
                                                                                                    // The top object stays on the stack, so further
                                                                                                    // prison commands can follow without reopening the
                                                                                                    // screen.
                                                                                                    this.InvokeTopObjectMethod("OnExtend");
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (_switchTmp1 == COMMAND_PRISON_FIRST_SAILOR)
                                                                                                    {
                                                                                                        // The same message name, OnRecruitFirst, is sent for
                                                                                                        // 21002. Which component handles it depends only on
                                                                                                        // which object is on top.
                                                                                                        this.InvokeTopObjectMethod("OnRecruitFirst");
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (_switchTmp1 == COMMAND_PRISON_RECRUIT_SAILOR)
                                                                                                        {
                                                                                                            // The message goes to the top object first. The pop
                                                                                                            // that follows means any next top command reaches
                                                                                                            // the object underneath.
                                                                                                            this.InvokeTopObjectMethod("OnRecruit");
                                                                                                            this.PopUI();
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (_switchTmp1 == COMMAND_PRISON_FREE_SAILOR)
                                                                                                            {
                                                                                                                this.InvokeTopObjectMethod("OnFree");
                                                                                                                // Same order as 20003: the message goes to the
                                                                                                                // current top, and only then is that entry removed.
                                                                                                                this.PopUI();
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if (_switchTmp1 == COMMAND_BAR_REFRESH)
                                                                                                                {
                                                                                                                    // Sends the refresh message to the top object and
                                                                                                                    // leaves the stack unchanged.
                                                                                                                    this.InvokeTopObjectMethod("RequestManualRefreshSailors");
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    if (_switchTmp1 == COMMAND_BAR_RECRUIT_FIRST_SAILOR)
                                                                                                                    {
                                                                                                                        // The id only selects the message name. Because
                                                                                                                        // dispatch is by name to the top object, the same id
                                                                                                                        // would reach a prison screen if that were on top.
                                                                                                                        this.InvokeTopObjectMethod("OnRecruitFirst");
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        if (_switchTmp1 == COMMAND_GET_TOP_TASK)
                                                                                                                        {
                                                                                                                            // The task screen receives this only while it is the
                                                                                                                            // top object. The stack is unchanged.
                                                                                                                            this.InvokeTopObjectMethod("OnGetTopTask");
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            if (_switchTmp1 == COMMAND_SAILOR_LIVING_UPGRADE)
                                                                                                                            {
                                                                                                                                // OnUpgrade is also sent for 70023. Both reach
                                                                                                                                // whatever object is on top at the time of the call.
                                                                                                                                this.InvokeTopObjectMethod("OnUpgrade");
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if (_switchTmp1 == COMMAND_SAILOR_LIVING_UPGRADE_SPEED_UP)
                                                                                                                                {
                                                                                                                                    // Only sends the message. Whatever the receiver
                                                                                                                                    // opens in response is not pushed here, so the stack
                                                                                                                                    // is unchanged by this branch.
                                                                                                                                    this.InvokeTopObjectMethod("OnShowSpeedUpDialog");
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    if (_switchTmp1 == COMMAND_SAILOR_TAB_LIST)
                                                                                                                                    {
                                                                                                                                        // 22011 sends OnSailorTab to the top object. The
                                                                                                                                        // sailor tab ids never pop, so the screen stays the
                                                                                                                                        // receiver through a sequence of tab commands.
                                                                                                                                        this.InvokeTopObjectMethod("OnSailorTab");
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        if (_switchTmp1 == COMMAND_SAILOR_TAB_UPGRADE)
                                                                                                                                        {
                                                                                                                                            // 22021 enters the upgrade tab. The following ids,
                                                                                                                                            // 22022 to 22025, act inside it through their own
                                                                                                                                            // message names.
                                                                                                                                            this.InvokeTopObjectMethod("OnUpgradeTab");
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            if (_switchTmp1 == COMMAND_SAILOR_TAB_UPGRADE_FIRST_SAILOR)
                                                                                                                                            {
                                                                                                                                                // 22022 sends OnUpgradeTabSelectFirst. The book ids
                                                                                                                                                // after it each map to one lettered upgrade message.
                                                                                                                                                this.InvokeTopObjectMethod("OnUpgradeTabSelectFirst");
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                if (_switchTmp1 == COMMAND_SAILOR_TAB_UPGRADE_SMALL_BOOK)
                                                                                                                                                {
                                                                                                                                                    // The small book, 22023, maps to the A suffix. The
                                                                                                                                                    // medium and large books map to B and C in the next
                                                                                                                                                    // two branches.
                                                                                                                                                    this.InvokeTopObjectMethod("OnUpgradeTabUpgradeA");
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    if (_switchTmp1 == COMMAND_SAILOR_TAB_UPGRADE_MEDIUM_BOOK)
                                                                                                                                                    {
                                                                                                                                                        // The medium book, 22024, sends the B variant to the
                                                                                                                                                        // top object.
                                                                                                                                                        this.InvokeTopObjectMethod("OnUpgradeTabUpgradeB");
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        if (_switchTmp1 == COMMAND_SAILOR_TAB_UPGRADE_LARGE_BOOK)
                                                                                                                                                        {
                                                                                                                                                            // The large book, 22025, sends the C variant to the
                                                                                                                                                            // top object.
                                                                                                                                                            this.InvokeTopObjectMethod("OnUpgradeTabUpgradeC");
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            if (_switchTmp1 == COMMAND_SAILOR_TAB_SKILL_RESET)
                                                                                                                                                            {
                                                                                                                                                                // 22031 sends OnSkillTab. The reset message itself
                                                                                                                                                                // comes from 22033, so look up the message strings
                                                                                                                                                                // rather than relying on the constant names.
                                                                                                                                                                this.InvokeTopObjectMethod("OnSkillTab");
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                            {
                                                                                                                                                                if (_switchTmp1 == COMMAND_SAILOR_TAB_SKILL_FIRST_SAILOR)
                                                                                                                                                                {
                                                                                                                                                                    // 22032 sends OnSkillTabSelectFirst to the top
                                                                                                                                                                    // object. The stack is unchanged.
                                                                                                                                                                    this.InvokeTopObjectMethod("OnSkillTabSelectFirst");
                                                                                                                                                                }
                                                                                                                                                                else
                                                                                                                                                                {
                                                                                                                                                                    if (_switchTmp1 == COMMAND_SAILOR_TAB_SKILL_RESET_SKILL)
                                                                                                                                                                    {
                                                                                                                                                                        // 22033 is the id that sends OnSkillTabSkillReset to
                                                                                                                                                                        // the top object.
                                                                                                                                                                        this.InvokeTopObjectMethod("OnSkillTabSkillReset");
                                                                                                                                                                    }
                                                                                                                                                                    else
                                                                                                                                                                    {
                                                                                                                                                                        if (_switchTmp1 == COMMAND_SAILOR_TAB_SKILL_LEARN_SKILL)
                                                                                                                                                                        {
                                                                                                                                                                            // 22034 sends the save message OnSkillTabSkillSave,
                                                                                                                                                                            // which is the last sailor tab command in the chain.
                                                                                                                                                                            this.InvokeTopObjectMethod("OnSkillTabSkillSave");
                                                                                                                                                                        }
                                                                                                                                                                        else
                                                                                                                                                                        {
                                                                                                                                                                            if (_switchTmp1 == COMMAND_EXCHANGE_TOP_TOKEN)
                                                                                                                                                                            {
                                                                                                                                                                                // Sends the exchange message to the top object,
                                                                                                                                                                                // normally the token screen opened by 23000.
                                                                                                                                                                                this.InvokeTopObjectMethod("OnExchangeTopItem");
                                                                                                                                                                            }
                                                                                                                                                                            else
                                                                                                                                                                            {
                                                                                                                                                                                if (_switchTmp1 == COMMAND_ARENA_RANK)
                                                                                                                                                                                {
                                                                                                                                                                                    return;
                                                                                                                                                                                }
                                                                                                                                                                                else
                                                                                                                                                                                {
                                                                                                                                                                                    if (_switchTmp1 == COMMAND_ARENA_GET_REWARD)
                                                                                                                                                                                    {
                                                                                                                                                                                        return;
                                                                                                                                                                                    }
                                                                                                                                                                                    else
                                                                                                                                                                                    {
                                                                                                                                                                                        if (_switchTmp1 == COMMAND_ARENA_REFRESH)
                                                                                                                                                                                        {
                                                                                                                                                                                            return;
                                                                                                                                                                                        }
                                                                                                                                                                                        else
                                                                                                                                                                                        {
                                                                                                                                                                                            if (_switchTmp1 == COMMAND_ARENA_LOG)
                                                                                                                                                                                            {
                                                                                                                                                                                                return;
                                                                                                                                                                                            }
                                                                                                                                                                                            else
                                                                                                                                                                                            {
                                                                                                                                                                                                if (_switchTmp1 == COMMAND_ARENA_FIRST_PLAYER)
                                                                                                                                                                                                {
                                                                                                                                                                                                    // Sends OnBattleFirst to the top object and leaves
                                                                                                                                                                                                    // it on the stack.
                                                                                                                                                                                                    this.InvokeTopObjectMethod("OnBattleFirst");
                                                                                                                                                                                                }
                                                                                                                                                                                                else
                                                                                                                                                                                                {
                                                                                                                                                                                                    if (_switchTmp1 == COMMAND_ARENA_CONFIRM_FIRST_PLAYER)
                                                                                                                                                                                                    {
                                                                                                                                                                                                        // OnConfirm is sent while the current object is
                                                                                                                                                                                                        // still on top. Every stacked reference is then
                                                                                                                                                                                                        // dropped with no End messages, so afterwards PeekUI
                                                                                                                                                                                                        // returns null and top-object commands do nothing
                                                                                                                                                                                                        // until something is pushed again.
                                                                                                                                                                                                        this.InvokeTopObjectMethod("OnConfirm");
                                                                                                                                                                                                        this.ClearUIStatck();
                                                                                                                                                                                                    }
                                                                                                                                                                                                    else
                                                                                                                                                                                                    {
                                                                                                                                                                                                        if (_switchTmp1 == COMMAND_TRANSCRIPT_BIG_MAP_FIRST_NODE)
                                                                                                                                                                                                        {
                                                                                                                                                                                                            // 60011 and 60021 both send OnSelectFirstNode. The
                                                                                                                                                                                                            // two ids differ only in which map object is on top
                                                                                                                                                                                                            // when they are run.
                                                                                                                                                                                                            this.InvokeTopObjectMethod("OnSelectFirstNode");
                                                                                                                                                                                                        }
                                                                                                                                                                                                        else
                                                                                                                                                                                                        {
                                                                                                                                                                                                            if (_switchTmp1 == COMMAND_TRANSCRIPT_SMALL_MAP_FIRST_NODE)
                                                                                                                                                                                                            {
                                                                                                                                                                                                                // Same message as 60011. The stack decides whether
                                                                                                                                                                                                                // the large or the small map receives it.
                                                                                                                                                                                                                this.InvokeTopObjectMethod("OnSelectFirstNode");
                                                                                                                                                                                                            }
                                                                                                                                                                                                            else
                                                                                                                                                                                                            {
                                                                                                                                                                                                                if (_switchTmp1 == COMMAND_TRANSCRIPT_STORY_FIGHT)
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    // Sends OnBattle first, then empties the stack in
                                                                                                                                                                                                                    // the same way as 50052. Any screens still shown are
                                                                                                                                                                                                                    // not sent End here.
                                                                                                                                                                                                                    this.InvokeTopObjectMethod("OnBattle");
                                                                                                                                                                                                                    this.ClearUIStatck();
                                                                                                                                                                                                                }
                                                                                                                                                                                                                else
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    if (_switchTmp1 == COMMAND_CABIN_EMPLOY)
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        // Sends OnHireSailor to the top object and leaves
                                                                                                                                                                                                                        // the stack unchanged.
                                                                                                                                                                                                                        this.InvokeTopObjectMethod("OnHireSailor");
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                    else
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        if (_switchTmp1 == COMMAND_CABIN_EMPLOY_FIRST_SAILOR)
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            // The top object gets OnEmployFirst and is then
                                                                                                                                                                                                                            // popped, so the message reaches it before it stops
                                                                                                                                                                                                                            // being the top.
                                                                                                                                                                                                                            this.InvokeTopObjectMethod("OnEmployFirst");
                                                                                                                                                                                                                            this.PopUI();
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                        else
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            if (_switchTmp1 == COMMAND_CABIN_FIRST_LIVING_SELECT)
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                // Unlike the top-object commands, the receiver here
                                                                                                                                                                                                                                // is a cabin that CabinManager returns for the index
                                                                                                                                                                                                                                // computed by GlobalConfig.GetCabinIndex. The stack
                                                                                                                                                                                                                                // is neither read nor changed.
                                                                                                                                                                                                                                this.InvokeObjectMethod("Select", CabinManager.GetInstance().GetCabin(GlobalConfig.GetCabinIndex(0, 0)).gameObject);
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                            else
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                if (_switchTmp1 == COMMAND_CABIN_FIRST_MILITARY_SELECT)
                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                    // Uses GetCabinIndex(2, 0) where the living select
                                                                                                                                                                                                                                    // uses (0, 0). The first argument changes with the
                                                                                                                                                                                                                                    // cabin kind in the command name, and the second
                                                                                                                                                                                                                                    // stays 0 for the first cabin.
                                                                                                                                                                                                                                    this.InvokeObjectMethod("Select", CabinManager.GetInstance().GetCabin(GlobalConfig.GetCabinIndex(2, 0)).gameObject);
                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                    if (_switchTmp1 == COMMAND_CABIN_MILITARY_UPGRADE)
                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                        // Back to the top-object rule. This reaches whatever
                                                                                                                                                                                                                                        // is on top, the same way 22001 does.
                                                                                                                                                                                                                                        this.InvokeTopObjectMethod("OnUpgrade");
                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                        if (_switchTmp1 == COMMAND_CABIN_FIRST_MILITARY_BUILD_FIRST)
                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                            // OnBuildFirst is sent before the pop, so it reaches
                                                                                                                                                                                                                                            // the object being removed and not the one beneath.
                                                                                                                                                                                                                                            this.InvokeTopObjectMethod("OnBuildFirst");
                                                                                                                                                                                                                                            this.PopUI();
                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                        else
                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                            if (_switchTmp1 == COMMAND_CABIN_FIRST_BUSINESS_SELECT)
                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                // The business cabins all use 1 as the first
                                                                                                                                                                                                                                                // argument to GetCabinIndex. The second argument
                                                                                                                                                                                                                                                // counts 0, 1 and 2 for the first, second and third.
                                                                                                                                                                                                                                                this.InvokeObjectMethod("Select", CabinManager.GetInstance().GetCabin(GlobalConfig.GetCabinIndex(1, 0)).gameObject);
                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                if (_switchTmp1 == COMMAND_CABIN_SECOND_BUSINESS_SELECT)
                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                    // The second business select, 70032, passes 1 as the
                                                                                                                                                                                                                                                    // second argument to GetCabinIndex.
                                                                                                                                                                                                                                                    this.InvokeObjectMethod("Select", CabinManager.GetInstance().GetCabin(GlobalConfig.GetCabinIndex(1, 1)).gameObject);
                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                    if (_switchTmp1 == COMMAND_CABIN_THIRD_BUSINESS_SELECT)
                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                        // The third business select, 70033, passes 2 as the
                                                                                                                                                                                                                                                        // second argument. Like the other Select branches,
                                                                                                                                                                                                                                                        // it does not change the stack.
                                                                                                                                                                                                                                                        this.InvokeObjectMethod("Select", CabinManager.GetInstance().GetCabin(GlobalConfig.GetCabinIndex(1, 2)).gameObject);
                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                        // An id that matches nothing is logged with its
                                                                                                                                                                                                                                                        // value instead of raising an exception, and the
                                                                                                                                                                                                                                                        // stack is left as it was. Example: RunCommand(999)
                                                                                                                                                                                                                                                        // gets null from OpenPage, matches no branch and
                                                                                                                                                                                                                                                        // logs the message ending in 999.
                                                                                                                                                                                                                                                        UnityEngine.Debug.LogError("[NavigatorManager] Can't find command id " + commId);
                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                }
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                }
                                                                                                                                                                                                            }
                                                                                                                                                                                                        }
                                                                                                                                                                                                    }
                                                                                                                                                                                                }
                                                                                                                                                                                            }
                                                                                                                                                                                        }
                                                                                                                                                                                    }
                                                                                                                                                                                }
                                                                                                                                                                            }
                                                                                                                                                                        }
                                                                                                                                                                    }
                                                                                                                                                                }
                                                                                                                                                            }
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Sends End to the given object. It is private and called only by CloseAllUI, and End is the
    /// same message DIALOG_COMMAND_CLOSE sends to the top object.
    /// </summary>
    private  void  CloseUI( UnityEngine.GameObject  currentObj)
    {
        this.InvokeObjectMethod("End", currentObj);
    }
    
    /// <summary>
    /// Looks at the top without removing it. With an empty stack, or a top object that Unity
    /// reports as destroyed and therefore equal to null, no message is sent. Any PopUI that
    /// RunCommand calls afterwards still removes that entry.
    /// </summary>
    private  void  InvokeTopObjectMethod( string  method)
    {
        UnityEngine.GameObject  currentObj = this.PeekUI();
        if (currentObj != null)
            this.InvokeObjectMethod(method, currentObj);
    }
    
    /// <summary>
    /// SendMessage calls the named method, without arguments and synchronously, on every
    /// MonoBehaviour of the object that defines it. With no receiver, Unity logs an error under its
    /// default options. Callers pass either the top object or a fixed one such as the base panel or
    /// a cabin.
    /// </summary>
    private  void  InvokeObjectMethod( string  method,  UnityEngine.GameObject  currentObj)
    {
        currentObj.SendMessage(method);
    }
    
    /// <summary>
    /// Resets networking and changes scene. SocketManager is cleared and then initialised again in
    /// that order, and only afterwards is a new LoadScene built and handed over. The UI stack and
    /// position table are not touched here; Clear is a separate call.
    /// </summary>
    public virtual  void  Logout()
    {
        global::SocketManager.GetInstance().Clear();
        global::SocketManager.GetInstance().Init();
        // The scene is created through the HTScene type. Its Init runs before
        // HTSceneManager.LoadScene receives it, so the scene is already set up when loading is
        // requested.
        global::HTScene  scene = new global::LoadScene();
        scene.Init();
        global::HTSceneManager.GetInstance().LoadScene(scene);
    }
}
