// Stand-in for the Unity engine (not Unity's code): animation states, audio and the GUI calls.
// Nothing is drawn or heard: what was played and drawn is recorded for the host to print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Animation : Component, IEnumerable {
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator () { return states.GetEnumerator(); }

		// For the host: a state of the given length in seconds
		public AnimationState AddState (string name, float length, bool loop) {
			var s = new AnimationState { name = name, length = length, loop = loop };
			states.Add(s);
			return s;
		}

		// Starts the state from its beginning and stops the others on its layer (no blending)
		public void Play (string name) {
			AnimationState s = this[name];
			foreach (AnimationState o in states) { if (o.layer == s.layer) o.playing = false; }
			s.playing = true;
			s.time = 0;
		}

		public void CrossFade (string name) { Play(name); }

		public bool IsPlaying (string name) { return this[name].playing; }

		// Time runs at deltaTime x speed; passed events are sent to the object, as Unity's animation events are
		internal void Advance () {
			foreach (AnimationState s in states.Where(s => s.playing).ToArray()) {
				float was = s.time;
				s.time += Time.deltaTime * s.speed;
				foreach ((float time, string function) e in s.events) {
					if (Math.Floor((s.time - e.time) / s.length) > Math.Floor((was - e.time) / s.length)) gameObject.SendMessage(e.function);
				}
				if (!s.loop && s.time >= s.length) s.playing = false;
			}
		}

		internal override Component Clone () {
			var c = (Animation)base.Clone();
			c.states = states.Select(s => s.Copy()).ToList();
			return c;
		}
	}

	public class AnimationState {
		public string name;
		public float length, speed = 1, time;
		public int layer;
		public bool loop;
		internal bool playing;
		internal List<(float, string)> events = new List<(float, string)>();

		public void AddEvent (float time, string functionName) { events.Add((time, functionName)); }
		internal AnimationState Copy () { return (AnimationState)MemberwiseClone(); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public static readonly List<string> played = new List<string>(); // what was played, for the host to print
		public AudioClip clip;
		public bool playOnAwake;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			played.Add(clip.name);
		}

		void Awake () { if (playOnAwake) Play(); }
	}

	// Records what was drawn in the frame: texts, styles' background textures, alphas
	public static class GUI {
		public static readonly List<string> drawn = new List<string>();
		public static Matrix4x4 matrix;
		public static Color color = new Color(1, 1, 1, 1);

		public static void Box (Rect position, string text, GUIStyle style) { Label(position, text, style); }

		public static void Label (Rect position, string text, GUIStyle style) {
			if (style.normal.background != null) drawn.Add(style.normal.background.name);
			float a = style.normal.textColor.a;
			if (!string.IsNullOrEmpty(text)) drawn.Add("\"" + text + "\"" + (a < 1 ? string.Format(" (alpha {0:0.00})", a) : ""));
		}

		public static void DrawTexture (Rect position, Texture2D image) { drawn.Add(string.Format("{0} (alpha {1:0.00})", image.name, color.a)); }
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class Texture2D : Object { }

	public struct Rect {
		public Rect (float x, float y, float width, float height) { }
	}

	public struct Matrix4x4 {
		public static Matrix4x4 TRS (Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4(); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static implicit operator Color (Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
	}
}
