// Stand-in for the Unity engine (not Unity's code): box colliders, renderers as an on/off switch,
// the camera's screen rays and raycasts. No physics beyond boxes, no rendering.
using System;
using System.Linq;

namespace UnityEngine {
	// An axis-aligned box (center, size) about its transform
	public class Collider : Component {
		public bool enabled = true, isTrigger;
		public Vector3 center, size = new Vector3(1, 1, 1);

		Vector3 mid { get { return transform.position + center; } }

		internal bool Touches (Collider o) {
			if (!enabled || !o.enabled || !gameObject.activeInHierarchy || !o.gameObject.activeInHierarchy) return false;
			for (int k = 0; k < 3; k++) {
				if (Math.Abs(mid[k] - o.mid[k]) >= (size[k] + o.size[k]) / 2) return false;
			}
			return true;
		}

		// How far along the ray it enters the box, or -1
		internal float Enter (Ray ray, float maxDistance) {
			float near = 0, far = maxDistance;
			for (int k = 0; k < 3; k++) {
				float o = ray.origin[k] - mid[k], d = ray.direction[k], h = size[k] / 2;
				if (d == 0) { if (o < -h || o > h) return -1; continue; }
				float t1 = (-h - o) / d, t2 = (h - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	// Looks along +z from its position; screen origin bottom-left
	public class Camera : Component {
		public float fieldOfView = 60;

		public static Camera main { get { GameObject o = GameObject.FindGameObjectWithTag("MainCamera"); return o == null ? null : o.GetComponent<Camera>(); } }

		float focal { get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360); } }

		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray(transform.position, new Vector3((position.x - Screen.width / 2f) / focal, (position.y - Screen.height / 2f) / focal, 1));
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3(Screen.width / 2f + d.x / d.z * focal, Screen.height / 2f + d.y / d.z * focal, d.z);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	public static class Physics {
		// The nearest enabled collider on a masked layer; the point is where the ray enters it
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (Collider c in Host.Live().OfType<Collider>()) {
				if (!c.enabled || ((layerMask >> c.gameObject.layer) & 1) == 0) continue;
				float t = c.Enter(ray, maxDistance);
				if (t < 0) continue;
				maxDistance = t;
				hitInfo.point = ray.origin + ray.direction * t;
				hit = true;
			}
			return hit;
		}
	}
}
