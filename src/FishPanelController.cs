/*
 * Player HUD and input for a fishing session. StartGame reads the scene config and FishManager's
 * record to fill in bullets, coins, scene text and best score. Presses fire the cannon under a
 * cooldown, and the pause dialog either commits the run or resumes it. Every state change goes
 * through the FishManager singleton.
 */
using UnityEngine;

[System.Serializable]
public class FishPanelController : UIComponent 
{
	[System.NonSerialized]
	const string SCENE_FORMAT = "{0} {1}";

	public UILabel bulletLabel_;
	public UISlider bulletSlider_;
	public GameObject cannon_;
	public GameObject preFishCannon_;
	public NumberAnimEffect coinAnim_;
	
	public UILabel sceneTxt_;
	public UILabel remainTimeTxt_;

	public AudioClip fireSound_;

	public BestScore bestScore_;

	public GameObject prePauseObj_;

	[System.Serializable]
	public class BestScore{
		public UILabel nameTxt_;
		public UILabel scoreTxt_;
		public Transform icon_;
	}

	float lastShotTime_;
	int maxBullet_;

	public override void Start ()
	{
		base.Start ();
		this.SetIsMaskInput(false);
	}

	public virtual void StartGame ()
	{
		FishSceneConfig config = FishManager.GetInstance().GetFishSceneConfig();
		maxBullet_ = config.bulletMaxCount_;

		RefreshCannon();

		// The coin counter animates from 0 by the saved score.
		coinAnim_.Play(0,FishManager.GetInstance().GetFishInfo().GetScore());
		int sceneId = FishManager.GetInstance().GetSceneId();
		string sceneInfo = string.Format(SCENE_FORMAT,LanguageManager.GetInstance().GetText(GlobalConfig.GetSceneName(sceneId)),LanguageManager.GetInstance().GetText(GlobalConfig.GetSceneIntro(sceneId)));
		sceneTxt_.text = sceneInfo;

		FishRankData bestRankData = FishManager.GetInstance().GetRankData();
		Debug.Log("refresh data null "+bestRankData);
		if(bestRankData != null){
			RefreshBestScore(bestRankData);
		}
	}

	void RefreshBestScore(FishRankData rankData)
	{
		NameIconHelper nameIconHelper = new NameIconHelper();
		Debug.Log("refresh data ");
		nameIconHelper.SetName(rankData.name_,rankData.nobility_,bestScore_.nameTxt_.transform,false);
		nameIconHelper.SetIcon(rankData.icon_,bestScore_.icon_,false);

		string txt = LanguageManager.GetInstance().GetText("dialog_on_fish_score");
		txt = string.Format(txt,rankData.fishScore_);
		bestScore_.scoreTxt_.text = txt;
	}

	public virtual void OnPress (bool isDown)
	{
		// Fires only on a press down, with a live record, bullets left, and the cannon cooldown
		// elapsed since the last shot.
		if(!isDown)
			return;
		float cd = FishManager.GetInstance().GetFishCannonConfig().cannonCD_;

		FishInfo fishInfo = FishManager.GetInstance().GetFishInfo();
		if(fishInfo == null || fishInfo.GetRemainBullet()<=0)
			return;
		if(Time.time - lastShotTime_ < cd)
			return;
		Shoot();
	}

	public virtual void Shoot ()
	{
		lastShotTime_ = Time.time;
		Vector3 worldPos = FishManager.GetInstance().GetCamera().ScreenToWorldPoint(UICamera.lastTouchPosition);
		Vector3 newDir = (worldPos - cannon_.transform.position);
		// Vector3.Angle gives 0 to 180 degrees from the right axis; subtracting 90 makes a target
		// straight up give rotation 0 and a target to the right give -90.
		float angel = Vector3.Angle(newDir,Vector3.right);
		cannon_.transform.localEulerAngles = new Vector3(0,0,angel - 90);
		
		cannon_.animation.Play();
		AudioManager.GetInstance().PlaySound(fireSound_);

		// The bullet is created before FishManager.Shoot spends one, then the label shows the new
		// count and the session is saved.
		FishBullet.Create(preFishCannon_,cannon_);
		FishManager.GetInstance().Shoot();

		RefreshCannon();
		FishManager.GetInstance().Save();
	}

	public virtual void OnPause (GameObject pauseObj)
	{
		FishInfo fishInfo = FishManager.GetInstance().GetFishInfo();
		string content = LanguageManager.GetInstance().GetText("dialog_fish_commit_immediate");
		content = string.Format(content,fishInfo.GetRemainBullet());

		// The game pauses behind the confirm dialog; commit ends the run and cancel resumes it.
		UICustomConfirmController.Create(prePauseObj_,OnCommit,OnCancle,content);
		FishManager.GetInstance().Pause(true);
	}

	public virtual void OnCommit ()
	{
		FishManager.GetInstance().CommitImpl();
	}

	public virtual void OnCancle ()
	{
		FishManager.GetInstance().Pause(false);
	}

	public virtual void AddCoin (int startCoin, int add)
	{
		coinAnim_.Play(startCoin,add);
	}

	public virtual void AssignTime ()
	{
		int sce = FishManager.GetInstance().GetRemainTime();
		// Negative remaining time shows as zero; 75 seconds becomes 01:15 in the countdown text.
		if(sce < 0)
			sce = 0;
		
		System.TimeSpan time = System.TimeSpan.FromSeconds(sce);
		string str = "0"+ time.Minutes;
		if(time.Seconds<10)
			str += ":0"+time.Seconds;
		else
			str += ":"+time.Seconds;

		remainTimeTxt_.text = string.Format(LanguageManager.GetInstance().GetText("dialog_fish_countdown_intro"),str);
	}

	void RefreshCannon()
	{
		int remainBullet = FishManager.GetInstance().GetFishInfo().GetRemainBullet();
		bulletLabel_.text = remainBullet.ToString();
		// Ratio of remaining to maximum bullets, so 30 of 50 gives 0.6; maxBullet_ is set in
		// StartGame, which must run first.
		bulletSlider_.sliderValue = (1.0f * remainBullet)/(1.0f*maxBullet_);
	}
}
