using UnityEngine;

/// <summary>
/// UI scale of the screen against the 960x640 layout the UI is drawn for: the factor that fits the
/// whole layout on screen (1 on a 960x640 screen, 2 on 1920x1280).
/// </summary>
[System.Serializable]
public class ScreenAdjust : MonoBehaviour
{
	const float DESIGN_WIDTH = 960;
	const float DESIGN_HEIGHT = 640;

	public virtual float GetScale()
	{
		return Mathf.Min(Screen.width / DESIGN_WIDTH, Screen.height / DESIGN_HEIGHT);
	}
}
