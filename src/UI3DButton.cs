/*
 * Swaps a renderer's material while pressed and restores the material cached in Start on release,
 * unless the component is disabled.
 */
using UnityEngine;

public class UI3DButton : MonoBehaviour 
{
	
	
	public Renderer targetRenderer;
	
	public Material pressedMat;
	public Material originMat;
	
	public virtual void Start()
	{
		originMat = targetRenderer.material;
	}
	
	public virtual void OnPress(bool isPressed)
	{
		if(!enabled)
			return;
		
		if(!isPressed)
		{
			targetRenderer.material = originMat;
		}
		else
		{
			targetRenderer.material = pressedMat;
		}
	}
	
}
