// Stand-in for the Unity engine (not Unity's code): the frame loop that the host (the start, the
// tests) steps, and the engine's small services: level loads, time, input, screen, prefs, log, random.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public int frame; public float until; public bool done; }
		internal static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame;

		// Empties the scene, for a host that starts again
		public static void Reset () {
			objects.Clear();
			routines.Clear();
			touching.Clear();
			GUI.drawn.Clear();
			AudioSource.played.Clear();
			Application.toLoad = -1;
			Input.EndFrame();
		}

		// One frame: Awake and Start for new behaviours, Update, coroutines, animations, triggers, OnGUI, then removals and level loads
		public static void Step () {
			Component[] fresh = Live().Where(c => !c.started).ToArray();
			foreach (Component c in fresh) Send(c, "Awake");
			foreach (Component c in fresh) { c.started = true; Send(c, "Start"); }
			foreach (Component c in Live().Where(c => c.started).ToArray()) Send(c, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (!r.done && r.frame <= frame && Time.time >= r.until - 0.0001f && r.owner.gameObject.activeInHierarchy) Advance(r);
			}
			foreach (Animation a in Live().OfType<Animation>().ToArray()) a.Advance();
			Collider[] cols = Live().OfType<Collider>().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Length; i++) {
				for (int j = i + 1; j < cols.Length; j++) {
					Collider a = cols[i], b = cols[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.Touches(b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
			}
			touching = now;
			GUI.drawn.Clear();
			foreach (Component c in Live().Where(c => c.started).ToArray()) Send(c, "OnGUI");
			if (Application.toLoad >= 0) {
				foreach (GameObject o in objects) { if (!o.kept) o.destroyed = true; }
			}
			objects.RemoveAll(o => o.destroyed);
			routines.RemoveAll(r => r.done || r.owner.gameObject.destroyed);
			if (Application.toLoad >= 0) {
				Application.loadedLevel = Application.toLoad;
				Application.toLoad = -1;
				Application.levelBuilder(Application.loadedLevel);
			}
			Input.EndFrame();
			frame++;
			Time.time = frame * Time.deltaTime;
		}

		internal static IEnumerable<Component> Live () { return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components); }

		// Messages are found by name, public or private
		internal static void Send (Component c, string name, object value = null) {
			if (!c.gameObject.activeInHierarchy) return;
			MethodInfo m = Find(c.GetType(), name);
			if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static MethodInfo Find (Type type, string name) {
			if (!methods.TryGetValue((type, name), out MethodInfo m)) methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m;
		}

		// A coroutine runs at once up to its first yield
		internal static void Run (MonoBehaviour owner, string name, IEnumerator body) {
			var r = new Routine { owner = owner, name = name, body = body };
			routines.Add(r);
			Advance(r);
		}

		static void Advance (Routine r) {
			if (!r.body.MoveNext()) { r.done = true; return; }
			r.frame = frame + 1;
			r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public static class Application {
		public static int loadedLevel;
		public static Action<int> levelBuilder; // the host's: builds level n as its scene holds it
		internal static int toLoad = -1;

		// Takes effect at the frame's end
		public static void LoadLevel (int index) { toLoad = index; }
	}

	public static class Time {
		public static float deltaTime = 0.02f, time;
	}

	public static class Screen {
		public static int width = 240, height = 320;
	}

	public enum KeyCode { Escape }

	// Set by the host; a press or release holds for one frame
	public static class Input {
		public static Vector3 mousePosition;
		static bool held, down, up;
		static KeyCode? key;

		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetKeyDown (KeyCode k) { return key == k; }

		public static void Touch (float x, float y) { mousePosition = new Vector3(x, y, 0); held = down = true; }
		public static void Release () { held = false; up = true; }
		public static void Press (KeyCode k) { key = k; }
		internal static void EndFrame () { down = up = false; key = null; }
	}

	// Kept in a small file in the working folder, so that they outlast a run as on the phone
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static string[] Read () { return File.Exists(file) ? File.ReadAllLines(file) : new string[0]; }

		public static int GetInt (string key) { return Read().Where(l => l.StartsWith(key + "=")).Select(l => int.Parse(l.Substring(key.Length + 1))).FirstOrDefault(); }

		public static void SetInt (string key, int value) {
			File.WriteAllLines(file, Read().Where(l => !l.StartsWith(key + "=")).Append(key + "=" + value));
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Random {
		static readonly System.Random rng = new System.Random();
		public static int Range (int min, int max) { return rng.Next(min, max); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}
}
