// Stand-in for the Unity engine (not Unity's code): the objects, components and messages that
// the game's scripts use, in one scene that Host steps frame by frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// Copies the object with its children and their components; references into its own hierarchy point into the copy
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).Copy(map);
			// Every copy is made active here, even a copy of an inactive prefab; Unity keeps the
			// original's active state.
			copy.SetActive(true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in map.Values.OfType<Component>())
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					object v = f.GetValue(c);
					if (v is Object o && map.ContainsKey(o)) {
						f.SetValue(c, map[o]);
					} else if (v is Object[] a) {
						a = (Object[])a.Clone();
						for (int i = 0; i < a.Length; i++) { if (a[i] != null && map.ContainsKey(a[i])) a[i] = map[a[i]]; }
						f.SetValue(c, a);
					}
				}
			return copy;
		}

		// Gone at once for messages and Find, removed at the frame's end
		public static void Destroy (Object obj) {
			// A component passed here is ignored, unlike Unity, which removes that component.
			if (obj is GameObject go) go.Kill();
		}

		public static void DontDestroyOnLoad (Object target) {
			(target is Component c ? c.gameObject : (GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();
		internal bool active = true, destroyed, kept;

		public GameObject (string name = "New Game Object") {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T> () where T : Component {
			// Inactive children are searched too, whereas Unity's form without includeInactive
			// skips inactive objects.
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray(); }

		public void SendMessage (string methodName, object value = null) {
			// A method missing on every component is skipped silently; by default Unity logs an
			// error when SendMessage finds no receiver.
			foreach (Component c in components.ToArray()) Host.Send(c, methodName, value);
		}

		public void BroadcastMessage (string methodName, SendMessageOptions options) {
			SendMessage(methodName);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.BroadcastMessage(methodName, options);
		}

		internal GameObject Copy (Dictionary<Object, Object> map) {
			var copy = new GameObject(name) { tag = tag, layer = layer, active = active };
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in components.Skip(1)) {
				Component k = c.Clone();
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in transform.children) child.gameObject.Copy(map).transform.parent = copy.transform;
			return copy;
		}

		internal void Kill () {
			destroyed = true;
			foreach (Transform child in transform.children) child.gameObject.Kill();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }
		internal bool started;

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public void BroadcastMessage (string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, options); }

		internal virtual Component Clone () {
			var c = (Component)MemberwiseClone();
			c.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) { Host.Run(this, null, routine); }

		public void StartCoroutine (string methodName) { Host.Run(this, methodName, (IEnumerator)Host.Find(GetType(), methodName).Invoke(this, null)); }

		public void StopCoroutine (string methodName) {
			foreach (Host.Routine r in Host.routines) { if (r.owner == this && r.name == methodName) r.done = true; }
		}
	}

	// Children follow their parent's position
	public class Transform : Component {
		Vector3 pos;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			get { return pos; }
			set {
				Vector3 d = value - pos;
				pos = value;
				// Only position changes are passed to children, and rotation changes leave them in
				// place, whereas Unity also turns children about the parent.
				foreach (Transform c in children) c.position = c.position + d;
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent {
			get { return up; }
			set {
				if (up != null) up.children.Remove(this);
				up = value;
				if (value != null) value.children.Add(this);
			}
		}
	}
}
