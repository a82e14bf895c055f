// Stand-in for the Unity engine: components, scripts (MonoBehaviour) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A part of a GameObject.</summary>
	public class Component : Object
	{
		internal GameObject gameObject_;
		internal bool awoken_;

		public GameObject gameObject => gameObject_;
		public Transform transform => gameObject_?.transform;
		public override string name { get => gameObject_.name; set => gameObject_.name = value; }
		public string tag { get => gameObject_.tag; set => gameObject_.tag = value; }
		public bool CompareTag(string tag) => gameObject_.tag == tag;

		public Renderer renderer => gameObject_.renderer;
		public Collider collider => gameObject_.collider;
		public Animation animation => gameObject_.animation;
		public Camera camera => gameObject_.camera;
		public AudioSource audio => gameObject_.audio;
		public ParticleEmitter particleEmitter => gameObject_.particleEmitter;
		public ParticleSystem particleSystem => gameObject_.particleSystem;

		public Component GetComponent(Type type) => gameObject_.GetComponent(type);
		public T GetComponent<T>() => gameObject_.GetComponent<T>();
		public Component GetComponent(string type) => gameObject_.GetComponent(type);
		public Component[] GetComponents(Type type) => gameObject_.GetComponents(type);
		public T[] GetComponents<T>() => gameObject_.GetComponents<T>();
		public Component GetComponentInChildren(Type type) => gameObject_.GetComponentInChildren(type);
		public T GetComponentInChildren<T>() => gameObject_.GetComponentInChildren<T>();
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObject_.GetComponentsInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject_.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName) => gameObject_.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject_.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject_.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject_.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			gameObject_.BroadcastMessage(methodName, value, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			gameObject_.SendMessageUpwards(methodName, value, options);
	}

	/// <summary>A component that can be enabled and disabled.</summary>
	public class Behaviour : Component
	{
		[SerializeField] bool enabled_ = true;
		/// <summary>Has had OnEnable and not yet OnDisable.</summary>
		internal bool running_;

		public bool enabled
		{
			get => enabled_;
			set { if (enabled_ == value) return; enabled_ = value; Player.SyncComponent(this); }
		}
	}

	/// <summary>Base of every script: messages (Awake, Start, Update ...) are called by name, private ones too.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool started_;

		/// <summary>Runs the routine up to its first yield now, then on later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => StartTagged(routine, null);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartTagged(routine, null);

		/// <summary>Starts the method of this name (0 or 1 argument) as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Player.Methods(GetType(), methodName).FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1));
			return m?.Invoke(this, value == null ? null : new[] { value }) is IEnumerator e ? StartTagged(e, methodName) : null;
		}

		internal Coroutine StartTagged(IEnumerator routine, string tag)
		{
			if (!gameObject_.Live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner_ = this, tag_ = tag };
			co.stack_.Push(routine);
			Player.coroutines_.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(string methodName) => Stop(c => c.tag_ == methodName);
		public void StopCoroutine(IEnumerator routine) => Stop(c => c.stack_.Contains(routine));
		public void StopCoroutine(Coroutine routine) => Stop(c => c == routine);
		public void StopAllCoroutines() => Stop(c => c.tag_ == null || !c.tag_.StartsWith("\0"));

		void Stop(Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in Player.coroutines_) if (c.owner_ == this && which(c)) c.done_ = true;
		}

		/// <summary>Calls the method of this name after time seconds (then every repeatRate seconds if given).</summary>
		public void Invoke(string methodName, float time) => StartTagged(Invoking(methodName, time, -1), "\0" + methodName);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => StartTagged(Invoking(methodName, time, repeatRate), "\0" + methodName);
		public void CancelInvoke() => Stop(c => c.tag_ != null && c.tag_.StartsWith("\0"));
		public void CancelInvoke(string methodName) => Stop(c => c.tag_ == "\0" + methodName);
		public bool IsInvoking(string methodName) => Player.coroutines_.Any(c => c.owner_ == this && !c.done_ && c.tag_ == "\0" + methodName);

		IEnumerator Invoking(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Player.Call(this, methodName);
				if (repeatRate < 0) yield break;
				yield return new WaitForSeconds(repeatRate);
			}
		}

		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>A running coroutine: a stack of routines (a yielded IEnumerator runs nested) and what it waits for.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner_;
		internal string tag_;
		internal readonly Stack<IEnumerator> stack_ = new Stack<IEnumerator>();
		internal bool done_;
		int frame_;
		float until_;
		AsyncOperation op_;
		Coroutine co_;

		internal bool Ready => Time.frameCount >= frame_ && Time.time >= until_ && (op_ == null || op_.isDone) && (co_ == null || co_.done_);

		/// <summary>Runs the routine to its next yield.</summary>
		internal void Step()
		{
			op_ = null;
			co_ = null;
			until_ = 0;
			frame_ = Time.frameCount + 1;
			while (!done_)
			{
				if (stack_.Count == 0) { done_ = true; return; }
				IEnumerator e = stack_.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); done_ = true; return; }
				if (!more) { stack_.Pop(); continue; }
				switch (e.Current)
				{
					case IEnumerator nested: stack_.Push(nested); continue;
					case WaitForSeconds w: until_ = Time.time + w.seconds_; return;
					case AsyncOperation op: op_ = op; return;
					case Coroutine co: co_ = co; return;
					default: return;
				}
			}
		}
	}

	/// <summary>Yielded by a coroutine: resume after this many seconds of game time.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds_;
		public WaitForSeconds(float seconds) { seconds_ = seconds; }
	}

	/// <summary>A level load in progress.</summary>
	public sealed class AsyncOperation
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Only 0 or 1 here, while Unity reports the values in between as the load runs.
		/// </summary>
		public float progress => isDone ? 1 : 0;
	}
}
