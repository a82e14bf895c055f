/*
 * Base for login states: Update calls OnUpdate every frame until StopUpdate clears isUpdate_, and
 * OnEnter and OnExit are empty hooks.
 */
using System;

[System.Serializable]
public class StateAction 
{
	protected bool							isUpdate_;
	
	public StateAction ()
	{
		isUpdate_				= true;
	}

	public virtual void OnEnter ()
	{
			
	}
	
	public virtual void Update ()
	{
		if (isUpdate_)
		{
			OnUpdate();
		}
	}
	
	public virtual void OnUpdate () {}
	public virtual void OnExit () {}
	
	public virtual void StopUpdate ()
	{
		isUpdate_				= false;
	}
}
