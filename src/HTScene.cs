/*
 * Base scene record holding a level name and a load-direct flag, with empty load and unload hooks
 * that HTSceneManager calls around each level change and subclasses override.
 */
using System;
using UnityEngine;

[Serializable]
public class HTScene 
{
	protected string name_;
	
	protected bool isLoadDirect_;
	
	/// <summary>
	/// Subclasses that build their own name override this; the base version only logs an error.
	/// </summary>
	public virtual void Init()
	{
		Debug.LogError("this method is for inheriting");
	}
	
	/// <summary>
	/// isLoadDirect decides whether HTSceneManager.LoadScene loads this level at once or goes to
	/// the Loading level first.
	/// </summary>
	public virtual void Init (string name, bool isLoadDirect)
	{
		name_ = name;
		isLoadDirect_ = isLoadDirect;
	}
	
	public virtual void Init( string name )
	{
		Init (name, false);
	}
	
	public virtual string GetName()
	{
		return name_;
	}
	
	public virtual void OnPreLoad()
	{

	}
	
	public virtual void OnPostLoad (HTScene lastScene)
	{

    }
	
	public virtual void OnPreUnLoad (HTScene nextScene)
	{

	}
	
	public virtual void OnPostUnLoad()
	{

	}
	
	public virtual bool IsLoadDirect ()
	{
		return isLoadDirect_;
	}
}
