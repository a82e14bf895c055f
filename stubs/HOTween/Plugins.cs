// Replacement for HOTween: how one field or property of a target is tweened (Holoville.HOTween.Plugins).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	/// <summary>
	/// A property as given to TweenParms.Prop.
	/// </summary>
	internal class PropSpec
	{
		internal readonly string name_;
		internal readonly object value_;
		internal readonly bool isRelative_;

		internal PropSpec(string name, object value, bool isRelative)
		{
			name_ = name;
			value_ = value;
			isRelative_ = isRelative;
		}
	}

	/// <summary>
	/// One field or property of a target with its start and end values.
	/// </summary>
	internal class PropTween
	{
		private MemberInfo member_;
		private object from_;
		private object to_;

		/// <summary>
		/// Reads the start values of specs on target. For a From tween the given values are the start: they are
		/// set now and the present ones become the end. Names the target lacks are skipped.
		/// </summary>
		internal static List<PropTween> Create(object target, List<PropSpec> specs, bool isFrom)
		{
			List<PropTween> list = new List<PropTween>();
			Type type = target.GetType();
			foreach (PropSpec spec in specs) {
				string name = spec.name_;
				// A rotation given as Euler angles tweens the angles, so 720 turns twice.
				if (target is Transform && spec.value_ is Vector3 && (name == "rotation" || name == "localRotation"))
					name = name == "rotation" ? "eulerAngles" : "localEulerAngles";
				MemberInfo member = (MemberInfo)type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance)
					?? type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
				if (member == null) continue;
				PropTween prop = new PropTween { member_ = member };
				Type valueType = member is PropertyInfo pi ? pi.PropertyType : ((FieldInfo)member).FieldType;
				object current = prop.Get(target);
				object given = valueType == typeof(float) || valueType == typeof(int)
					? Convert.ChangeType(spec.value_, valueType) : spec.value_;
				if (spec.isRelative_) given = Lerp(current, given, 1, true);
				prop.from_ = isFrom ? given : current;
				prop.to_ = isFrom ? current : given;
				if (isFrom) prop.Set(target, given);
				list.Add(prop);
			}
			return list;
		}

		internal void Apply(object target, float p)
		{
			Set(target, Lerp(from_, to_, p, false));
		}

		/// <summary>
		/// a + (b - a) * p, or a + b when adding.
		/// </summary>
		private static object Lerp(object a, object b, float p, bool add)
		{
			if (a is float fa) { float fb = (float)b; return add ? fa + fb : fa + (fb - fa) * p; }
			if (a is int ia) { int ib = (int)b; return add ? ia + ib : (int)Math.Round(ia + (ib - ia) * p); }
			if (a is Vector3 va) { Vector3 vb = (Vector3)b; return add ? va + vb : va + (vb - va) * p; }
			if (a is Color ca) {
				Color cb = (Color)b;
				if (add) return new Color(ca.r + cb.r, ca.g + cb.g, ca.b + cb.b, ca.a + cb.a);
				return new Color(ca.r + (cb.r - ca.r) * p, ca.g + (cb.g - ca.g) * p, ca.b + (cb.b - ca.b) * p, ca.a + (cb.a - ca.a) * p);
			}
			if (a is Quaternion qa) return Quaternion.Slerp(qa, (Quaternion)b, p);
			return p < 1 ? a : b;
		}

		private object Get(object target)
		{
			return member_ is PropertyInfo pi ? pi.GetValue(target, null) : ((FieldInfo)member_).GetValue(target);
		}

		private void Set(object target, object value)
		{
			if (member_ is PropertyInfo pi) pi.SetValue(target, value, null);
			else ((FieldInfo)member_).SetValue(target, value);
		}
	}
}
