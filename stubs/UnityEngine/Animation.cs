// Stands in for part of Unity: Animation, AnimationClip and AnimationEvent, timed in scaled time.
using System.Collections.Generic;

namespace UnityEngine {
	public enum PlayMode {
		StopSameLayer, StopAll
	}

	public class AnimationEvent {
		public string functionName;
		public float time;
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object {
		public float length;
		public float frameRate = 60;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent e) {
			events.Add(e);
		}
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		float elapsed;

		public bool isPlaying {
			get { return playing != null; }
		}

		public void AddClip(AnimationClip source, string newName) {
			clips[newName] = source;
		}

		/// <summary>A clip of (last - first) / frameRate seconds.</summary>
		public void AddClip(AnimationClip source, string newName, int firstFrame, int lastFrame) {
			clips[newName] = new AnimationClip { name = newName, frameRate = source.frameRate, length = (lastFrame - firstFrame) / source.frameRate };
		}

		public AnimationClip GetClip(string name) {
			AnimationClip found;
			return clips.TryGetValue(name, out found) ? found : null;
		}

		public bool Play() {
			return start(clip);
		}

		public bool Play(string name) {
			return start(GetClip(name));
		}

		public bool Play(string name, PlayMode mode) {
			// The mode is ignored, and any Play replaces the one playing clip. Unity's
			// StopSameLayer stops only clips on the same layer.
			return start(GetClip(name));
		}

		bool start(AnimationClip c) {
			playing = c;
			elapsed = 0;
			return c != null;
		}

		/// <summary>Called by the player loop: moves the clip on and fires the events it passes.</summary>
		internal void advance(float dt) {
			if (playing == null || !enabled) {
				return;
			}
			AnimationClip current = playing;
			float before = elapsed;
			elapsed += dt;
			foreach (AnimationEvent e in current.events.ToArray()) {
				if (e.time > before && e.time <= elapsed) {
					foreach (Component c in gameObject.components.ToArray()) {
						Engine.send(c, e.functionName);
					}
				}
			}
			if (playing == current && elapsed >= current.length) {
				playing = null;
			}
		}
	}
}
