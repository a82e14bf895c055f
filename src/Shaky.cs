using System.Collections;
using UnityEngine;

public class Shaky : MonoBehaviour
{
	// amount to shake view
	public float jiggleAmt;

	// movement modifer
	private float waveMove_;
	private float orignY_;
	private float orignX_;
	public float waveSpeed_ = 0.5f;
	public float waveRange_ = 0.5f;

	public void Start()
	{
		orignY_ = transform.position.y;
		orignX_ = transform.localEulerAngles.x;
	}

	public void Update()
	{
		// Real time since startup is used, so the rocking keeps going when the time scale is
		// changed; the result swings between plus and minus waveRange_.
		waveMove_ = Mathf.Sin(Time.realtimeSinceStartup * waveSpeed_) * waveRange_;
		Vector3 angles = transform.localEulerAngles;
		// The offset is applied to the starting angle each frame, so the tilt stays within waveRange_.
		angles.x = orignX_ + waveMove_;
		transform.localEulerAngles = angles;
	}

	public IEnumerator jiggleCam(float amt, float duration)
	{
		jiggleAmt = amt;
		yield return new WaitForSeconds(duration);
		jiggleAmt = 0;
	}
}
