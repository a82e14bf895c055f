using UnityEngine;

/// <summary>
/// This script disables child objects on Quality settings lower than threshold
/// </summary>

public class DeactivatorOnLowQuality : MonoBehaviour {
	
	/// <summary>
	/// objects will be disabled when QualityManager.quality lower than Threshold  
	/// </summary>
	public Quality qualityThreshhold = Quality.High;
	
	/// <summary>
	/// Runs once at start; quality changes made later do not reactivate or hide anything.
	/// </summary>
	public virtual void Start() {
		if(QualityManager.quality < qualityThreshhold)
			gameObject.SetActiveRecursively(false);
		// Disables only this script, leaving the object's active state as decided above.
		enabled = false;
	}
}
