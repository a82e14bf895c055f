/*
 * Loads under its own name, and as soon as it has loaded asks the scene manager to load the target
 * scene.
 */
using System;
using UnityEngine;

[Serializable]
public class HTTransitScene : HTScene
{
	private HTScene targetScene_;
	
	public virtual void Init (string name, HTScene targetScene)
	{
		base.Init (name);
		targetScene_ = targetScene;
	}
	
	public override void OnPostLoad (HTScene lastScene)
	{
		HTSceneManager.GetInstance().LoadScene( targetScene_ );
	}
	
}
