/*
 * Holds one process-wide Quality setting in a static field, starting at High.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour {
	
	public static Quality quality = Quality.High;
	
}
