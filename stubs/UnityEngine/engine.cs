// Stand-in for the Unity engine (it can't run here): the frame loop, scenes and the static services
// that src/ calls. Input and Screen are set by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// The host's side of the stand-in: registers and loads scenes and runs frames as Unity orders
	/// them.
	/// </summary>
	public static class Engine {
		public static string scene;
		public static List<GameObject> roots = new List<GameObject>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		internal static string pendingScene;
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		public static void Register (string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>
		/// Replaces the scene's objects with the objects that the named scene's builder adds to roots.
		/// </summary>
		public static void Load (string name) {
			scene = name;
			roots.Clear();
			destroyed.Clear();
			pendingScene = null;
			scenes[name]();
		}

		/// <summary>
		/// Every object in the scene, children after their parent.
		/// </summary>
		public static List<GameObject> All () {
			return roots.SelectMany(Tree).ToList();
		}

		// An object, then its children's trees.
		private static IEnumerable<GameObject> Tree (GameObject obj) {
			return new[] { obj }.Concat(obj.transform.children.SelectMany(child => Tree(child.gameObject)));
		}

		internal static IEnumerable<MonoBehaviour> Scripts (GameObject obj) {
			return Tree(obj).SelectMany(o => o.components.OfType<MonoBehaviour>());
		}

		/// <summary>
		/// One frame: Awake, Start, Update, 2D collisions, then pending destroys and scene load.
		/// Objects instantiated during the frame start in the next one.
		/// </summary>
		public static void Frame () {
			List<MonoBehaviour> scripts = roots.SelectMany(Scripts).ToList();
			foreach(MonoBehaviour script in scripts.Where(s => !s.awake)) {
				script.Wake();
			}
			foreach(MonoBehaviour script in scripts.Where(s => !s.started)) {
				script.started = true;
				script.Call("Start");
			}
			foreach(MonoBehaviour script in scripts) {
				script.Call("Update");
			}

			List<BoxCollider2D> boxes = All().Select(obj => obj.GetComponent<BoxCollider2D>()).Where(box => box != null).ToList();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for(int i = 0; i < boxes.Count; i++) {
				for(int j = i + 1; j < boxes.Count; j++) {
					if(boxes[i].Overlaps(boxes[j])) {
						now.Add((boxes[i], boxes[j]));
						if(!touching.Contains((boxes[i], boxes[j]))) {
							foreach(MonoBehaviour script in boxes[i].gameObject.components.Concat(boxes[j].gameObject.components).OfType<MonoBehaviour>().ToList()) {
								script.Call("OnCollisionEnter2D", new Collision2D());
							}
						}
					}
				}
			}
			touching = now;

			foreach(GameObject obj in destroyed) {
				Transform parent = obj.transform.parent;
				if(parent == null) {
					roots.Remove(obj);
				}
				else {
					parent.children.Remove(obj.transform);
				}
			}
			destroyed.Clear();
			if(pendingScene != null) {
				Load(pendingScene);
			}
		}
	}

	public static class Application {
		public static int targetFrameRate = -1;

		/// <summary>
		/// The scene switches at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.pendingScene = name;
		}
	}

	public static class Time {
		/// <summary>
		/// Frames are counted, not timed: each lasts one frame at the target rate.
		/// </summary>
		public static float deltaTime {
			get { return 1f / Application.targetFrameRate; }
		}
	}

	public static class Screen {
		public static int width;
		public static int height;
	}

	/// <summary>
	/// One held key and one mouse button (or touch), set by the host each frame.
	/// </summary>
	public static class Input {
		public static KeyCode key;
		public static bool mouseHeld;
		public static bool mouseDown;
		public static Vector3 mousePosition;

		public static bool GetKey (KeyCode code) {
			return code == key;
		}

		public static bool GetMouseButton (int button) {
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseDown;
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		/// <summary>
		/// The upper bound is left out.
		/// </summary>
		public static int Range (int min, int max) {
			return random.Next(min, max);
		}
	}

	/// <summary>
	/// Kept in memory for the life of the process.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt (string key) {
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}
	}
}
