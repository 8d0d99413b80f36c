// A plain stand-in for the engine's API, written for these scripts: audio, lights, cameras,
// rendering parts and animation. Nothing is heard or drawn; what the scripts read back holds.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool playOnAwake = true;
		public float maxDistance = 500;
		bool playing;
		float end;

		// True until the clip's length over |pitch| has passed in Time.time, for ever with loop.
		public bool isPlaying { get { return playing && (loop || Time.time < end); } }

		public void Play() {
			playing = clip;
			if (playing)
				end = Time.time + clip.length / Math.Abs(pitch);
		}

		public void Stop() { playing = false; }

		/// <summary>
		/// Unity's Pause keeps the play position for a later Play; here it is the same as Stop, so
		/// Play starts the clip again from its beginning.
		/// </summary>
		public void Pause() { playing = false; }

		/// <summary>
		/// Unity plays the clip over whatever is playing; here nothing happens, and isPlaying
		/// doesn't change.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener {
		public static bool pause;
		public static float volume = 1;
	}

	public enum LightType { Point }

	public class Light : Behaviour {
		public float intensity = 1;
		public float range = 10;
		public LightType type = LightType.Point;
	}

	public class Camera : Behaviour {
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	// new Texture2D(w, h) is the blank placeholder for art.
	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Shader shader;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public void SetTexture(string name, Texture texture) { textures[name] = texture; }

		public Texture GetTexture(string name) { return textures[name]; }

		public void SetTextureScale(string name, Vector2 scale) { scales[name] = scale; }

		public Vector2 GetTextureScale(string name) { return scales[name]; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Mesh : Object {
		public Bounds bounds;
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public static class RenderSettings {
		public static Color ambientLight;
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		public AnimationClip clip;
		public float time;
		public float speed = 1;

		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public bool isPlaying;

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }

		public AnimationState this[string name] { get { return states[name]; } }

		/// <summary>
		/// Nothing is animated here: Play always returns true and sets isPlaying, which no code in
		/// this stub clears, where Unity's isPlaying ends with the clip.
		/// </summary>
		public bool Play() { return isPlaying = true; }
	}
}
