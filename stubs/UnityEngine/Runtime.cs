// Stands in for part of Unity: Time, Application, Screen, Debug, Random, Resources and Android's Java bridge.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;

		/// <summary>The real-time clock goes on: in a process that starts the game again it never runs back.</summary>
		internal static void reset() {
			deltaTime = time = timeSinceLevelLoad = 0;
			timeScale = 1;
		}

		internal static void beginFrame(float step) {
			deltaTime = step * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += step;
		}
	}

	public enum RuntimePlatform {
		OSXPlayer, WindowsPlayer, LinuxPlayer, Android, IPhonePlayer
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate = -1;

		/// <summary>A desktop platform: Android's paths are not taken here.</summary>
		public static RuntimePlatform platform {
			get { return RuntimePlatform.LinuxPlayer; }
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) {
			Engine.loadLater(index);
		}

		public static void Quit() {
			Engine.quitRequested = true;
		}
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Debug {
		public static bool isDebugBuild {
			get { return Engine.developmentBuild; }
		}

		public static void Log(object message) {
			Engine.log("" + message);
		}
	}

	/// <summary>Seeded the same way at every start, so runs repeat.</summary>
	public static class Random {
		static System.Random generator = new System.Random(12345);

		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}

		public static float value {
			get { return (float)generator.NextDouble(); }
		}

		public static Vector3 insideUnitSphere {
			get {
				while (true) {
					Vector3 v = new Vector3(value * 2 - 1, value * 2 - 1, value * 2 - 1);
					if (v.sqrMagnitude <= 1) {
						return v;
					}
				}
			}
		}
	}

	public static class Resources {
		/// <summary>A texture for a file of that path, any extension, under the program's Resources folder.</summary>
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string folder = Path.GetDirectoryName(file);
			if (!Directory.Exists(folder)) {
				return null;
			}
			string found = Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(file));
			return found == null ? null : new Texture2D { name = Path.GetFileName(file) };
		}
	}

	/// <summary>Android's Java bridge is not here: the calls compile and do nothing.</summary>
	public class AndroidJavaObject {
		public void Call(string methodName, params object[] args) {
		}

		public T GetStatic<T>(string fieldName) {
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) {
		}
	}
}
