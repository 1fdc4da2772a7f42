// Stand-in for the Unity engine (not Unity's code): Transform, keeping parent and children, world and
// local position, rotation and scale consistent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// The setter is internal here, whereas Unity's parent setter is public.
		/// </summary>
		public Transform parent { get { return parent_; } internal set { parent_ = value; } }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized(); } }

		/// <summary>
		/// Internal here, whereas Unity exposes lossyScale as a public read-only property.
		/// </summary>
		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = parent_ == null ? new Vector3(1, 1, 1) : parent_.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if (parent_ == null) return localPos;
				Vector3 s = parent_.lossyScale;
				return parent_.position + parent_.rotation * new Vector3(localPos.x * s.x, localPos.y * s.y, localPos.z * s.z);
			}
			set
			{
				if (parent_ == null) { localPos = value; return; }
				Vector3 s = parent_.lossyScale;
				Vector3 v = Quaternion.Inverse(parent_.rotation) * (value - parent_.position);
				localPos = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRot : parent_.rotation * localRot; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value.Normalized(); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		/// <summary>Moves in local space.</summary>
		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		/// <summary>Turns about the local axes, in degrees.</summary>
		public void Rotate(Vector3 eulers) { localRotation = localRot * Quaternion.Euler(eulers); }

		public void LookAt(Transform target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target.position - position, worldUp); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }

		/// <summary>Keeps the world position, rotation and scale.</summary>
		public void SetParent(Transform newParent)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (parent_ != null) parent_.children.Remove(this);
			parent_ = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
				Vector3 s = newParent.lossyScale;
				localScale = new Vector3(scale.x / s.x, scale.y / s.y, scale.z / s.z);
			}
			else localScale = scale;
			position = pos;
			rotation = rot;
		}

		/// <summary>A direct child by name, active or not.</summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
	}
}
