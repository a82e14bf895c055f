// Replacement for iTween: MoveTo along a path and FadeTo of an alpha, each run over the engine's frames by an
// iTween component added to the moved object; and iTweenPath, named node lists set up in a scene. Only the
// arguments the game passes are read: path, time, looptype (none, loop, pingPong), orienttopath, oncomplete,
// oncompletetarget, alpha; every ease is linear.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private static readonly List<iTween> running_ = new List<iTween>();

	private Hashtable args_;
	private bool isFade_;
	private float time_;
	private float elapsed_;
	private string loopType_;
	private bool paused_;
	private Vector3[] path_;
	private float[] lengths_;
	private Renderer[] renderers_;
	private float[] startAlphas_;

	/// <summary>
	/// Pairs of name and value; names are not case-sensitive.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i].ToString().ToLower()] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Moves target along args["path"] in args["time"] seconds.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().Begin(args, false);
	}

	/// <summary>
	/// Fades the alpha of target's renderers (and its children's) to args["alpha"] in args["time"] seconds.
	/// </summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().Begin(args, true);
	}

	/// <summary>
	/// Ends every tween on target at once, without its oncomplete.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.End();
	}

	public static void Pause()
	{
		foreach (iTween tween in running_) tween.paused_ = true;
	}

	public static void Resume()
	{
		foreach (iTween tween in running_) tween.paused_ = false;
	}

	private void Begin(Hashtable args, bool isFade)
	{
		args_ = args;
		isFade_ = isFade;
		time_ = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1;
		loopType_ = args.ContainsKey("looptype") ? args["looptype"].ToString().ToLower() : "none";
		if (isFade) {
			renderers_ = GetComponentsInChildren<Renderer>();
			startAlphas_ = new float[renderers_.Length];
			for (int i = 0; i < renderers_.Length; ++i)
				startAlphas_[i] = renderers_[i].material != null ? renderers_[i].material.color.a : 1;
		} else {
			path_ = (Vector3[])args["path"];
			lengths_ = new float[path_.Length];
			for (int i = 1; i < path_.Length; ++i) lengths_[i] = lengths_[i - 1] + (path_[i] - path_[i - 1]).magnitude;
		}
		running_.Add(this);
	}

	public virtual void Update()
	{
		if (paused_ || args_ == null) return;
		elapsed_ += Time.deltaTime;
		float p = time_ > 0 ? elapsed_ / time_ : 1;
		bool done = false;
		if (loopType_ == "loop") p = p % 1;
		else if (loopType_ == "pingpong") { p = p % 2; if (p > 1) p = 2 - p; }
		else if (p >= 1) { p = 1; done = true; }
		Apply(p);
		if (done) {
			Hashtable args = args_;
			End();
			if (args.ContainsKey("oncomplete")) {
				GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void Apply(float p)
	{
		if (isFade_) {
			float alpha = System.Convert.ToSingle(args_["alpha"]);
			for (int i = 0; i < renderers_.Length; ++i) {
				Material material = renderers_[i].material;
				if (material == null) continue;
				Color color = material.color;
				color.a = startAlphas_[i] + (alpha - startAlphas_[i]) * p;
				material.color = color;
			}
			return;
		}
		Vector3 position = PointAt(p);
		if (args_.ContainsKey("orienttopath") && (bool)args_["orienttopath"]) {
			Vector3 ahead = PointAt(Mathf.Min(p + 0.01f, 1));
			if ((ahead - position).magnitude > 0.0001f) transform.LookAt(ahead);
		}
		transform.position = position;
	}

	/// <summary>
	/// The point at fraction p of the path's length.
	/// </summary>
	private Vector3 PointAt(float p)
	{
		float distance = lengths_[lengths_.Length - 1] * p;
		for (int i = 1; i < path_.Length; ++i) {
			if (distance <= lengths_[i]) {
				float span = lengths_[i] - lengths_[i - 1];
				float t = span > 0 ? (distance - lengths_[i - 1]) / span : 1;
				return path_[i - 1] + (path_[i] - path_[i - 1]) * t;
			}
		}
		return path_[path_.Length - 1];
	}

	private void End()
	{
		running_.Remove(this);
		args_ = null;
		Destroy(this);
	}

	public virtual void OnDestroy()
	{
		running_.Remove(this);
	}
}
