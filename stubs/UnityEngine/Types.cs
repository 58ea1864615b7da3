// Stand-in for UnityEngine's value types, PlayerPrefs, logging, audio, physics, inspector
// attributes and the Android bridge; only what the game and the host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	/// <summary>A rotation kept as its Euler angles.</summary>
	public struct Quaternion
	{
		internal Vector3 euler;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}

	/// <summary>
	/// Kept in memory; once KeepIn names a file, also in that file, as the phone keeps them between
	/// launches: one line a key, "int" or "string", the key and the value, separated by tabs.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); Save(); }

		/// <summary>Reads the prefs from that file, if there is one, and writes them there on each change.</summary>
		public static void KeepIn(string path)
		{
			file = path;
			prefs.Clear();
			if (!File.Exists(path)) return;
			foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t', 3)))
				prefs[line[1]] = line[0] == "int" ? (object)int.Parse(line[2]) : line[2];
		}

		static void Set(string key, object value)
		{
			if (prefs.TryGetValue(key, out object old) && old.Equals(value)) return;
			prefs[key] = value;
			Save();
		}

		static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, prefs.Select(p => (p.Value is int ? "int" : "string") + "\t" + p.Key + "\t" + p.Value));
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard error instead of Unity's console and log file.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		/// <summary>The stand-in stands for the phone.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// No page is opened; the address is only printed.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[Open URL] " + url); }
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }

	/// <summary>A blank placeholder for art.</summary>
	public class Sprite : Object { }

	/// <summary>A blank placeholder for sound.</summary>
	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Nothing sounds, and isPlaying stays true until Stop, whereas in Unity it turns false
		/// when a clip that doesn't loop ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("[Sound] " + clip.name); }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider { get; private set; }
		public Collision(Collider collider) { this.collider = collider; }
	}

	/// <summary>Prints the Java call it stands for.</summary>
	public class AndroidJavaObject
	{
		internal string description;
		internal AndroidJavaObject() { }

		public AndroidJavaObject(string className, params object[] args)
		{
			description = "new " + className + "(" + Join(args) + ")";
			Console.WriteLine("[Java] " + description);
		}

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("[Java] " + description + "." + methodName + "(" + Join(args) + ")");
		}

		internal static string Join(object[] args) { return string.Join(", ", args.Select(a => "" + a)); }
		public override string ToString() { return description; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { description = className; }

		public T CallStatic<T>(string methodName, params object[] args)
		{
			string call = description + "." + methodName + "(" + Join(args) + ")";
			Console.WriteLine("[Java] " + call);
			// No Java call really returns here. A request for an object gets a new wrapper
			// describing the call, and any other type gets its default, such as 0, false or null.
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject { description = call } : default(T);
		}
	}
}
