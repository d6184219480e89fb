// Stand-in for Unity's Transform: parent and children in sibling order, local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		private Vector3 localPositionValue = Vector3.zero;
		private Quaternion localRotationValue = Quaternion.identity;
		private Vector3 localScaleValue = Vector3.one;

		internal Transform() { }

		// Takes over another transform's values; for the same object (Transform replaced by RectTransform), also its place.
		internal virtual void CopyFrom(Transform other)
		{
			if (ReferenceEquals(other.owner, owner))
			{
				parentValue = other.parentValue;
				if (parentValue != null) parentValue.children[parentValue.children.IndexOf(other)] = this;
				foreach (var c in other.children) { c.parentValue = this; children.Add(c); }
				other.children.Clear();
			}
			localPosition = other.localPosition;
			localRotationValue = other.localRotationValue;
			localScaleValue = other.localScaleValue;
		}

		internal virtual Vector3 GetLocalPosition() { return localPositionValue; }
		internal virtual void SetLocalPosition(Vector3 value) { localPositionValue = value; }

		public Vector3 localPosition { get { return GetLocalPosition(); } set { SetLocalPosition(value); } }
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
			set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			var s = lossyScale;
			var p = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
		}

		private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentValue)) return;
			for (var a = p; a != null; a = a.parentValue)
				if (ReferenceEquals(a, this)) { Debug.LogError("Cannot set a transform's parent to itself or a child of it."); return; }
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			EngineLoop.ChangeHierarchy(this, () =>
			{
				if (parentValue != null) parentValue.children.Remove(this);
				parentValue = p;
				if (p != null) p.children.Add(this);
			});
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScaleValue = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		public Transform root { get { var t = this; while (t.parentValue != null) t = t.parentValue; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// A child by name, or a descendant by path ("A/B"); inactive ones included. Below a blank, an absent one is made blank.
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.children)
					if (c.gameObject.name == part && !c.gameObject.destroyed) { next = c; break; }
				if (next == null && t.gameObject.blank)
				{
					var go = new GameObject(part, t.gameObject.asset);
					go.blank = true;
					go.AddComponent(typeof(RectTransform));
					go.transform.parentValue = t;
					t.children.Add(go.transform);
					next = go.transform;
				}
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		/// <summary>
		/// A root gives 0 here and cannot be moved; in Unity it has an index among the scene's root
		/// objects, and SetSiblingIndex reorders them.
		/// </summary>
		public int GetSiblingIndex() { return parentValue == null ? 0 : parentValue.children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if (parentValue == null) return;
			var list = parentValue.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		/// <summary>
		/// Walks a copy, so children added or removed during a loop are not seen; Unity's
		/// enumerator reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
