// Stand-in for the Unity engine's physics and camera: colliders, Rigidbody, rays, Physics.Raycast, Collision, Camera.
using System;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody> (); } }

		/// <summary>
		/// The axis-aligned box the collider fills: a unit box unless it says otherwise.
		/// </summary>
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public class MeshCollider : Collider {
	}

	public enum ForceMode {
		Force,
		Impulse,
		VelocityChange
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;

		/// <summary>
		/// A unit mass: a force acts over the frame, an impulse or velocity change at once.
		/// </summary>
		public void AddForce (Vector3 force, ForceMode mode) {
			velocity += mode == ForceMode.Force ? force * Time.deltaTime : force;
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;

		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			return Raycast (ray.origin, ray.direction, out hitInfo);
		}

		/// <summary>
		/// The nearest enabled collider on an active object whose box the ray enters; a box that
		/// holds the ray's start is not hit.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<Collider> ()) {
				Vector3 low = c.transform.position + c.Center - c.Size / 2;
				Vector3 high = low + c.Size;
				float near = float.MinValue;
				float far = float.MaxValue;
				for (int i = 0; i < 3; i++) {
					if (Math.Abs (d [i]) < 1e-9f) {
						if (origin [i] < low [i] || origin [i] > high [i]) {
							far = float.MinValue;
						}
						continue;
					}
					float t1 = (low [i] - origin [i]) / d [i];
					float t2 = (high [i] - origin [i]) / d [i];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (c.enabled && near <= far && near > 0 && near < hitInfo.distance) {
					hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Collision {
		public Collider collider;

		public Collision (Collider collider) {
			this.collider = collider;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Camera : Behaviour {
		public float [] layerCullDistances = new float [32];

		/// <summary>
		/// The first active camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		/// <summary>
		/// Starts at the camera moved position.x along its right and position.y along its up, and
		/// goes along its forward.
		/// </summary>
		public Ray ScreenPointToRay (Vector3 position) {
			Quaternion r = transform.rotation;
			return new Ray (transform.position + r * (Vector3.right * position.x + Vector3.up * position.y), r * Vector3.forward);
		}

		public Vector3 WorldToScreenPoint (Vector3 position) {
			return Quaternion.Inverse (transform.rotation) * (position - transform.position);
		}
	}
}
