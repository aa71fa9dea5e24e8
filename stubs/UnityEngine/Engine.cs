// Stand-in for the Unity player's runtime: the frame loop, messages, coroutines, scene loading,
// time, input, application, preferences and the debug log. Engine holds the few members that
// only play/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(Object obj, float at)> doomed = new List<(Object, float)>();
		internal static bool loading;
		internal static string nextScene;
		internal static Action update;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedAccum;
		static bool starting;

		public static bool quit => Application.quitting;
		public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToList();

		public static void Register(string scene, Action build) => scenes[scene] = build;

		public static void Reset() {
			objects.Clear();
			coroutines.Clear();
			doomed.Clear();
			update = null;
			nextScene = null;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			PlayerPrefs.Reset();
			Physics2D.gravity = new Vector2(0, -9.81f);
			GUI.calls.Clear();
		}

		public static void Load(string scene) {
			foreach (var o in Roots)
				if (!o.keep) o.MarkDestroyed();
			coroutines.RemoveAll(c => c.owner.destroyed);
			Application.loadedLevelName = scene;
			loading = true;
			int first = objects.Count;
			try {
				scenes[scene]();
			} finally {
				loading = false;
			}
			foreach (var o in objects.Skip(first).ToList())
				if (o.activeInHierarchy) foreach (var c in o.components.ToArray()) c.Wake();
		}

		// One frame of 0.02 s: optional tap at a screen pixel, optional Escape.
		public static void Frame(Vector3? tap = null, bool escape = false) {
			Input.mouseDown = tap.HasValue;
			if (tap.HasValue) Input.mousePosition = tap.Value;
			Input.escape = escape;
			Time.Advance(0.02f);
			starting = true;
			Each(c => { if (!c.started) { c.started = true; Send(c, "Start"); } });
			starting = false;
			fixedAccum += Time.deltaTime;
			while (fixedAccum >= Time.fixedDeltaTime - 1e-6f) {
				fixedAccum -= Time.fixedDeltaTime;
				Each(c => Send(c, "FixedUpdate"));
				Physics2D.Step(Time.fixedDeltaTime);
			}
			Each(c => Send(c, "Update"));
			RunCoroutines();
			update?.Invoke();
			Each(c => Send(c, "LateUpdate"));
			foreach (var cam in Camera.All()) Send(cam.gameObject, "OnPreCull");
			GUI.calls.Clear();
			Each(c => Send(c, "OnGUI"));
			EndOfFrame();
			Input.mouseDown = Input.escape = false;
		}

		public static void Pause(bool paused) => Each(c => Send(c, "OnApplicationPause", paused));

		public static void Away(float seconds) {
			Pause(true);
			Time.realtimeSinceStartup += seconds;
			Pause(false);
		}

		static void EndOfFrame() {
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToList()) {
				doomed.Remove(d);
				if (d.obj is GameObject go) {
					go.transform.parent?.children.Remove(go.transform);
					go.MarkDestroyed();
				} else if (d.obj is Component c) {
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			coroutines.RemoveAll(c => c.owner.destroyed);
			if (nextScene != null) {
				string s = nextScene;
				nextScene = null;
				Load(s);
			}
		}

		internal static void Destroy(Object obj, float t) {
			if (obj) doomed.Add((obj, Time.time + t));
		}

		static void Each(Action<Component> action) => Each(action, false);

		static void Each(Action<Component> action, bool all) {
			foreach (var o in objects.ToArray())
				if (!o.destroyed && o.activeInHierarchy)
					foreach (var c in o.components.ToArray())
						if (!c.destroyed && (!(c is Behaviour b) || b.enabled) && o.activeInHierarchy && (all || c.started || starting)) action(c);
		}

		internal static IEnumerable<Component> Live() {
			var all = new List<Component>();
			Each(all.Add, true);
			return all;
		}

		internal static void Send(GameObject go, string message, params object[] args) {
			foreach (var c in go.components.ToArray())
				if (!(c is Behaviour b) || b.enabled) Send(c, message, args);
		}

		// Finds the message by name at any access level, as Unity does.
		internal static void Send(Component c, string message, params object[] args) {
			var key = (c.GetType(), message);
			if (!methods.TryGetValue(key, out var m)) {
				for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return;
			try {
				var r = m.Invoke(c, args);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			} catch (TargetInvocationException ex) {
				Debug.LogException(ex.InnerException);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var co = new Coroutine { routine = routine, owner = owner };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co) {
			try {
				if (!co.routine.MoveNext()) { co.done = true; return; }
			} catch (Exception ex) {
				co.done = true;
				Debug.LogException(ex);
				return;
			}
			co.frame = Time.frameCount;
			object w = co.routine.Current;
			co.waitFor = w is WaitForSeconds ws ? Time.time + ws.seconds : w is IEnumerator ie ? StartCoroutine(co.owner, ie) : w;
		}

		static void RunCoroutines() {
			foreach (var co in coroutines.ToArray()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				bool ready = co.waitFor switch {
					float at => Time.time >= at,
					Coroutine other => other.done,
					_ => co.frame < Time.frameCount,
				};
				if (ready) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		internal static float unscaledDeltaTime;
		internal static int frameCount;

		internal static void Advance(float dt) {
			frameCount++;
			unscaledDeltaTime = dt;
			// Real time moves on only by the step passed in, and by Engine.Away, unlike Unity,
			// where realtimeSinceStartup follows the wall clock.
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset() {
			timeScale = 1;
			deltaTime = time = realtimeSinceStartup = 0;
			frameCount = 0;
		}
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		internal static bool mouseDown, escape;
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; set; }
		/// <summary>
		/// Only the left button (0) is ever down, and only on a frame given a tap; Unity also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
		internal static void Reset() { mouseDown = escape = false; mousePosition = acceleration = Vector3.zero; }
	}

	public static class Screen {
		/// <summary>
		/// The screen is always 800 by 480 here, unlike Unity, which reports the size of the actual
		/// window or display.
		/// </summary>
		public static int width => 800;
		public static int height => 480;
	}

	public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		internal static bool quitting;
		/// <summary>
		/// Always LinuxPlayer whatever the machine, unlike Unity, which reports the platform the
		/// player actually runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability =>
			NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static void LoadLevel(string name) => Engine.nextScene = name;
		/// <summary>
		/// Only raises the flag that Engine.quit reads and nothing closes, unlike Unity, where Quit
		/// ends the player.
		/// </summary>
		public static void Quit() => quitting = true;
		internal static void Reset() { quitting = false; loadedLevelName = ""; }
	}

	public static class Debug {
		/// <summary>
		/// Both write to standard error rather than to Unity's console and player log.
		/// </summary>
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogException(Exception e) => Console.Error.WriteLine(e);
	}

	// Kept in PlayerPrefs.txt in the working directory: one "TYPE KEY VALUE" line a key.
	public static class PlayerPrefs {
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs {
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (var line in System.IO.File.ReadAllLines(File)) {
						var p = line.Split(' ', 3);
						if (p.Length == 3) prefs[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[2];
					}
				return prefs;
			}
		}

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static string GetString(string key) => Prefs.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => Prefs[key] = value;
		public static void SetString(string key, string value) => Prefs[key] = value;

		public static void Save() {
			if (prefs != null)
				System.IO.File.WriteAllLines(File, prefs.Select(p => (p.Value is int ? "i " : "s ") + p.Key + " " + p.Value));
		}

		internal static void Reset() => prefs = null;
	}
}
