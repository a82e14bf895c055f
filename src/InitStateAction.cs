/// <summary>
/// First login state: waits until the load scene has finished loading, then shows the saved
/// notice and server and moves on to the version check.
/// </summary>
[System.Serializable]
public class InitStateAction : StateAction
{
	public override void OnUpdate ()
	{
		HTSceneManager sceneManager		= HTSceneManager.GetInstance();
		if (sceneManager.IsLoadingScene() || !sceneManager.GetCurrentScene().GetName().Equals(HTSceneManager.SCENE_LOAD_SCENE))
		{
			return;
		}
		
		LoginManager.GetInstance().RefreshNotice();
		LoginManager.GetInstance().RefreshServerName();
		LoginManager.GetInstance().UpdateState(LoginState.VersionCheck);
	}
}
