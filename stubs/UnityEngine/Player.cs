// Stand-in for the Unity engine: the player loop (frames, messages, coroutines, destruction, level loads).
// Player is this stand-in's own class: the start program and the tests drive frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Runs frames, holds the scene table and the objects of the scene.</summary>
	public static class Player
	{
		/// <summary>Level name -> the game's script types the level carries (one placeholder object each).</summary>
		public static Dictionary<string, Type[]> Scenes = new Dictionary<string, Type[]>();

		/// <summary>Prefab path -> the game's script types the prefab carries beyond what its placeholder makes on demand.</summary>
		public static Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>();

		internal static readonly List<GameObject> objects_ = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts_ = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> starts_ = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines_ = new List<Coroutine>();
		internal static readonly List<(Object obj, float time)> destroys_ = new List<(Object, float)>();
		internal static readonly List<Component> placed_ = new List<Component>();
		static readonly List<(string level, AsyncOperation op)> loads_ = new List<(string, AsyncOperation)>();
		static readonly List<Type> filling_ = new List<Type>();
		internal static int mainThread_ = Environment.CurrentManagedThreadId;

		/// <summary>The root objects of the scene.</summary>
		public static IEnumerable<GameObject> Roots => objects_.Where(g => !g.destroyed_ && g.transform.parent_ == null).ToArray();

		/// <summary>One frame: time, level loads, Start, trigger contacts, Update, coroutines, LateUpdate, end-of-frame destruction.</summary>
		public static void Frame(float deltaTime)
		{
			mainThread_ = Environment.CurrentManagedThreadId;
			Time.frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			foreach (var (level, op) in loads_.ToArray())
			{
				loads_.RemoveAt(0);
				LoadLevel(level);
				if (op != null) op.isDone = true;
			}
			while (starts_.Count > 0)
			{
				MonoBehaviour[] list = starts_.ToArray();
				starts_.Clear();
				foreach (MonoBehaviour m in list)
					if (!m.started_ && m.running_) { m.started_ = true; Call(m, "Start"); }
			}
			Physics.Contacts();
			foreach (MonoBehaviour m in scripts_.ToArray()) if (m.started_ && m.running_) Call(m, "Update");
			foreach (Coroutine c in coroutines_.ToArray()) if (!c.done_ && c.Ready) c.Step();
			coroutines_.RemoveAll(c => c.done_);
			foreach (MonoBehaviour m in scripts_.ToArray()) if (m.started_ && m.running_) Call(m, "LateUpdate");
			for (var due = Due(); due.Length > 0; due = Due())
				foreach (var d in due) { destroys_.Remove(d); DestroyNow(d.obj); }
			objects_.RemoveAll(g => g.destroyed_);
			scripts_.RemoveAll(m => m.destroyed_);
		}

		static (Object obj, float time)[] Due() => destroys_.Where(d => d.time <= Time.time).ToArray();

		/// <summary>Destroys every object and sets time back to 0 (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject g in Roots) DestroyNow(g);
			objects_.Clear(); scripts_.Clear(); starts_.Clear(); coroutines_.Clear(); destroys_.Clear(); placed_.Clear(); loads_.Clear();
			Resources.cache_.Clear();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = "";
			Application.log_ = null;
		}

		internal static void RequestLevel(string level, AsyncOperation op) => loads_.Add((level, op));

		/// <summary>Destroys the roots not kept by DontDestroyOnLoad and places the level's scripts.</summary>
		static void LoadLevel(string level)
		{
			foreach (GameObject g in Roots) if (!g.keep_) DestroyNow(g);
			Application.loadedLevelName = level;
			if (!Scenes.TryGetValue(level, out Type[] types)) Debug.LogError("Level '" + level + "' is not in Player.Scenes");
			var made = new List<Component>();
			foreach (Type t in types ?? Type.EmptyTypes)
				made.Add(new GameObject(t.Name) { placeholder_ = true }.Attach(t));
			placed_.RemoveAll(p => p.destroyed_);
			placed_.AddRange(made);
			foreach (Component c in made) Fill(c);
			foreach (Component c in made) SyncComponent(c);
		}

		/// <summary>Brings every component below root to its state: Awake, OnEnable, OnDisable as the active state says.</summary>
		internal static void Sync(GameObject root)
		{
			foreach (GameObject g in root.Tree())
				foreach (Component c in g.components_.ToArray()) SyncComponent(c);
		}

		internal static void SyncComponent(Component c)
		{
			if (c.destroyed_) return;
			bool live = c.gameObject_.Live;
			if (live && !c.awoken_)
			{
				c.awoken_ = true;
				Call(c, "Awake");
				live = c.gameObject_.Live && !c.destroyed_;
			}
			if (!(c is Behaviour b)) return;
			bool on = live && b.enabled;
			if (on && !b.running_)
			{
				b.running_ = true;
				Call(c, "OnEnable");
				if (c is MonoBehaviour m && !m.started_) starts_.Add(m);
			}
			else if (!on && b.running_)
			{
				b.running_ = false;
				Call(c, "OnDisable");
				if (!live && c is MonoBehaviour m) foreach (Coroutine co in coroutines_) if (co.owner_ == m) co.done_ = true;
			}
		}

		/// <summary>Destroys now: OnDisable and OnDestroy of every component below, then detaches.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is Component comp)
			{
				if (comp is Transform) return;
				Kill(comp);
				comp.gameObject_.components_.Remove(comp);
				return;
			}
			if (!(obj is GameObject g)) { obj.destroyed_ = true; return; }
			List<GameObject> tree = g.Tree();
			foreach (GameObject x in tree)
				foreach (Component c in x.components_.ToArray())
					if (c is Behaviour b && b.running_) { b.running_ = false; Call(c, "OnDisable"); }
			foreach (GameObject x in tree)
			{
				foreach (Component c in x.components_.ToArray()) Kill(c);
				x.destroyed_ = true;
			}
			g.transform.parent_?.children_.Remove(g.transform);
			g.transform.parent_ = null;
		}

		static void Kill(Component c)
		{
			if (c is Behaviour b && b.running_) { b.running_ = false; Call(c, "OnDisable"); }
			if (c.awoken_) Call(c, "OnDestroy");
			c.destroyed_ = true;
			foreach (Coroutine co in coroutines_) if (co.owner_ == c) co.done_ = true;
		}

		// ---- messages by reflection ----

		static readonly Dictionary<(Type, string), MethodInfo[]> methods_ = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>Instance methods of this name with 0 or 1 parameter, private ones and base classes' too, most derived first.</summary>
		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (methods_.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
			return methods_[(type, name)] = list.ToArray();
		}

		/// <summary>Calls a parameterless message; a returned IEnumerator runs as a coroutine.</summary>
		internal static void Call(Component c, string name)
		{
			MethodInfo m = Methods(c.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m != null) Invoke(c, m, null);
		}

		static void Invoke(Component c, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
			if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
		}

		/// <summary>SendMessage to the scripts of these objects.</summary>
		internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in targets.ToArray())
			{
				if (!g || !g.activeInHierarchy) continue;
				foreach (Component c in g.components_.ToArray())
				{
					if (!(c is MonoBehaviour) || c.destroyed_) continue;
					MethodInfo[] ms = Methods(c.GetType(), name);
					MethodInfo none = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
					MethodInfo one = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && Arg(value, m.GetParameters()[0].ParameterType, out _));
					if (one != null && (value != null || none == null))
					{
						Arg(value, one.GetParameters()[0].ParameterType, out object arg);
						Invoke(c, one, new[] { arg });
					}
					else if (none != null) Invoke(c, none, null);
					else continue;
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static bool Arg(object value, Type type, out object arg)
		{
			arg = value;
			if (value == null) { arg = type.IsValueType ? Activator.CreateInstance(type) : null; return true; }
			if (type.IsInstanceOfType(value)) return true;
			try { arg = type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type); return true; }
			catch (Exception) { return false; }
		}

		internal static Type TypeNamed(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));

		// ---- serialized fields: copies and placeholders ----

		static readonly Dictionary<Type, FieldInfo[]> fields_ = new Dictionary<Type, FieldInfo[]>();

		/// <summary>Fields the engine serializes: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
		static FieldInfo[] Fields(Type type)
		{
			if (fields_.TryGetValue(type, out FieldInfo[] found)) return found;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized && Serializable(f.FieldType)));
			return fields_[type] = list.ToArray();
		}

		/// <summary>Types the engine serializes: plain values, strings, engine objects, arrays and List of them, [Serializable] classes.</summary>
		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || (t.Namespace ?? "").StartsWith("System")) return false;
			return t.IsValueType || t.IsSerializable;
		}

		/// <summary>Copies the serialized fields of a component to its copy; engine objects in the copied tree map to their copies.</summary>
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map, depth));
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case string _: return v;
				case Array a:
					Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth), i);
					return na;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) nl.Add(Copy(x, map, depth));
					return nl;
			}
			if (v.GetType().IsValueType || depth > 7) return v;
			Type t = v.GetType();
			object n = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, n, map, depth + 1);
			return n;
		}

		/// <summary>Copies an object tree without messages; components are paired with their copies.</summary>
		internal static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, activeSelf_ = src.activeSelf_, placeholder_ = src.placeholder_ };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			if (parent != null) { g.transform.parent_ = parent; parent.children_.Add(g.transform); }
			foreach (Component c in src.components_)
				if (!(c is Transform))
				{
					Component n = g.Attach(c.GetType());
					map[c] = n;
					pairs.Add((c, n));
				}
			foreach (Transform child in src.transform.children_) Clone(child.gameObject, g.transform, map, pairs);
			return g;
		}

		/// <summary>
		/// Stands in for the prefab and the inspector: each null serialized engine-object field of a script on a placeholder
		/// gets the placed script of the level (if the field's type is one), else a placeholder child named after the field,
		/// or a blank asset; null arrays and lists become empty; empty slots of engine-object arrays get children too.
		/// The fields of [Serializable] classes the script holds are filled the same way. Then the script's Reset sets its
		/// inspector defaults, as the editor does when a script is added to a prefab.
		/// </summary>
		internal static void Fill(Component c)
		{
			Type type = c.GetType();
			if (filling_.Contains(type) || filling_.Count > 4) return;
			filling_.Add(type);
			try { FillFields(c, c, 0); Call(c, "Reset"); }
			finally { filling_.Remove(type); }
		}

		static void FillFields(Component c, object target, int depth)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(target);
				if (ft.IsArray)
				{
					// A missing inspector array stands as one empty slot, filled like the others; one of engine objects as
					// five (scripts index fixed rows of them, e.g. a podium's three, a dialog's five).
					if (v == null) f.SetValue(target, v = Array.CreateInstance(ft.GetElementType(), typeof(Object).IsAssignableFrom(ft.GetElementType()) ? 5 : 1));
					for (int i = 0; i < ((Array)v).Length; i++)
					{
						if (((Array)v).GetValue(i) == null) ((Array)v).SetValue(((Array)v).Length > 1 ? Ordinal(Make(c, ft.GetElementType(), f.Name + i), i) : Make(c, ft.GetElementType(), f.Name + i), i);
						FillPlain(c, ((Array)v).GetValue(i), depth);
					}
				}
				else if (ft.IsGenericType)
				{
					// A list of values left empty stands as one default value, as an array's one slot (a route's point).
					if (v == null) f.SetValue(target, v = Activator.CreateInstance(ft));
					if (v is IList l && l.Count == 0 && ft.GetGenericArguments()[0].IsValueType) l.Add(Activator.CreateInstance(ft.GetGenericArguments()[0]));
				}
				else
				{
					if (v == null) f.SetValue(target, v = ft == typeof(AnimationCurve) ? new AnimationCurve() : Make(c, ft, f.Name));
					FillPlain(c, v, depth);
				}
			}
		}

		/// <summary>A table sized to an enum lists one entry per value in order: slot i's enum fields take the i-th value.
		/// A lone entry is no table: it keeps what its constructor set (a sail type is of the sail kind).</summary>
		static object Ordinal(object slot, int i)
		{
			if (slot == null || slot is Object) return slot;
			foreach (FieldInfo f in Fields(slot.GetType()))
				if (f.FieldType.IsEnum && i < Enum.GetValues(f.FieldType).Length) f.SetValue(slot, Enum.GetValues(f.FieldType).GetValue(i));
			return slot;
		}

		static void FillPlain(Component c, object v, int depth)
		{
			if (v != null && !(v is Object) && !(v is string) && !v.GetType().IsValueType && depth < 3) FillFields(c, v, depth + 1);
		}

		static object Make(Component owner, Type t, string name)
		{
			if (!typeof(Object).IsAssignableFrom(t)) return Plain(t, 0);
			if (t.IsAbstract) return null;
			if (t == typeof(GameObject)) return owner.transform.Find(name).gameObject;
			if (t == typeof(Transform)) return owner.transform.Find(name);
			if (!typeof(Component).IsAssignableFrom(t)) return Resources.Blank(t, name);
			Component placed = t == typeof(MonoBehaviour) || t.Assembly == typeof(Object).Assembly ? null
				: placed_.LastOrDefault(p => !p.destroyed_ && t.IsInstanceOfType(p));
			return placed ?? (filling_.Contains(t) ? null : owner.transform.Find(name).gameObject.GetComponent(t));
		}
		/// <summary>As the engine's serializer leaves them: a text is empty, a [Serializable] class is made with its texts empty;
		/// its arrays are left for FillFields, which gives them slots as the script's own (a sailor page's partner icons, a
		/// battle scene's route pair), except arrays of plain data nested deeper, which are empty.</summary>
		static object Plain(Type t, int depth)
		{
			if (t == typeof(string)) return string.Empty;
			if (t.IsValueType || t.IsAbstract || depth > 3 || !Serializable(t) || t.GetConstructor(Type.EmptyTypes) == null) return null;
			object made = Activator.CreateInstance(t);
			foreach (FieldInfo f in Fields(t))
				if (f.GetValue(made) == null && f.FieldType.IsArray)
				{
					if (depth > 0 && !typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())) f.SetValue(made, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
				else if (f.GetValue(made) == null && !typeof(Object).IsAssignableFrom(f.FieldType) && !f.FieldType.IsGenericType)
					f.SetValue(made, Plain(f.FieldType, depth + 1));
			return made;
		}
	}

	/// <summary>Game time; it follows Player.Frame.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}
}
