// Replacement for the spline add-on: a path of Vector3 keys over time (SplineV), a straight interpolation
// helper and a cubic Bezier curve. Keys are joined by straight lines.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A path through Vector3 keys, each at a time; sampling between two keys goes along the line joining them.
/// </summary>
public class SplineV
{
	public enum SampleType { Absolute, linear }

	private readonly List<float> times_ = new List<float>();
	private readonly List<Vector3> values_ = new List<Vector3>();
	private float magnitude_ = -1;

	/// <summary>
	/// True once the path has a key.
	/// </summary>
	public bool isValid { get { return times_.Count > 0; } }

	public float endTime { get { return times_[times_.Count - 1]; } }

	public Vector3 end { get { return values_[values_.Count - 1]; } }

	/// <summary>
	/// Adds a key, kept in time order.
	/// </summary>
	public virtual void AddKey(float time, Vector3 value)
	{
		int index = times_.Count;
		while (index > 0 && times_[index - 1] > time) --index;
		times_.Insert(index, time);
		values_.Insert(index, value);
		magnitude_ = -1;
	}

	/// <summary>
	/// The point at time; times before the first key or after the last give that key.
	/// </summary>
	public virtual Vector3 Sample(float time, SampleType type)
	{
		if (time <= times_[0]) return values_[0];
		for (int i = 1; i < times_.Count; ++i) {
			if (time <= times_[i]) {
				float span = times_[i] - times_[i - 1];
				float t = span > 0 ? (time - times_[i - 1]) / span : 1;
				return values_[i - 1] + (values_[i] - values_[i - 1]) * t;
			}
		}
		return end;
	}

	/// <summary>
	/// Measures the length of the path through its keys.
	/// </summary>
	public virtual float CalMagnitude()
	{
		float length = 0;
		for (int i = 1; i < values_.Count; ++i) length += (values_[i] - values_[i - 1]).magnitude;
		magnitude_ = length;
		return length;
	}

	/// <summary>
	/// The length of the path, measured when first asked after a change.
	/// </summary>
	public virtual float GetMagnitude()
	{
		return magnitude_ < 0 ? CalMagnitude() : magnitude_;
	}

	/// <summary>
	/// Samples spline at resolution + 1 evenly spread times and keys each point at the distance travelled
	/// along the result, so its time is its length: endTime equals GetMagnitude(). scale is the distance per
	/// unit of the source's time, which the distance keys already hold.
	/// </summary>
	public static SplineV Normalize(SplineV spline, int resolution, float scale)
	{
		SplineV result = new SplineV();
		if (!spline.isValid) return result;
		int count = Mathf.Max(resolution, 1);
		float start = spline.times_[0];
		float span = spline.endTime - start;
		float distance = 0;
		Vector3 last = spline.values_[0];
		for (int i = 0; i <= count; ++i) {
			Vector3 point = spline.Sample(start + span * i / count, SampleType.Absolute);
			distance += (point - last).magnitude;
			result.AddKey(distance, point);
			last = point;
		}
		return result;
	}
}

public static class Interpolation
{
	/// <summary>
	/// From start to end as t goes from 0 to 1.
	/// </summary>
	public static float Linear(float start, float end, float t)
	{
		return start + (end - start) * t;
	}
}

/// <summary>
/// A cubic Bezier curve from p0 to p3 pulled towards p1 and p2.
/// </summary>
public class Bezier
{
	private readonly Vector3 p0_, p1_, p2_, p3_;

	public Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		p0_ = p0;
		p1_ = p1;
		p2_ = p2;
		p3_ = p3;
	}

	/// <summary>
	/// The point at t, from p0 at 0 to p3 at 1 and beyond.
	/// </summary>
	public virtual Vector3 GetPointAtTime(float t)
	{
		t = Mathf.Clamp01(t);
		float u = 1 - t;
		return p0_ * (u * u * u) + p1_ * (3 * u * u * t) + p2_ * (3 * u * t * t) + p3_ * (t * t * t);
	}
}
