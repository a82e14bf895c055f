// Stand-in for the Unity engine: position, rotation, scale and the parent/child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each object's local position, rotation and scale and derives the world values by
	/// walking up the parent chain. Changing the parent keeps the world pose and then syncs the
	/// moved subtree's Awake, OnEnable and OnDisable with its new active state. On placeholder
	/// objects, Find and GetChild make any missing children.
	/// </summary>
	public enum Space { World, Self }

	/// <summary>Position, rotation and scale of an object, and its place in the hierarchy.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parent_;
		internal readonly List<Transform> children_ = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting it keeps the world position, rotation and scale (as the engine does).</summary>
		public Transform parent
		{
			get => parent_;
			set
			{
				if (value == parent_) return;
				for (Transform p = value; p != null; p = p.parent_) if (p == this) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				parent_?.children_.Remove(this);
				parent_ = value;
				value?.children_.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				Player.Sync(gameObject);
			}
		}

		public Vector3 position
		{
			get => parent_ == null ? localPosition : parent_.TransformPoint(localPosition);
			set => localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent_ == null ? localRotation : parent_.rotation * localRotation;
			set => localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
		}

		public Vector3 lossyScale => parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 up => rotation * Vector3.up;

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

		public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}

		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

		/// <summary>Turns the object by angle degrees about the axis through its own position.</summary>
		public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle, axis) * rotation;

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public void LookAt(Transform target) => LookAt(target.position);

		public int childCount => children_.Count;
		/// <summary>The child at index; on a placeholder missing children up to it are made (named after their index).</summary>
		public Transform GetChild(int index)
		{
			while (index >= children_.Count && gameObject.placeholder_) Find(children_.Count.ToString());
			return children_[index];
		}
		public IEnumerator GetEnumerator() => children_.ToArray().GetEnumerator();

		/// <summary>The child at the name or path "a/b" (inactive ones too); on a placeholder a missing child is made.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.children_.FirstOrDefault(c => c.name == part);
				if (next == null && t.gameObject.placeholder_)
				{
					var g = new GameObject(part, t.gameObject.scene_) { placeholder_ = true };
					g.transform.parent_ = t;
					t.children_.Add(g.transform);
					next = g.transform;
				}
				if ((t = next) == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) => Find(name);
	}
}
