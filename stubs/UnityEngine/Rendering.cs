// Stands in for part of Unity: textures, materials, renderers, text meshes, particles and sound, all plain.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Font : Object {
	}

	public class Material : Object {
		public Color color = Color.white;

		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			color = source.color;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
		Material assigned;
		bool own;

		/// <summary>Reading gives this renderer's own copy of its material, or a new one when none is set.</summary>
		public Material material {
			get {
				if (!own) {
					assigned = assigned == null ? new Material() : new Material(assigned);
					own = true;
				}
				return assigned;
			}
			set {
				assigned = value;
				own = false;
			}
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[2];
		public float startWidth;
		public float endWidth;

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}

		public void SetWidth(float start, float end) {
			startWidth = start;
			endWidth = end;
		}
	}

	public class TextMesh : Component {
		public string text = "";
		public Font font;
		public int fontSize;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
	}

	public class AudioClip : Object {
	}

	/// <summary>No sound: the source keeps its settings only.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool mute;
		public bool bypassEffects;
		public bool playOnAwake = true;

		public void Play() {
		}
	}

	public static class AudioListener {
		public static bool pause;
		public static float volume = 1;
	}
}
