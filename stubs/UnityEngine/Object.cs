// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform, with the activation messages Unity sends (see UnityPlayer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : _name; }
			set { if (this is Component c) c.gameObject.name = value; else _name = value; }
		}

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Destruction happens at once here, and OnDisable and OnDestroy are sent during the call.
		/// Unity only marks the object and destroys it after the current Update loop.
		/// </summary>
		public static void Destroy(Object o) { UnityPlayer.Destroy(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			// A child object makes its topmost parent persist across scene loads. Unity keeps only
			// root objects this way and warns for others.
			GameObject go = o is Component c ? c.gameObject : (GameObject)o;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.persistent = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in UnityPlayer.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) return t;
			return null;
		}

		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		bool _active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			UnityPlayer.objects.Add(this);
			foreach (Type t in types)
				if (t != typeof(RectTransform)) AddComponent(t);
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			UnityPlayer.Refresh(this);
		}

		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) mb.Refresh();
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>(GetComponents<T>());
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public bool CompareTag(string t) { return tag == t; }

		public static GameObject Find(string name)
		{
			// The whole name is matched. Unity reads a name containing '/' as a path through the
			// hierarchy, which this lookup does not.
			return UnityPlayer.objects.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}

		/// <summary>Calls the method of that name, whatever its access, on every MonoBehaviour of this object.</summary>
		public void SendMessage(string method, object value)
		{
			// A behaviour without the method gets nothing and no error is raised, while Unity's
			// default options log an error for a message with no receiver.
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
				UnityPlayer.Send(mb, method, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; if (this is MonoBehaviour mb) mb.Refresh(); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;

		/// <summary>Sends Awake, OnEnable and OnDisable as this behaviour's activity changes.</summary>
		internal void Refresh()
		{
			if (UnityPlayer.building || destroyed) return;
			if (gameObject.activeInHierarchy && !awoken)
			{
				awoken = true;
				UnityPlayer.Send(this, "Awake");
			}
			bool on = !destroyed && gameObject.activeInHierarchy && enabled;
			if (on && !isOn)
			{
				isOn = true;
				UnityPlayer.Send(this, "OnEnable");
			}
			else if (!on && isOn)
			{
				isOn = false;
				UnityPlayer.Send(this, "OnDisable");
			}
			if (!gameObject.activeInHierarchy) UnityPlayer.coroutines.RemoveAll(co => co.owner == this);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this, routine = routine };
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return co;
			}
			UnityPlayer.coroutines.Add(co);
			co.Step();
			return co;
		}

		public void Invoke(string methodName, float time)
		{
			UnityPlayer.invokes.Add(new UnityPlayer.Invocation { owner = this, method = methodName, at = Time.time + time });
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			UnityPlayer.Refresh(gameObject);
		}

		// World and local coordinates are the same numbers here.
		public Vector3 position { get { return localPosition; } set { localPosition = value; } }
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		public Quaternion rotation { get { return new Quaternion { euler = localEulerAngles }; } set { localEulerAngles = value.euler; } }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			// This is just the local x and y, whereas Unity measures the anchored position from
			// the anchors, so in general it differs from the local position.
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
