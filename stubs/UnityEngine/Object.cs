// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// A destroyed object equals null, as the scripts expect after Destroy.
		/// </summary>
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Object o && this == o;
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		public override string ToString () {
			return name + " (" + GetType ().FullName + ")";
		}

		/// <summary>
		/// Happens at once; a GameObject goes with its children and components.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj is GameObject go && go != null) {
				go.Remove ();
			} else if (obj is Component c && c != null) {
				c.Remove ();
			}
		}

		/// <summary>
		/// Clones a GameObject with its children and components; the clone of an inactive prefab
		/// stays inactive.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = ((GameObject)original).Clone (null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (clone.activeSelf) {
				clone.Wake ();
			}
			return clone;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool isStatic;
		internal List<Component> components = new List<Component> ();
		private bool active = true;

		/// <summary>
		/// A RectTransform among the types becomes the object's transform, as on a UI object.
		/// </summary>
		public GameObject (string name, params Type [] components) {
			this.name = name;
			Type transformType = components.FirstOrDefault (t => typeof (Transform).IsAssignableFrom (t));
			transform = (Transform)Activator.CreateInstance (transformType ?? typeof (Transform));
			Attach (transform);
			Engine.objects.Add (this);
			foreach (Type t in components) {
				if (t != transformType) {
					AddComponent (t);
				}
			}
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) {
				Wake ();
			} else if (was && !activeInHierarchy) {
				Sleep ();
			}
		}

		/// <summary>
		/// Sends Awake (the first time) and OnEnable to the components here and below.
		/// </summary>
		internal void Wake () {
			foreach (Component c in components.ToArray ()) {
				if (c is Behaviour b && activeInHierarchy) {
					b.Activate ();
				}
			}
			foreach (Transform child in transform.children.ToArray ()) {
				if (child.gameObject.activeInHierarchy) {
					child.gameObject.Wake ();
				}
			}
		}

		/// <summary>
		/// Deactivation ends the coroutines of the components here and below.
		/// </summary>
		internal void Sleep () {
			foreach (Component c in components) {
				(c as Behaviour)?.Deactivate ();
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Sleep ();
			}
		}

		internal void Remove () {
			Sleep ();
			foreach (Transform child in transform.children.ToArray ()) {
				child.gameObject.Remove ();
			}
			foreach (Component c in components) {
				c.destroyed = true;
			}
			transform.SetParent (null);
			Engine.objects.Remove (this);
			destroyed = true;
		}

		internal GameObject Clone (Transform parent) {
			GameObject copy = new GameObject (name, transform.GetType ()) { tag = tag, isStatic = isStatic, active = false };
			copy.transform.SetParent (parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components) {
				if (c != transform) {
					copy.Attach (c.CloneFor (copy));
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone (copy.transform);
			}
			copy.active = active;
			return copy;
		}

		void Attach (Component c) {
			c.gameObject = this;
			c.name = name;
			components.Add (c);
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type);
			Attach (c);
			if (c is Behaviour b && activeInHierarchy) {
				b.Activate ();
			}
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T [] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		public T GetComponentInChildren<T> () {
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// This object's components, then its active children's, depth first.
		/// </summary>
		public T [] GetComponentsInChildren<T> () {
			List<T> found = new List<T> (components.OfType<T> ());
			foreach (Transform child in transform.children) {
				if (child.gameObject.activeSelf) {
					found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
				}
			}
			return found.ToArray ();
		}

		public T GetComponentInParent<T> () {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) {
					return c;
				}
			}
			return default (T);
		}

		/// <summary>
		/// Calls the method on each MonoBehaviour here that has it; one that returns IEnumerator
		/// starts as a coroutine. An inactive object gets no message.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			if (!activeInHierarchy) {
				return;
			}
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour b) {
					Engine.Call (b, methodName, value);
				}
			}
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject [] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () {
			return gameObject.GetComponentInChildren<T> ();
		}

		public T [] GetComponentsInChildren<T> () {
			return gameObject.GetComponentsInChildren<T> ();
		}

		public T GetComponentInParent<T> () {
			return gameObject.GetComponentInParent<T> ();
		}

		/// <summary>
		/// A field-by-field copy that belongs to the clone.
		/// </summary>
		internal virtual Component CloneFor (GameObject copy) {
			Component c = (Component)MemberwiseClone ();
			c.gameObject = copy;
			return c;
		}

		internal void Remove () {
			(this as Behaviour)?.Deactivate ();
			gameObject.components.Remove (this);
			destroyed = true;
		}
	}

	public class Behaviour : Component {
		private bool isEnabled = true;
		internal bool awoken;
		internal bool started;
		/// <summary>
		/// OnEnable has been sent and the behaviour gets its frame messages.
		/// </summary>
		internal bool live;

		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				live &= value;
				if (value && awoken && gameObject.activeInHierarchy) {
					Activate ();
				}
			}
		}

		internal void Activate () {
			if (!awoken) {
				awoken = true;
				Engine.Call (this, "Awake");
			}
			if (isEnabled && !live) {
				live = true;
				Engine.Call (this, "OnEnable");
			}
		}

		internal void Deactivate () {
			live = false;
			foreach (Coroutine c in Engine.coroutines) {
				c.stopped |= c.owner == this;
			}
		}

		internal override Component CloneFor (GameObject copy) {
			Behaviour b = (Behaviour)base.CloneFor (copy);
			b.awoken = b.started = b.live = false;
			return b;
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine (string methodName) {
			return (Coroutine)Engine.Call (this, methodName);
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			return StartCoroutine (routine, null);
		}

		/// <summary>
		/// The first step runs at once.
		/// </summary>
		internal Coroutine StartCoroutine (IEnumerator routine, string methodName) {
			Coroutine c = new Coroutine { owner = this, name = methodName, routine = routine };
			Engine.coroutines.Add (c);
			c.Step ();
			return c;
		}

		public void StopCoroutine (string methodName) {
			foreach (Coroutine c in Engine.coroutines) {
				c.stopped |= c.owner == this && c.name == methodName;
			}
		}

		public void StopCoroutine (Coroutine routine) {
			routine.stopped = true;
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal bool stopped;
		internal int frame;
		internal double until;

		/// <summary>
		/// Runs to the next yield: null waits a frame, WaitForSeconds waits game time.
		/// </summary>
		internal void Step () {
			try {
				if (!routine.MoveNext ()) {
					stopped = true;
					return;
				}
			} catch (Exception e) {
				stopped = true;
				Debug.LogException (e);
				return;
			}
			frame = Engine.frame;
			until = Engine.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class Transform : Component {
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value); }
		}

		/// <summary>
		/// Keeps the world position and rotation.
		/// </summary>
		public void SetParent (Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentTransform?.children.Remove (this);
			parentTransform = p;
			p?.children.Add (this);
			position = pos;
			rotation = rot;
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		/// <summary>
		/// Moves along the transform's own axes.
		/// </summary>
		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}

		public void Rotate (Vector3 eulers) {
			localRotation = localRotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
		}
	}

	public class RectTransform : Transform {
	}
}
