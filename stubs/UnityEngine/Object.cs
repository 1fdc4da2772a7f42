// Stand-in for the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour and
// MonoBehaviour, with the scene list, Instantiate and Destroy the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name + " (UnityEngine." + GetType().Name + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Only a GameObject works here: a component makes the cast throw InvalidCastException,
		/// whereas Unity clones the component's object and returns the copied component.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Scene.Clone((GameObject)(Object)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) Scene.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		/// <summary>Active objects of the type; the array's runtime type is that type's array.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			// Every active GameObject is taken whatever type is asked for, so a component type
			// makes SetValue throw; Unity returns only the loaded objects of that type.
			List<GameObject> found = Scene.objects.Where(g => g.activeInHierarchy).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] bool activeSelfFlag = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObjectOwner = this });
			Scene.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeSelf; } set { SetActive(value); } }
		public bool GetActive() { return activeSelf; }
		public void SetActive(bool value) { activeSelfFlag = value; }

		/// <summary>
		/// No Awake or OnEnable runs here when the component is added, unlike Unity, which calls
		/// them at once on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObjectOwner = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		/// <summary>This object first, then its active children depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>(components.OfType<T>());
			foreach (Transform child in transform.children)
			{
				if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		/// <summary>Calls the method of that exact name, whatever its access, on every behaviour.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A name that no behaviour declares does nothing here, whereas Unity by default logs
			// an error that the message has no receiver.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = Scene.FindMethod(behaviour.GetType(), methodName);
				if (method != null) method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}

		/// <summary>
		/// Only a whole-name match is found here, whereas Unity also reads a name containing
		/// slashes as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Scene.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Scene.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject gameObjectOwner;

		public GameObject gameObject { get { return gameObjectOwner; } }
		public Transform transform { get { return gameObjectOwner.transform; } }
		public override string name { get { return gameObjectOwner.name; } set { gameObjectOwner.name = value; } }
		public string tag { get { return gameObjectOwner.tag; } }

		public T GetComponent<T>() { return gameObjectOwner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectOwner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObjectOwner.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;
		[NonSerialized] internal List<IEnumerator> coroutines = new List<IEnumerator>();

		/// <summary>
		/// Returns nothing here, whereas Unity returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) coroutines.Add(routine);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Scene.invokes.Add(new Scene.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}
	}

	/// <summary>The loaded objects and the engine's pending work; Host drives it.</summary>
	internal static class Scene
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static List<Invocation> invokes = new List<Invocation>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
				if (method != null) return method;
			}
			return null;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				foreach (Transform child in gameObject.transform.children.ToList()) DestroyNow(child.gameObject);
				if (gameObject.transform.parent != null) gameObject.transform.parent.children.Remove(gameObject.transform);
				objects.Remove(gameObject);
				foreach (Component component in gameObject.components) component.destroyed = true;
			}
			else if (obj is Component)
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			obj.destroyed = true;
		}

		/// <summary>
		/// Copies the hierarchy and every component's fields, pointing references into the original
		/// hierarchy at their counterparts in the copy.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyObjects(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
			{
				for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!field.IsDefined(typeof(NonSerializedAttribute))) field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), map));
					}
				}
			}
			return copy;
		}

		static GameObject CopyObjects(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			Transform t = copy.transform;
			t.parent = parent;
			if (parent != null) parent.children.Add(t);
			t.localPosition = original.transform.localPosition;
			t.localRotation = original.transform.localRotation;
			t.localScale = original.transform.localScale;
			foreach (Component component in original.components.Skip(1))
			{
				Component c = (Component)(component.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
					? Activator.CreateInstance(component.GetType(), true)
					: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(component.GetType()));
				c.gameObjectOwner = copy;
				copy.components.Add(c);
				map[component] = c;
			}
			foreach (Transform child in original.transform.children) CopyObjects(child.gameObject, t, map);
			return copy;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Material) return new Material((Material)value);
			if (value is Object) return map.ContainsKey((Object)value) ? map[(Object)value] : value;
			if (value is Array)
			{
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(array.GetValue(i), map), i);
				return array;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(CopyValue(item, map));
				return list;
			}
			return value;
		}
	}
}
