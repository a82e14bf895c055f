/*
 * Scene-persistent MonoBehaviour singleton for music and sound effects. On Awake it reads a name
 * list for each music category, and one for effects, from the AudioSetting JSON. Category music
 * plays on the single looping musicPlayer source and picks a random clip only when the category
 * changes. Mix music and effects are fired as one-shot clips at the object's position. Every play
 * call first checks the session's music or sound switch.
 */
using System;
using UnityEngine;

// 背景音乐管理器
public class AudioManager : MonoBehaviour
{
	// 设置路径
	private const string SETTING_PATH = "AudioSetting";

	public enum MusicType
	{
		None, // 无
		Main, // 主页面
		Story, // 剧情
		Battle,	// 战斗
		Fish	// 钓鱼
	}

	/// <summary>
	/// PlaySound uses this enum's position as the index into the sounds list, so the order must
	/// match the entries in the setting file.
	/// </summary>
	public enum SoundType
	{
		OpenBox, // 开启箱子
		CloseBox, // 关闭箱子
		Build, // 建造
		BuildFinish, // 建造完毕
		BuildRemove, // 建造移动
		CollectCoin, // 收集金币
		Unlock, // 解锁建筑
		Win, // 战斗胜利
		Lose, // 战斗失败
		Ring, // 有招募时,手机铃响效果
		Employ, // 有招募时,手机铃响效果
		Fire, // 钓鱼上杆时的效果 (你收到一条短信)
		Free, // 的收获  OK 时的效果
		PageTranscript, // 铜雀台按钮
		PageArena, // 竞技场按钮
		PageBar, // 酒吧按钮
		PageSkill,// 技能按钮
		PageTask, // 任务按钮
		PageSailor, //船员按钮
		PageEquip, // 装备按钮 
		PagePrison, // 监狱按钮
		Drag, // 拖拽船只
		Drop,  // 丢下船只
		ShipFail, //造船失败
		PageTailor, //铜雀台裁缝
	}

	// 单例
	private static AudioManager instance_;

	public AudioSource musicPlayer;

	private string[] mixMusicNames_; // 背景音乐
	private string[] mainMusicNames_; // 主页面
	private string[] storyMusicNames_; // 剧情
	private string[] battleMusicNames_; // 战斗
	private string[] soundNames_; // 声音
	private string[] fishMusicNames_; // 钓鱼

	/// <summary>
	/// The category currently loaded into musicPlayer; it stays None until category music first
	/// plays.
	/// </summary>
	private MusicType musicType_;


	public AudioManager()
	{
		musicType_ = MusicType.None;
	}

	// 初始化
	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// A second instance logs an error but still takes over the static reference.
		if (instance_)
		{
			Debug.LogError("Constructor twice!!!");
		}
		instance_ = this;
		Init();
	}

	// 得到单例
	public static AudioManager GetInstance()
	{
		return instance_;
	}

	// 初始化
	public virtual void Init()
	{
		// 加载配置
		JsonValue setting = HTUtility.LoadJsonSetting(SETTING_PATH);

		// 动态背景音乐
		int index = 0;
		// Each category is copied from its JSON array into a string array in the same order; the
		// blocks below repeat this pattern.
		JsonValue mixMusics = setting.Get("mixMusics");
		mixMusicNames_ = new string[mixMusics.GetLength()];
		for (index = 0; index < mixMusics.GetLength(); ++index)
		{
			mixMusicNames_[index] = mixMusics.Get(index).GetString();
		}

		// 主界面背景音乐
		index = 0;
		JsonValue mainMusics = setting.Get("mainMusics");
		mainMusicNames_ = new string[mainMusics.GetLength()];
		for (index = 0; index < mainMusics.GetLength(); ++index)
		{
			mainMusicNames_[index] = mainMusics.Get(index).GetString();
		}

		// 剧情背景音乐
		index = 0;
		JsonValue storyMusics = setting.Get("storyMusics");
		storyMusicNames_ = new string[storyMusics.GetLength()];
		for (index = 0; index < storyMusics.GetLength(); ++index)
		{
			storyMusicNames_[index] = storyMusics.Get(index).GetString();
		}

		// 战斗背景音乐
		index = 0;
		JsonValue battleMusics = setting.Get("battleMusics");
		battleMusicNames_ = new string[battleMusics.GetLength()];
		for (index = 0; index < battleMusics.GetLength(); ++index)
		{
			battleMusicNames_[index] = battleMusics.Get(index).GetString();
		}
		
		// 钓鱼背景音乐
		index = 0;
		JsonValue fishMusics = setting.Get("fishMusics");
		fishMusicNames_ = new string[fishMusics.GetLength()];
		for (index = 0; index < fishMusics.GetLength(); ++index)
		{
			fishMusicNames_[index] = fishMusics.Get(index).GetString();
		}

		// 音效
		index = 0;
		JsonValue sounds = setting.Get("sounds");
		soundNames_ = new string[sounds.GetLength()];
		for (index = 0; index < sounds.GetLength(); ++index)
		{
			soundNames_[index] = sounds.Get(index).GetString();
		}
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	// 播放背景音乐
	public virtual void RandomMixMusic()
	{
		// 是否关闭背景音乐
		if (!SessionManager.GetInstance().IsMusicOn())
		{
			return;
		}

		if (mixMusicNames_ == null || mixMusicNames_.Length <= 0)
		{
			return; // 避免命名错误
		}
		// Integer Random.Range excludes its upper bound, so with three names the index is 0, 1 or
		// 2. The clip plays through a temporary source, separate from musicPlayer.
		AudioClip music = ResourceRouter.LoadAudio(
			mixMusicNames_[UnityEngine.Random.Range(0, mixMusicNames_.Length)]);
		AudioSource.PlayClipAtPoint(music, transform.position);
	}

	// 播放主界面音乐
	public virtual void PlayMainMusic()
	{
		// 是否关闭背景音乐
		if (!SessionManager.GetInstance().IsMusicOn())
		{
			return;
		}

		PlayMusicHandler(MusicType.Main, mainMusicNames_);
	}

	// 播放剧情音乐
	public virtual void PlayStoryMusic()
	{
		// 是否关闭背景音乐
		if (!SessionManager.GetInstance().IsMusicOn())
		{
			return;
		}

		PlayMusicHandler(MusicType.Story, storyMusicNames_);
	}

	// 播放战斗音乐
	public virtual void PlayBattleMusic()
	{
		// 是否关闭背景音乐
		if (!SessionManager.GetInstance().IsMusicOn())
		{
			return;
		}

		PlayMusicHandler(MusicType.Battle, battleMusicNames_);
	}

	// 播放钓鱼音乐
	public virtual void PlayFishMusic()
	{
		// 是否关闭背景音乐
		if (!SessionManager.GetInstance().IsMusicOn())
		{
			return;
		}

		PlayMusicHandler(MusicType.Fish, fishMusicNames_);
	}

	// 播放背景音乐
	private void PlayMusicHandler(MusicType musicType, string[] musicNames)
	{
		if (musicNames == null || musicNames.Length <= 0)
		{
			return; // 避免命名错误
		}
		// 同一个类型
		if (musicType_ == musicType)
		{
			// For the same category, the current clip resumes if it was stopped or paused, with no
			// new random pick.
			if (!musicPlayer.isPlaying)
			{
				musicPlayer.Play();
			}
			return;
		}

		// 不同类型
		musicType_ = musicType;
		// A new category stops the player, then loads a random clip of that category and loops it.
		StopMusic();
		musicPlayer.clip = ResourceRouter.LoadAudio(
			musicNames[UnityEngine.Random.Range(0, musicNames.Length)]);
		musicPlayer.loop = true;
		musicPlayer.Play();
	}

	// 停止背景音乐
	public virtual void StopMusic()
	{
		if (musicPlayer.isPlaying)
		{
			musicPlayer.Stop();
		}
	}

	// 播放背景音乐
	public virtual void PlayMusic()
	{
		// 是否关闭背景音乐
		if (!SessionManager.GetInstance().IsMusicOn())
		{
			return;
		}
		// Resumes whatever clip is assigned, without changing the recorded category.
		musicPlayer.Play();
	}

	// 暂停背景音乐
	public virtual void PauseMusic()
	{
		// 是否关闭背景音乐
		if (!SessionManager.GetInstance().IsMusicOn())
		{
			return;
		}
		// When music is switched off, the pause is skipped as well.
		musicPlayer.Pause();
	}

	// 播放音效
	public virtual AudioClip PlaySound(SoundType soundType)
	{
		if (!SessionManager.GetInstance().IsSoundOn())
		{
			return null;
		}
		
		if (soundNames_ == null || soundNames_.Length <= 0)
		{
			return null; // 避免命名错误
		}
		// The enum value is the array index, so an enum value beyond the list length throws
		// IndexOutOfRangeException.
		AudioClip sound = ResourceRouter.LoadAudio(soundNames_[(int)soundType]);
		AudioSource.PlayClipAtPoint(sound, transform.position);
		return sound;
	}
	
	public virtual AudioClip PlaySound(AudioClip currentMusic)
	{
		if (!SessionManager.GetInstance().IsSoundOn())
		{
			return null;
		}
		
		if (soundNames_ == null && soundNames_.Length <= 0)
		{
			return null; // 避免命名错误
		}
		// Plays the given clip instead of a named one; the sound switch still gates it.
		AudioSource.PlayClipAtPoint(currentMusic, transform.position);
		return currentMusic;
	}
}
