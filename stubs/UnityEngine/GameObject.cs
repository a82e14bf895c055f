// Stand-in for the Unity engine: a scene object holding a Transform and components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>A scene object: a Transform, components, an active state.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components_ = new List<Component>();
		internal bool activeSelf_ = true;
		/// <summary>Lives in the scene (false for the templates that Resources.Load gives).</summary>
		internal bool scene_;
		/// <summary>Stands in for a missing prefab: missing components and children are made on demand.</summary>
		internal bool placeholder_;
		internal bool keep_;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool scene)
		{
			this.name = name;
			scene_ = scene;
			transform = (Transform)Attach(typeof(Transform));
			if (scene) Player.objects_.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => activeSelf_;
		public bool activeInHierarchy => activeSelf_ && (transform.parent_ == null || transform.parent_.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		internal bool Live => scene_ && !destroyed_ && activeInHierarchy;

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			activeSelf_ = value;
			Player.Sync(this);
		}

		/// <summary>Sets the active state of the object and all its descendants.</summary>
		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject g in Tree()) g.activeSelf_ = state;
			Player.Sync(this);
		}

		/// <summary>This object and all its descendants, parents first.</summary>
		internal List<GameObject> Tree()
		{
			var list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform c in list[i].transform.children_) list.Add(c.gameObject);
			return list;
		}

		public bool CompareTag(string tag) => this.tag == tag;

		/// <summary>The active object with this name, or at this path ("a/b", "/root/child").</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject g in Player.objects_.ToArray())
			{
				if (g.destroyed_ || g.name != parts[0] || (name.StartsWith("/") && g.transform.parent_ != null)) continue;
				Transform t = g.transform;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.children_.FirstOrDefault(c => c.name == parts[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		/// <summary>Makes the component and puts it on this object, without any message.</summary>
		internal Component Attach(Type type)
		{
			var c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			c.gameObject_ = this;
			components_.Add(c);
			type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(c, null);
			if (scene_ && c is MonoBehaviour m) Player.scripts_.Add(m);
			return c;
		}

		/// <summary>
		/// Adds a component; on a placeholder its serialized fields are filled, and a script that takes trigger contacts
		/// (OnTriggerEnter) gets the collider its prefab carries; Awake/OnEnable run if the object is active.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			Component c = Attach(componentType);
			if (placeholder_) Player.Fill(c);
			if (placeholder_ && c is MonoBehaviour && Player.Methods(componentType, "OnTriggerEnter").Length > 0) _ = collider;
			Player.SyncComponent(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		static bool Addable(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Transform);

		/// <summary>The first component of the type; on a placeholder a missing one is added.</summary>
		public Component GetComponent(Type type)
		{
			Component c = components_.FirstOrDefault(type.IsInstanceOfType);
			return c == null && placeholder_ && Addable(type) ? AddComponent(type) : c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		/// <summary>
		/// The component whose type, or a base type of it, has this name. A placeholder lacking it gets it added; a prefab
		/// named after a kind of that script (prefab "Closed", script "CabinBehavior": ClosedCabinBehavior) gets that kind,
		/// as it carries it.
		/// </summary>
		public Component GetComponent(string type)
		{
			Component c = components_.FirstOrDefault(x => { for (Type t = x.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true; return false; });
			if (c != null || !placeholder_) return c;
			Type t = Player.TypeNamed(type);
			Type kind = t == null ? null : Player.TypeNamed(name.Replace("(Clone)", "") + type);
			if (kind != null && t.IsAssignableFrom(kind)) t = kind;
			return t != null && Addable(t) ? AddComponent(t) : null;
		}

		public Component[] GetComponents(Type type) => components_.Where(type.IsInstanceOfType).ToArray();
		public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();

		/// <summary>The first component of the type on this active object or an active descendant.</summary>
		public Component GetComponentInChildren(Type type)
		{
			Component c = GetComponentsInChildren(type).FirstOrDefault();
			return c == null && placeholder_ && Addable(type) ? AddComponent(type) : c;
		}

		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
			Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components_).Where(type.IsInstanceOfType).ToArray();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
			GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();

		public Renderer renderer => GetComponent<Renderer>();
		/// <summary>On a placeholder a missing collider is added as a box (a bare Collider cannot be added).</summary>
		public Collider collider => GetComponents<Collider>().FirstOrDefault() ?? (placeholder_ ? AddComponent<BoxCollider>() : null);
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

		/// <summary>Calls the method on every script of this object (private ones too), with 0 or 1 argument.</summary>
		public void SendMessage(string methodName) => Player.Send(new[] { this }, methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Player.Send(new[] { this }, methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => Player.Send(new[] { this }, methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Player.Send(new[] { this }, methodName, value, options);

		/// <summary>SendMessage to this object and all its descendants.</summary>
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			Player.Send(Tree(), methodName, value, options);

		/// <summary>SendMessage to this object and all its ancestors.</summary>
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			var list = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent_) list.Add(t.gameObject);
			Player.Send(list, methodName, value, options);
		}
	}
}
