// Stands in for part of Unity: the engine's player loop and scene loading, with the few calls that
// the host program (example/) makes in Unity's place: scene builders, templates, input and frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>Simulated seconds of one frame; runs repeat because nothing waits for the wall clock.</summary>
		public static float frameStep = 1f / 30;
		public static bool developmentBuild;
		public static bool quitRequested;
		public static Action<string> log = Console.WriteLine;
		/// <summary>What the last frame's OnGUI drew.</summary>
		public static List<GUI.Drawn> drawn = new List<GUI.Drawn>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static int cloning;
		internal static bool buttonHeld;
		internal static bool buttonDown;
		internal static bool buttonUp;
		internal static Vector3 pointer;
		internal static Vector3 pressPoint;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static int pendingLevel = -1;
		static bool building;
		static bool wasHeld;
		static float fixedTimeLeft;

		public static void registerScene(int index, Action builder) {
			builders[index] = builder;
		}

		/// <summary>Takes an object and its children out of the scene: a prefab, never woken, updated or found.</summary>
		public static void template(GameObject go) {
			go.inScene = false;
			objects.Remove(go);
			foreach (Component c in go.components) {
				components.Remove(c);
			}
			foreach (Transform child in go.transform.children) {
				template(child.gameObject);
			}
		}

		/// <summary>Forgets every object, input and clock, as a fresh start of the program does.</summary>
		public static void reset() {
			objects.Clear();
			components.Clear();
			toDestroy.Clear();
			keys.Clear();
			pendingLevel = -1;
			buttonHeld = buttonDown = buttonUp = wasHeld = quitRequested = false;
			fixedTimeLeft = 0;
			drawn = new List<GUI.Drawn>();
			Time.reset();
			Object.lastInstanceId = 0;
			// The seed is fixed so the same commands replay the same game. Unity seeds Random
			// differently on each run.
			Random.InitState(12345);
			AudioListener.pause = false;
			AudioListener.volume = 1;
		}

		public static void setPointer(Vector3 position) {
			pointer = position;
		}

		public static void setButton(bool held) {
			buttonHeld = held;
		}

		public static void setKey(KeyCode key, bool held) {
			if (held) {
				keys.Add(key);
			} else {
				keys.Remove(key);
			}
		}

		/// <summary>Loads a scene at once: the start of the program, or the end of a frame.</summary>
		public static void loadScene(int index) {
			foreach (GameObject go in objects.ToList()) {
				destroyNow(go);
			}
			objects.Clear();
			components.Clear();
			toDestroy.Clear();
			Application.loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			log("scene " + index + " loaded");
			building = true;
			try {
				builders[index]();
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.ToList()) {
				wake(go);
			}
		}

		public static void run(float seconds) {
			for (int i = 0; i < (int)Math.Round(seconds / frameStep) && !quitRequested; i++) {
				frame();
			}
		}

		public static void frame() {
			Time.beginFrame(frameStep);
			buttonDown = buttonHeld && !wasHeld;
			buttonUp = !buttonHeld && wasHeld;
			if (buttonDown) {
				pressPoint = pointer;
			}
			wasHeld = buttonHeld;
			foreach (Component c in live()) {
				if (!c.started && c.awoken && c.gameObject.activeInHierarchy && isEnabled(c)) {
					c.started = true;
					send(c, "Start");
				}
			}
			fixedTimeLeft += Time.deltaTime;
			while (fixedTimeLeft >= Time.fixedDeltaTime) {
				fixedTimeLeft -= Time.fixedDeltaTime;
				float step = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				broadcast("FixedUpdate");
				foreach (Component c in live().Where(c => c is Rigidbody && c.gameObject.activeInHierarchy)) {
					((Rigidbody)c).step(Time.fixedDeltaTime);
				}
				Time.deltaTime = step;
			}
			broadcast("Update");
			foreach (Component c in live().Where(c => c is Animation && c.gameObject.activeInHierarchy)) {
				((Animation)c).advance(Time.deltaTime);
			}
			GUI.beginFrame();
			broadcast("OnGUI");
			drawn = GUI.frame.ToList();
			while (toDestroy.Count > 0) {
				Object obj = toDestroy[0];
				toDestroy.RemoveAt(0);
				destroyNow(obj);
			}
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				loadScene(level);
			}
		}

		internal static void loadLater(int index) {
			pendingLevel = index;
		}

		internal static void register(GameObject go) {
			objects.Add(go);
		}

		internal static void register(Component c) {
			if (c.gameObject.inScene) {
				components.Add(c);
			}
		}

		internal static IEnumerable<Component> live() {
			return components.ToArray().Where(c => !c.destroyedFlag);
		}

		internal static IEnumerable<Component> findComponents(Type type) {
			return components.Where(c => !c.destroyedFlag && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
		}

		static bool isEnabled(Component c) {
			return !(c is Behaviour) || ((Behaviour)c).enabled;
		}

		/// <summary>Runs Awake on each component of the object and its children that is active and not yet woken.</summary>
		internal static void wake(GameObject go) {
			if (building || cloning > 0 || !go.inScene || go.destroyedFlag || !go.activeInHierarchy) {
				return;
			}
			foreach (Component c in go.components.ToList()) {
				if (!c.awoken && !c.destroyedFlag && go.activeInHierarchy) {
					c.awoken = true;
					send(c, "Awake");
				}
			}
			foreach (Transform child in go.transform.children.ToList()) {
				wake(child.gameObject);
			}
		}

		static void broadcast(string message) {
			foreach (Component c in live()) {
				if (c.started && c.gameObject.activeInHierarchy && isEnabled(c)) {
					send(c, message);
				}
			}
		}

		/// <summary>Calls a message found by name on the runtime type or its bases, most derived first; an exception is printed and the loop goes on.</summary>
		internal static void send(Component c, string message) {
			MethodInfo method = findMessage(c.GetType(), message);
			if (method == null || c.destroyedFlag) {
				return;
			}
			try {
				// A coroutine message such as IEnumerator Start is invoked, but its body never
				// runs because nothing iterates what it returns. Unity runs such a message as a
				// coroutine.
				method.Invoke(c, null);
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException;
				string at = inner.StackTrace == null ? "" : inner.StackTrace.Split('\n')[0].Trim();
				log(inner.GetType().Name + ": " + inner.Message + " " + at);
			}
		}

		static MethodInfo findMessage(Type type, string message) {
			string key = type.FullName + "." + message;
			MethodInfo found;
			if (messages.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; found == null && t != null && t != typeof(Component); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == 0);
			}
			messages[key] = found;
			return found;
		}

		internal static void destroyLater(Object obj) {
			if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj)) {
				toDestroy.Add(obj);
			}
		}

		static void destroyNow(Object obj) {
			if (obj.destroyedFlag) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c.awoken) {
					send(c, "OnDestroy");
				}
				c.destroyedFlag = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToList()) {
				destroyNow(child.gameObject);
			}
			foreach (Component c in go.components.ToList()) {
				destroyNow(c);
			}
			Transform parent = go.transform.parentTransform;
			if (parent != null) {
				parent.children.Remove(go.transform);
			}
			go.destroyedFlag = true;
			objects.Remove(go);
		}
	}
}
