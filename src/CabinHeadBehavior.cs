/*
 * Switches cloud and sky to their night materials and sets the 3D camera background to the night
 * colour when the local hour is before 6 or after 18. So 18:59 still counts as day and 19:00 as
 * night.
 */
using System;
using UnityEngine;

[Serializable]
public class CabinHeadBehavior : MonoBehaviour
{
	public Renderer cloudRenderer;
	public Material cloudNightMat;
	public Renderer skyRenderer;
	public Material skyNightMat;
	public Color nightBgColor;
	
	
	public virtual void Start ()
	{
		DateTime now = DateTime.Now;
		if (6>now.Hour || now.Hour>18) {
			cloudRenderer.material = cloudNightMat;
			skyRenderer.material = skyNightMat;
			Camera camera = UIManager.GetInstance().camera3D_;
			if (camera != null) {
				camera.backgroundColor = nightBgColor;
			}
		}
	}
	
	public virtual void Main() {}
}
