/*
 * Scene named "LoadScene" that unloads game modules around its own load and plays main music while
 * shown; its parameterless Init replaces the base one that only logs an error.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadScene : HTScene
{
	public override void Init ()
	{
		base.Init ("LoadScene");
	}
	
	public override void OnPreLoad ()
	{
		base.OnPreLoad ();
		GameModule.PreUnLoad();
	}
	
	public override void OnPostLoad (HTScene lastScene)
	{
		base.OnPostLoad (lastScene);
		GameModule.UnLoad();
		AudioManager.GetInstance().PlayMainMusic();
	}
	
	public override void OnPreUnLoad (HTScene nextScene)
	{
		base.OnPreUnLoad (nextScene);
		AudioManager.GetInstance().PauseMusic();
	}
	
	public override void OnPostUnLoad()
	{
		base.OnPostUnLoad();
	}
	
}
