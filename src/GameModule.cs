/*
 * Static entry points that build and tear down the game's managers in stages. PreLoad initialises
 * the config file manager, LoadA to LoadD each call InitConfig on a group of managers, LoginedLoad
 * refreshes login-dependent managers, and UnLoad clears them. Nothing here enforces the order of
 * the stages; the caller decides it.
 */
using UnityEngine;

[System.Serializable]
public class GameModule
{
    public static void PreLoad()
    {
        Debug.Log("[GameModule] PreLoad");
        ConfigFileManager.GetInstance().Init();
    }

    public static void LoadA()
    {
        Debug.Log("[GameModule] Load");

        // Global config and language come first; HintManager, initialised in LoadC, builds its
        // config name from the language suffix, and GameManager reads GlobalConfigManager values
        // for its schedulers.
        GlobalConfigManager.Load();
        LanguageManager.GetInstance().InitConfig();
        CabinConfigManager.GetInstance().InitConfig();
        TranscriptManager.GetInstance().InitConfig();
        EliteStoryManager.GetInstance().InitConfig();
    }

    public static void LoadB()
    {
        PlayerManager.GetInstance().InitConfig();
        ArenaManager.GetInstance().InitConfig();
        RobManager.GetInstance().InitConfig();
        SailorManager.GetInstance().InitConfig();
        SkillManager.GetInstance().InitConfig();
        SuitManager.GetInstance().InitConfig();
        TaskManager.GetInstance().InitConfig();
    }

    public static void LoadC()
    {
        NavigatorManager.GetInstance().InitConfig();
        GuideManager.GetInstance().InitConfig();
        NobilityManager.GetInstance().InitConfig();
        SailorTokenManager.GetInstance().InitConfig();
        HelpManager.GetInstance().InitConfig();
        HintManager.GetInstance().InitConfig();
		IconManager.GetInstance().InitConfig();
		FriendManager.GetInstance().InitConfig();
    }
        
    public static void LoadD()
    {
		KnapsackManager.GetInstance().InitConfig();
		GUIHelpManager.GetInstance().InitConfig();
		FishRankManager.GetInstance().InitConfig();
		ArmamentManager.GetInstance().InitConfig();
		CrystalManager.GetInstance().InitConfig();
		DailyTaskManager.GetInstance().InitConfig();
    }

    public static void PreUnLoad()
    {
        Debug.Log("[GameModule] PreUnLoad");
    }

    public static void UnLoad()
    {
        Debug.Log("[GameModule] UnLoad");
        // Clears PlayerInfo and the GameManager singleton along with the config-loaded managers;
        // LanguageManager and ConfigFileManager are left untouched here.
        PlayerInfo.Clear();
        CabinConfigManager.GetInstance().Clear();
        TranscriptManager.GetInstance().Clear();
        EliteStoryManager.GetInstance().Clear();
        PlayerManager.GetInstance().Clear();
        ArenaManager.GetInstance().Clear();
        RobManager.GetInstance().Clear();
        SailorManager.GetInstance().Clear();
        SkillManager.GetInstance().Clear();
        TaskManager.GetInstance().Clear();
        SuitManager.GetInstance().Clear();
        // Dropping the GameManager instance resets its login flag, so the next ship entry pulls
        // gifts again.
        GameManager.Clear();
        GuideManager.GetInstance().Clear();
        NavigatorManager.GetInstance().Clear();
        NobilityManager.GetInstance().Clear();
        SailorTokenManager.GetInstance().Clear();
        HelpManager.GetInstance().Clear();
        HintManager.GetInstance().Clear();
		IconManager.GetInstance().Clear();
		FriendManager.GetInstance().Clear();
		KnapsackManager.GetInstance().Clear();
		GUIHelpManager.GetInstance().Clear();
		FishRankManager.GetInstance().Clear();
		ArmamentManager.GetInstance().Clear();
		CrystalManager.GetInstance().Clear();
		DailyTaskManager.GetInstance().Clear();
		VelneViaLoginManager.GetInstance().Clear();
    }

    public static void LoginedLoad()
    {
        Debug.Log("[GameModule] LoginedLoad");
        //现在是登录后刷新有关的玩法
		GuideManager.GetInstance().LoginPostInit();
		FriendManager.GetInstance().LoginPostInit();
		ArenaManager.GetInstance().Load();
		RobManager.GetInstance().Load();
    }
}
