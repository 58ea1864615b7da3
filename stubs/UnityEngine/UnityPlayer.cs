// Stand-in for the Unity player's loop: messages sent by name, coroutines and Invoke on simulated
// time, scene loading through builders that the host registers. The host calls Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class UnityPlayer
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public double at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		internal static double time;
		internal static int frame;
		static string pendingScene;

		public static string sceneName { get; private set; }
		public static IEnumerable<GameObject> roots { get { return objects.Where(go => go.transform.parent == null); } }

		/// <summary>Starts afresh, as a new process would: no objects, no scenes, time zero.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); coroutines.Clear(); invokes.Clear(); scenes.Clear();
			time = 0; frame = 0; pendingScene = null; sceneName = null; building = false;
			AudioListener.volume = 1f;
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		internal static void RequestScene(string name) { pendingScene = name; }

		/// <summary>Builds a scene; its objects get Awake and OnEnable once all of it is built.</summary>
		public static void BuildScene(string name)
		{
			foreach (GameObject go in roots.Where(go => !go.persistent).ToList()) Destroy(go);
			sceneName = name;
			building = true;
			// An unregistered scene name throws KeyNotFoundException here, where Unity instead
			// logs an error that the scene can't be loaded.
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject go in objects.ToList())
				foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) mb.Refresh();
		}

		/// <summary>One frame: Start, Update, due invokes and coroutines, then a requested scene load.</summary>
		public static void Frame()
		{
			frame++;
			time += Time.deltaTime;
			List<MonoBehaviour> all = objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour mb in all)
				if (mb.isOn && !mb.started && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
			foreach (MonoBehaviour mb in all)
				if (mb.isOn && !mb.destroyed) Send(mb, "Update");
			foreach (Invocation inv in invokes.Where(i => i.at <= time + 1e-6).ToList())
			{
				invokes.Remove(inv);
				if (inv.owner) Send(inv.owner, inv.method);
			}
			foreach (Coroutine co in coroutines.ToList())
				if (coroutines.Contains(co) && co.Due) co.Step();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				BuildScene(name);
			}
		}

		internal static void Refresh(GameObject go)
		{
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) mb.Refresh();
			foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
		}

		internal static void Destroy(Object o)
		{
			if (o == null || o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
				foreach (Component c in go.components.ToList()) Destroy(c);
				go.destroyed = true;
				objects.Remove(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			Component comp = (Component)o;
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
			if (comp is MonoBehaviour mb)
			{
				coroutines.RemoveAll(co => co.owner == mb);
				invokes.RemoveAll(i => i.owner == mb);
				if (mb.isOn) { mb.isOn = false; Send(mb, "OnDisable"); }
				Send(mb, "OnDestroy");
			}
		}

		/// <summary>Calls the named method, whatever its access, with the value if it takes one.</summary>
		internal static void Send(MonoBehaviour mb, string name, object value = null)
		{
			Type type = mb.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			if (m == null) return;
			try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { Console.Error.WriteLine("Exception in " + type.Name + "." + name + ": " + e.InnerException); }
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		double resumeAt;
		int yieldFrame;

		internal bool Due { get { return UnityPlayer.frame > yieldFrame && UnityPlayer.time >= resumeAt - 1e-6; } }

		internal void Step()
		{
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Console.Error.WriteLine("Exception in coroutine of " + owner.GetType().Name + ": " + e); more = false; }
			if (!more) { UnityPlayer.coroutines.Remove(this); return; }
			yieldFrame = UnityPlayer.frame;
			// Only WaitForSeconds delays by time. Any other yielded value, a nested Coroutine
			// included, resumes on the next frame, while Unity waits for a nested coroutine to
			// finish. Example: yielding WaitForSeconds(1) at time 0.4 sets resumeAt to 1.4, which
			// is reached 50 frames later.
			resumeAt = UnityPlayer.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Each frame lasts exactly 0.02 simulated seconds instead of Unity's measured frame time,
		/// so 50 calls to Frame make one second of Time.time.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return (float)UnityPlayer.time; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads the scene at the end of the frame, as Unity does.</summary>
		public static void LoadScene(string sceneName) { UnityPlayer.RequestScene(sceneName); }
	}
}
