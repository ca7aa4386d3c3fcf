// Stand-in for the Unity engine (the host, not rebuilt): the transform hierarchy, world and local
// poses, child lookup.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		internal void CopyPose(Transform t) { localPos = t.localPos; localRot = t.localRot; localScl = t.localScl; }
		/// <summary>Attaches without keeping the world pose (used while cloning).</summary>
		internal void SetParentRaw(Transform p)
		{
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 lossyScale
		{
			get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
		}
		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPos, localRot, localScl);
				return parentT == null ? local : parentT.localToWorldMatrix * local;
			}
		}
		/// <summary>
		/// Scales by the lossy scale and then rotates, so a rotated child under a non-uniformly
		/// scaled parent can land elsewhere than in Unity, which applies the full local-to-world
		/// matrix.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 v) { position += rotation * v; }
		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray()) c.parent = null;
		}
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
