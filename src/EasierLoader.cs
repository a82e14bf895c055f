/*
 * Bootstraps the game when its scene is the first loaded. Awake initializes the platform, global
 * config, language and the data managers, then makes sure the persistent scene objects exist.
 * Start finishes setup with the current time, test player data, the socket and GameManager. When
 * GameManager already reports its model finished, Awake returns early and Start does nothing,
 * because isLoadHere stays false.
 */
using UnityEngine;

public class EasierLoader : MonoBehaviour {
    private const string kStandardDateStr = "01/01/1970 08:00:00";
    private bool isLoadHere = false;
    // Use this for awake initialization
    void Awake() {
        Debug.Log("awake easier");
        if (GameManager.GetInstance ().IsModelFinished()) {
			return;
		}
        
        GamePlatform.GetInstance ().Init ();
		
		GlobalConfigManager.Load();
		
		LanguageManager.GetInstance().FetchLanguage();
	
       	LanguageManager.GetInstance().Init();
		
	    CabinConfigManager.GetInstance().Init();
		
	    TranscriptManager.GetInstance().Init();
	
	    PlayerManager.GetInstance().Init();
	
	    ArenaManager.GetInstance().Init();
	
	    SailorManager.GetInstance().Init();
	
	    SkillManager.GetInstance().Init();
	
	    SessionManager.GetInstance().Init();
	
		SuitManager.GetInstance().Init();
		
		HintManager.GetInstance().Init();
		
		KnapsackManager.GetInstance().Init();

        isLoadHere = true;
        // Touching the singleton here creates the player info before Start uses it.
        PlayerInfo.GetInstance();

		#region load resource staticly
		{
			GameObject mainObj = GameObject.Find("_Main");
			// Objects are looked up by name. Instantiated copies are renamed to drop Unity's
			// "(Clone)" suffix so that later Find calls match.
			if (mainObj == null) {
				mainObj = (GameObject)Instantiate(Resources.Load("_Main"));
				mainObj.name = "_Main";
			}
			GameObject audioObj = GameObject.Find("AudioObject");
			if (audioObj == null) {
				audioObj = (GameObject)Instantiate(Resources.Load("AudioObject"));
				audioObj.name = "AudioObject";
			}
			GameObject sailRenderCameraObj = GameObject.Find("SailRenderCamera");
			if (sailRenderCameraObj == null) {
				sailRenderCameraObj = (GameObject)Instantiate(Resources.Load("SailRenderCamera"));
				sailRenderCameraObj.name = "SailRenderCamera";
			}
			// Unlike the objects above, SceneManager is instantiated without a lookup.
			Instantiate(Resources.Load("SceneManager"));
		}
		#endregion
    }

    // Use this for initialization
    void Start() {
        if (!isLoadHere) { // awake load
            return;
        }
        Debug.Log("load easier");
        var standardTime = System.DateTime.Parse(EasierLoader.kStandardDateStr).ToUniversalTime();
        var standardTime1 = System.DateTime.Parse(EasierLoader.kStandardDateStr);
        // File-time ticks are 100 ns, so dividing the difference by 10,000,000 gives whole seconds
        // since the reference time string.
        var currentTime = (int)((System.DateTime.Now.ToFileTime() - standardTime.ToFileTime()) / 10000000);
            Debug.Log("cur time is" + currentTime);
        GameManager.GetInstance().SetCurrentTime(currentTime);

        PlayerInfo.GetInstance().SetTest();
        SocketManager.GetInstance().Init();
        GameManager.GetInstance().Init();
    }

    public void Main() { }
}
