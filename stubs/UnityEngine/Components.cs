// Stand-in for the Unity engine (not Unity's code): the built-in components the scripts use, kept as
// plain state a test can read back, and Physics.Raycast over box colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		[NonSerialized] Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { name = ""; }

		public Material(Material source)
		{
			name = source.name;
			CopyPropertiesFromMaterial(source);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public void SetColor(string property, Color value) { colors[property] = value; }

		public Color GetColor(string property)
		{
			Color value;
			return colors.TryGetValue(property, out value) ? value : new Color(0, 0, 0, 0);
		}

		public void CopyPropertiesFromMaterial(Material source) { colors = new Dictionary<string, Color>(source.colors); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] own = new Material[0];

		/// <summary>The renderer's own materials; an assigned array is copied in.</summary>
		public Material[] materials
		{
			get { return (Material[])own.Clone(); }
			set { own = value.Select(m => new Material(m)).ToArray(); }
		}

		/// <summary>The materials themselves, shared with every renderer that uses them.</summary>
		public Material[] sharedMaterials
		{
			get { return (Material[])own.Clone(); }
			set { own = (Material[])value.Clone(); }
		}

		public Material material
		{
			// This getter returns the stored material itself. Unity instead clones a shared
			// material on first access, so edits stay on that renderer. The difference shows after
			// sharedMaterials has been set.
			get
			{
				if (own.Length == 0) own = new[] { new Material() };
				return own[0];
			}
			set
			{
				if (own.Length == 0) own = new Material[1];
				own[0] = new Material(value);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public int playCount;
		/// <summary>
		/// Play only counts calls here and plays no sound, unlike Unity.
		/// </summary>
		public void Play() { playCount++; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public int playCount;
		/// <summary>
		/// Play only counts calls here and emits nothing, unlike Unity.
		/// </summary>
		public void Play() { playCount++; }
	}

	public class Animator : Behaviour
	{
		public string state = "";
		public void Play(string stateName) { state = stateName; }
		/// <summary>Back to the default state.</summary>
		public void Rebind() { state = ""; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public Vector3 force;
		/// <summary>
		/// AddForce only sums into force here and never changes velocity. In Unity, the physics
		/// step would move the body.
		/// </summary>
		public void AddForce(Vector3 f) { force = force + f; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class SphereCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	public enum StereoTargetEyeMask { None, Left, Right, Both }

	public class Camera : Behaviour
	{
		public StereoTargetEyeMask stereoTargetEye = StereoTargetEyeMask.Both;

		public static Camera[] allCameras
		{
			get { return Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray(); }
		}

		public static Camera main { get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); } }
	}

	public class Collision
	{
		public Collision(Collider other)
		{
			collider = other;
			gameObject = other.gameObject;
		}

		public GameObject gameObject { get; private set; }
		public Collider collider { get; private set; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled box collider on an active object that the ray enters within maxDistance.
		/// Boxes are axis aligned: position plus center, size times scale; a box holding the origin is
		/// not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.Normalized();
			float best = float.MaxValue;
			foreach (BoxCollider box in Scene.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled))
			{
				Vector3 scale = box.transform.lossyScale;
				Vector3 c = box.transform.position + new Vector3(box.center.x * scale.x, box.center.y * scale.y, box.center.z * scale.z);
				float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, mid = { c.x, c.y, c.z };
				float[] half = { Math.Abs(box.size.x * scale.x) / 2, Math.Abs(box.size.y * scale.y) / 2, Math.Abs(box.size.z * scale.z) / 2 };
				float near = float.MinValue, far = float.MaxValue;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					if (Math.Abs(d[i]) < 1e-9f)
					{
						miss = o[i] < mid[i] - half[i] || o[i] > mid[i] + half[i];
						continue;
					}
					float t1 = (mid[i] - half[i] - o[i]) / d[i], t2 = (mid[i] + half[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (miss || near > far || near < 0 || near > maxDistance || near >= best) continue;
				best = near;
				hitInfo.collider = box;
				hitInfo.distance = near;
				hitInfo.point = origin + dir * near;
			}
			return hitInfo.collider != null;
		}
	}
}
