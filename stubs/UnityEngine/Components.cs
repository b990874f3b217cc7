// Stand-in for the Unity engine's plain components and assets: renderers, Sprite, TextMesh, Light, particles, audio, Animator, NavMeshAgent.
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class MeshRenderer : Renderer {
	}

	public class Sprite : Object {
		public Sprite (string name) {
			this.name = name;
		}
	}

	public class TextMesh : Component {
		public string text;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Light : Behaviour {
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class AudioClip : Object {
		public float length;

		public AudioClip (string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Animator : Behaviour {
		private OrderedDictionary<string, bool> bools = new OrderedDictionary<string, bool> ();
		public bool applyRootMotion;

		/// <summary>
		/// The flags that the scripts have set, in the order first set; for the host to show.
		/// </summary>
		public IReadOnlyDictionary<string, bool> flags { get { return bools; } }

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			return bools.TryGetValue (name, out bool value) && value;
		}

		internal override Component CloneFor (GameObject copy) {
			Animator a = (Animator)base.CloneFor (copy);
			a.bools = new OrderedDictionary<string, bool> (bools);
			return a;
		}
	}

	public enum NavMeshPathStatus {
		PathComplete,
		PathPartial
	}

	/// <summary>
	/// Walks straight to its destination at speed (there is no navmesh) and stands once within
	/// stoppingDistance.
	/// </summary>
	public class NavMeshAgent : Behaviour {
		public float speed;
		public float stoppingDistance;
		private Vector3 destination;
		private bool stopped;

		public bool hasPath { get; private set; }
		public bool pathPending { get { return false; } }
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
		public float remainingDistance { get { return Vector3.Distance (transform.position, destination); } }
		public Vector3 velocity { get; private set; }

		public bool SetDestination (Vector3 target) {
			destination = target;
			hasPath = true;
			return true;
		}

		public void Stop () {
			stopped = true;
			velocity = Vector3.zero;
		}

		public void Resume () {
			stopped = false;
		}

		void Update () {
			if (stopped || !hasPath) {
				return;
			}
			Vector3 way = destination - transform.position;
			velocity = way.normalized * speed;
			transform.position = way.magnitude <= speed * Time.deltaTime ? destination : transform.position + velocity * Time.deltaTime;
			if (remainingDistance <= stoppingDistance) {
				hasPath = false;
				velocity = Vector3.zero;
			}
		}
	}
}
