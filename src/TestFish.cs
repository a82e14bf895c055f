/*
 * Boots a fish scene for testing when the game model isn't already set up. Awake returns early if
 * GameManager reports the model finished. Otherwise it initialises the platform, language, session
 * and knapsack managers, marks isLoadHere, and makes sure _Main and AudioObject exist, loading
 * them from Resources if they are not found. Start only continues after that setup, starting the
 * fish managers and music.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TestFish : MonoBehaviour {
	public int sceneId;
	
	bool isLoadHere;
	
	public TestFish () {
		sceneId = 4;
	}
	
	[System.NonSerialized]
	static System.String kStandardDateStr = "01/01/1970 08:00:00";
	
	public virtual void Awake ()
	{
		Debug.Log ("awake easier");	
		if (GameManager.GetInstance ().IsModelFinished ()) {
			return;
		}
		GamePlatform.GetInstance ().Init ();		
		LanguageManager.GetInstance ().FetchLanguage ();
		LanguageManager.GetInstance ().Init ();
		SessionManager.GetInstance ().Init ();
		KnapsackManager.GetInstance ().Init ();
		isLoadHere = true;
		PlayerInfo.GetInstance ();
		var go = GameObject.Find ("_Main");
		if (go == null) {
			go = GameObject.Instantiate (Resources.Load ("_Main")) as GameObject;
			go.name = "_Main";
		}
		var goAudio = GameObject.Find ("AudioObject");
		if (goAudio == null) {
			goAudio = GameObject.Instantiate (Resources.Load ("AudioObject")) as GameObject;
			goAudio.name = "AudioObject";
		}
	}
	
	public virtual void Start ()
	{
		if (!isLoadHere) {
			return;
		}
		FishManager.GetInstance ().Init (sceneId, System.String.Empty);
		AudioManager.GetInstance ().PlayFishMusic ();
		//load today log
		var logJson = HTUtility.ReadJsonFromFile (GlobalConfig.GetFishLogPath (System.String.Empty, sceneId));
		// A missing or null log, or one without a usable root, counts as no saved game, so a fresh
		// log holding only an id starts a new one.
		if (logJson == null || logJson.IsNull () || logJson.Get ("root") == null || logJson.Get ("root").IsNull ()) { //no available log
			logJson = new JsonValue ();
			logJson.Add ("id", "sfsfsfsfeas");
			FishManager.GetInstance ().StartGame (logJson);
		} else {
			FishManager.GetInstance ().ContinueGame (logJson.Get ("root"));
		}
		Debug.Log ("load easier");
		DateTime utcForm = DateTime.Parse (kStandardDateStr).ToUniversalTime ();
		// FILETIME values count 100-nanosecond ticks, so dividing the difference by 10,000,000
		// gives whole seconds since the reference time, cut to 32 bits.
		Int32 currentTime = (Int32)((DateTime.Now.ToFileTime () - utcForm.ToFileTime ()) / 10000000);
		Debug.Log ("cur time is" + currentTime);
		GameManager.GetInstance ().SetCurrentTime ((Int64)currentTime);
		PlayerInfo.GetInstance ().SetTest ();
		SocketManager.GetInstance ().Init ();
		GameManager.GetInstance ().InitEasier ();
	}
}
