/*
 * Switches between a scene camera and a ship camera: Awake leaves only the scene camera active,
 * and SetToShip swaps to the ship camera, doing nothing if it is already active.
 */
using UnityEngine;
using System;

[Serializable]
public class CameraSwitch:MonoBehaviour
{
	//camera
	public GameObject sceneCamera;	//camera
	public GameObject shipCamera;	//camera
	
	public virtual void Awake()
	{
		shipCamera.SetActiveRecursively(false);
		sceneCamera.SetActiveRecursively(true);
	}

	public virtual void SetToShip()
	{
		if(shipCamera.active == true) return;
			
		shipCamera.SetActiveRecursively(true);
		
		sceneCamera.SetActiveRecursively(false);
	}
	
	public virtual void Update(){}
	
}
