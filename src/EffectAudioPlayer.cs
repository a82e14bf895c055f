/*
 * Plays an effect's audio source after an optional delay and keeps it muted while the session's
 * sound setting is off. Awake hands VarDetect the sound check and the mute callback and then
 * updates it once per frame; Start or the WaitToPlay coroutine calls PlayImpl.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EffectAudioPlayer : MonoBehaviour {
	public float delayTime = 0;

	private bool isStart = false;
	private VarDetect varDetect;

	public virtual void Awake() {
		varDetect = new VarDetect(DetectSound, CheckAndClose);
		varDetect.Update();
	}

	public virtual void Update() {
		varDetect.Update();
	}

	/// <summary>
	/// Stays muted unless sound is on and playback has already started.
	/// </summary>
	void CheckAndClose(bool state) {
		bool play = false;
		if (state == true) {
			play = isStart;
		}
		GetComponent<AudioSource>().mute = !play;
	}

	bool DetectSound() {
		return SessionManager.GetInstance().IsSoundOn();
	}
	
	public virtual void Start() {
		if (delayTime <= 0) {
			PlayImpl();
		} else {
			// Muted during the delay so nothing is heard before PlayImpl.
			GetComponent<AudioSource>().mute = true;
			StartCoroutine(WaitToPlay());
		}
	}
	
	public virtual IEnumerator WaitToPlay() {
		yield return new WaitForSeconds(delayTime);
		PlayImpl();
	}
	
	public virtual void PlayImpl() {
		isStart = true;
		if (SessionManager.GetInstance().IsSoundOn()) {
			GetComponent<AudioSource>().mute = false;
		}
	}
}
