/*
 * Switches from the loading scene to the wait scene. It calls both scenes' pre-hooks, loads the
 * next level asynchronously and mirrors its progress on the slider. When the load is done, it
 * calls the post-hooks and LoadFinished. This object and the random character model survive the
 * level load through DontDestroyOnLoad, then stay for one more second before both are destroyed
 * and unused assets are unloaded.
 */
using Holoville.HOTween.Plugins;
using UnityEngine;
using System;

[Serializable]
public class LoadingSync : MonoBehaviour
{
	
	AsyncOperation loadValue_;

    public GameObject ProgressBar;
    public Transform hintLabel;
	public GameObject modelObj;
	
	private UISlider slider_;
	private HTScene curScene_;
	private HTScene nextScene_;
	
	private LoadingState state_;
	private float stayTime_;

	// Use this for initialization
	public virtual void Start ()
	{
		slider_ = (UISlider)ProgressBar.GetComponent(typeof(UISlider));
		
		// The loading flag is set before the loading and wait scenes are fetched from the manager.
		HTSceneManager.GetInstance().SetLoadingScene(true);
		curScene_ = HTSceneManager.GetInstance().GetLoadingScene();
		nextScene_ = HTSceneManager.GetInstance().GetWaitScene();
		
		curScene_.OnPreUnLoad(nextScene_);
		nextScene_.OnPreLoad();
		
		loadValue_ = Application.LoadLevelAsync(nextScene_.GetName());
		DontDestroyOnLoad(this.gameObject);
		state_ = LoadingState.loading;
		
		stayTime_ = 0;

		NGUIUtility.SetLabelText(HintManager.GetInstance().GetRandomHint(),
		                         hintLabel);
		
		HTUtility.ClearChildren(modelObj);
		GameObject character = LoadingCharacterFactory.GetInstance().GetRandomModel();
		character = HTUtility.BuildPrefab(character, modelObj.transform);
		HTUtility.ChangeLayer(character, "loadinggui", true);
		// modelObj gets its own DontDestroyOnLoad, and Update destroys it separately.
		DontDestroyOnLoad(modelObj);
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		LoadingState state = state_;
		if (state == LoadingState.loading) {
			// AsyncOperation progress runs from 0 to 1 and feeds the slider directly.
			slider_.sliderValue = loadValue_.progress;
			if (loadValue_.isDone) {
				curScene_.OnPostUnLoad();
				nextScene_.OnPostLoad(curScene_);
				HTSceneManager.GetInstance().LoadFinished();
				
				state_ = LoadingState.loaded;
			}
		} else if (state == LoadingState.loaded) {
			stayTime_ += Time.deltaTime;
			// The timer adds frame time only after the load finishes, so the panel stays at least
			// one second after the scene is ready.
			if (stayTime_ >= 1.0f) {//stay 1 second.
				Destroy(this.gameObject);
				Destroy(modelObj);

				UIManager.GetInstance().UnloadUnusedAssets();
			}
		}
	}
}
