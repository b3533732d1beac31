// Stands in for Unity's Transform: the parent/child hierarchy and position/rotation/scale math
// (local and world). Not a renderer.
using System.Collections;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		internal virtual Vector3 LocalPos { get => localPos; set => localPos = value; }
		internal virtual Vector3 LocalScale { get => localScl; set => localScl = value; }

		internal virtual void CopyFrom(Transform s) { localPos = s.localPos; localRot = s.localRot; localScl = s.localScl; }

		public Vector3 localPosition { get => LocalPos; set => LocalPos = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localScale { get => LocalScale; set => LocalScale = value; }
		public Vector3 position
		{
			get => parentT == null ? LocalPos : parentT.TransformPoint(LocalPos);
			set => LocalPos = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRot : parentT.rotation * localRot;
			set => localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 lossyScale => parentT == null ? LocalScale : Vector3.Scale(parentT.lossyScale, LocalScale);

		public Vector3 TransformPoint(Vector3 p)
		{
			var inParent = LocalPos + localRot * Vector3.Scale(LocalScale, p);
			return parentT == null ? inParent : parentT.TransformPoint(inParent);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			var s = LocalScale;
			var q = Quaternion.Inverse(localRot) * (p - LocalPos);
			return new Vector3(s.x != 0 ? q.x / s.x : 0, s.y != 0 ? q.y / s.y : 0, s.z != 0 ? q.z / s.z : 0);
		}

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public Transform root => parentT == null ? this : parentT.root;
		public Transform GetChild(int index) => children[index];
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays) => Engine.SetParent(this, p, worldPositionStays);
		public bool IsChildOf(Transform p) => this == p || (parentT != null && parentT.IsChildOf(p));

		List<Transform> Siblings => parentT != null ? parentT.children : null;
		public void SetSiblingIndex(int index)
		{
			var s = Siblings;
			// An object with no parent is left where it is here, while Unity reorders it among the
			// scene's root objects.
			if (s == null) return;
			s.Remove(this);
			s.Insert(Mathf.Clamp(index, 0, s.Count), this);
		}
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		/// <summary>Finds a child by name or "a/b" path (inactive children included).</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		/// <summary>
		/// Iterating a copied list visits every original child, even if children are reparented
		/// inside the foreach. Unity's enumerator reads by index as it goes and skips some in that
		/// case.
		/// </summary>
		public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
	}
}
