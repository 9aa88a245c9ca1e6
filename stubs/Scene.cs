// Stand-in for the game engine's scene (UnityEngine's Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform): a plain list of live objects that the host in example/ runs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// [for the host] destroys asked for, and the time each is due; none is done before its frame ends
		public static List<KeyValuePair<Object, float>> delayed = new List<KeyValuePair<Object, float>>();

		public static void Destroy(Object obj, float t = 0)
		{
			delayed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		// [for the host] a destroy that is done now
		public static void DestroyImmediate(Object obj)
		{
			if (obj is GameObject)
				((GameObject)obj).Remove();
			else
				((Component)obj).gameObject.components.Remove((Component)obj);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied in this stub; a Component throws
			// InvalidCastException. The copy also keeps the original's parent and none of its
			// children, unlike Unity, which clones any Object with its whole hierarchy and leaves
			// the copy with no parent.
			return ((GameObject)original).Clone();
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			(obj as GameObject ?? ((Component)obj).gameObject).kept = true;
		}
	}

	public class GameObject : Object
	{
		// [for the host] the objects in the scene, in the order they were made
		public static List<GameObject> live = new List<GameObject>();

		public List<Component> components = new List<Component>();
		public Transform transform;
		public bool active = true;
		public bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			live.Add(this);
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public static GameObject Find(string name)
		{
			return live.Find(go => go.active && go.name == name);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// A message with no receiver is skipped silently in this stub, unlike Unity, which
				// logs an error by default.
				if (method != null)
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}

		internal void Remove()
		{
			if (!live.Contains(this))
				return;
			SendMessage("OnDestroy");
			live.Remove(this);
			for (int i = transform.childCount - 1; i >= 0; i--)
				transform.GetChild(i).gameObject.Remove();
			transform.parent = null;
		}

		internal GameObject Clone()
		{
			GameObject copy = new GameObject(name + "(Clone)");
			copy.active = active;
			copy.transform.parent = transform.parent;
			copy.transform.position = transform.position;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component component in components)
			{
				if (component != transform)
				{
					Component c = component.Copy();
					c.gameObject = copy;
					copy.components.Add(c);
				}
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		internal Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Vector3 eulerAngles;

		private Vector3 local;
		private Transform mParent;
		private List<Transform> children = new List<Transform>();

		// World position; a child keeps its offset from its parent and follows it.
		public Vector3 position
		{
			get { return mParent == null ? local : mParent.position + local; }
			set { local = mParent == null ? value : value - mParent.position; }
		}

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 world = position;
				if (mParent != null)
					mParent.children.Remove(this);
				mParent = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		// Only the turn about z counts in this 2D game.
		public Quaternion rotation
		{
			set { eulerAngles = new Vector3(0, 0, (float)(Math.Atan2(value.z, value.w) * 360 / Math.PI + 360) % 360); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public int GetChildCount()
		{
			return children.Count;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Translate(float x, float y, float z)
		{
			// The move ignores the rotation here, unlike Unity, whose Translate moves along the
			// object's own axes by default.
			local = local + new Vector3(x, y, z);
		}
	}
}
