// A plain stand-in for the engine's API, written for these scripts: the host API through which the
// example and the tests do the engine's part (build objects, give input, run frames, read the
// screen's text). No script calls it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static string levelToLoad;
		static string click, typed;
		static int slide = -1;
		static float slideValue;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// The build's scene names in order, and what builds the asked one.
		public static List<string> Levels = new List<string>();
		public static Action<string> BuildLevel;
		public static bool Quitted;
		// The text the GUI showed in the last frame, in drawing order.
		public static List<string> Shown = new List<string>();

		// A virtual button or a KeyCode's name, down during the next frame.
		public static void Press(string name) { Input.pressed.Add(name); }

		public static void Axis(string name, float value) { Input.axes[name] = value; }

		public static void Click(string text) { click = text; }

		public static void Type(string text) { typed = text; }

		public static void Slide(int index, float value) {
			slide = index;
			slideValue = value;
		}

		internal static IEnumerable<Object> Live(Type type) {
			foreach (GameObject g in scene) {
				if (type.IsInstanceOfType(g))
					yield return g;
				foreach (Component c in g.components)
					if (type.IsInstanceOfType(c))
						yield return c;
			}
		}

		// A message looked up by name on the type and its base types, with or without its one
		// parameter; what it throws is printed and the frame goes on.
		internal static void Call(MonoBehaviour b, string name, object arg = null) {
			MethodInfo m;
			var key = (b.GetType(), name);
			if (!messages.TryGetValue(key, out m)) {
				for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				messages[key] = m;
			}
			if (m == null)
				return;
			try {
				m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		static void CallAll(List<MonoBehaviour> behaviours, string name) {
			foreach (MonoBehaviour b in behaviours)
				if (b && b.enabled && b.started)
					Call(b, name);
		}

		public static void Frame(int count = 1) {
			for (int i = 0; i < count; i++) {
				Input.NextFrame();
				GUI.click = click;
				GUI.typed = typed;
				GUI.slide = slide;
				GUI.slideValue = slideValue;
				click = typed = null;
				slide = -1;

				List<MonoBehaviour> behaviours = Live(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList();
				foreach (MonoBehaviour b in behaviours)
					if (b && b.enabled && !b.started) {
						b.started = true;
						Call(b, "Start");
					}
				if (Time.timeScale > 0) {
					Time.time += Time.fixedDeltaTime * Time.timeScale;
					CallAll(behaviours, "FixedUpdate");
					Physics.Step();
				}
				CallAll(behaviours, "Update");
				Shown.Clear();
				GUI.sliders = 0;
				CallAll(behaviours, "OnGUI");

				foreach (Object o in destroyQueue.ToArray())
					o.Remove();
				destroyQueue.Clear();
				if (levelToLoad != null)
					Load();
			}
		}

		// Every object is destroyed, then the host builds the new level.
		static void Load() {
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject g in scene.ToArray())
				g.Remove();
			Physics.pairs.Clear();
			Application.loadedLevel = Levels.IndexOf(name);
			Application.loadedLevelName = name;
			if (BuildLevel != null)
				BuildLevel(name);
		}

		// Ends everything: the scene, time, input, GUI state, preferences and the static settings go
		// back to their start values.
		public static void Reset() {
			scene.Clear();
			destroyQueue.Clear();
			levelToLoad = click = typed = null;
			slide = -1;
			Levels = new List<string>();
			BuildLevel = null;
			Quitted = false;
			Shown.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Input.pressed.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Input.axes.Clear();
			GUI.skin = null;
			GUI.depth = 0;
			GUI.color = Color.white;
			Screen.lockCursor = Screen.fullScreen = false;
			Screen.showCursor = true;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			RenderSettings.ambientLight = new Color();
			PlayerPrefs.prefs.Clear();
			Physics.pairs.Clear();
			Application.loadedLevel = 0;
			Application.loadedLevelName = null;
			Random.random = new System.Random(0);
		}
	}
}
