// Stand-in for the Unity engine: the base of every engine object (name, copies, destruction, "null" once destroyed).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Base of every engine object; compares equal to null once destroyed.</summary>
	public class Object
	{
		internal bool destroyed_;
		string name_ = "";

		public virtual string name { get => name_; set => name_ = value; }

		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed_;
		public override string ToString() => name + " (" + GetType().Name + ")";

		/// <summary>
		/// Copies an object. A GameObject (or a component's GameObject) is copied with its children and its components'
		/// serialized fields; references inside the copied tree point at the copies. The copy is a root object.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (original is GameObject || original is Component)
			{
				GameObject src = original as GameObject ?? ((Component)original).gameObject;
				var map = new Dictionary<Object, Object>();
				var pairs = new List<(Component, Component)>();
				GameObject copy = Player.Clone(src, null, map, pairs);
				copy.name = src.name + "(Clone)";
				copy.transform.localPosition = src.transform.position;
				copy.transform.localRotation = src.transform.rotation;
				foreach (var (from, to) in pairs) Player.CopyFields(from, to, map);
				Player.Sync(copy);
				return map[original];
			}
			var asset = (Object)original.MemberwiseClone();
			asset.name = original.name + "(Clone)";
			return asset;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}

		/// <summary>Destroys the object at the end of the frame (or t seconds later).</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj) Player.destroys_.Add((obj, Time.time + t));
		}

		public static void DestroyObject(Object obj, float t = 0) => Destroy(obj, t);

		public static void DestroyImmediate(Object obj) => Player.DestroyNow(obj);

		/// <summary>Keeps the object's root through level loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g == null) return;
			Transform t = g.transform;
			while (t.parent_ != null) t = t.parent_;
			t.gameObject.keep_ = true;
		}

		/// <summary>The first active component of the type in the scene.</summary>
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

		public static Object[] FindObjectsOfType(Type type) =>
			Player.objects_.Where(g => !g.destroyed_ && g.activeInHierarchy)
				.SelectMany(g => g.components_).Where(type.IsInstanceOfType).ToArray();
	}

	/// <summary>Marks a private field as serialized (copied by Instantiate, filled on placeholders).</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
