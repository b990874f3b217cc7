using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: builds the scenes from the game's scripts, plays frames, turns
/// typed commands into the player's input and scene events, and swaps scenes when a script loads
/// one.
/// </summary>
public partial class Host {
	private string scene;
	private bool built;
	static readonly string [] commands = { "wait", "click", "drag", "touch", "key", "enter", "goto", "bump", "hurt", "event", "show" };

	public Host (string scene) {
		Engine.Reset ();
		this.scene = scene;
	}

	/// <summary>
	/// One command a line until quit or the end of input.
	/// </summary>
	public void Run (TextReader input) {
		if (!InBuild (scene)) {
			return;
		}
		for (string line = input.ReadLine (); line != null && line.Trim () != "quit"; line = input.ReadLine ()) {
			try {
				Do (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// The scene is built before the first command that is not pref, so saved settings given first
	/// are there when it loads.
	/// </summary>
	public void Do (string command) {
		string [] w = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		if (w [0] == "pref") {
			Pref (w [1], w [2]);
			return;
		}
		if (!commands.Contains (w [0])) {
			throw new ArgumentException ("unknown command " + w [0]);
		}
		if (!built) {
			built = true;
			Build (scene);
		}
		string name = w [0] == "show" ? string.Join (" ", w.Skip (1)) : null;
		GameObject target = w [0] == "wait" || w [0] == "key" || name == "Time" || name == "AudioListener" ? null : Find (name ?? w [1]);
		GameObject who = w [0] == "enter" || w [0] == "goto" || w [0] == "bump" ? Find (w.Length > 2 ? w [2] : "Player") : null;
		switch (w [0]) {
		case "wait":
			Wait (float.Parse (w [1], CultureInfo.InvariantCulture));
			break;
		case "click":
			Input.mouseButtonDown = true;
			Input.mousePosition = Camera.main == null ? Vector3.zero : Camera.main.WorldToScreenPoint (target.transform.position);
			Mouse (target, "OnMouseDown");
			Mouse (target, "OnMouseUp");
			Frame ();
			break;
		case "drag":
			Input.mouseButtonDown = true;
			Mouse (target, "OnMouseDown");
			float step = float.Parse (w [2], CultureInfo.InvariantCulture) / 10;
			for (int i = 0; i < 10; i++) {
				Input.mousePosition.x += step;
				Mouse (target, "OnMouseDrag");
				Frame ();
			}
			Mouse (target, "OnMouseUp");
			break;
		case "touch":
			Camera ui = GameObject.FindGameObjectWithTag ("UICamera").GetComponent<Camera> ();
			Input.touches = new [] {
				new Touch { phase = TouchPhase.Stationary },
				new Touch { phase = TouchPhase.Began, position = ui.WorldToScreenPoint (target.transform.position) }
			};
			Frame ();
			break;
		case "key":
			Input.keysDown.Add ((KeyCode)Enum.Parse (typeof (KeyCode), w [1]));
			Frame ();
			break;
		case "enter":
			target.SendMessage ("OnTriggerEnter", who.GetComponent<Collider> ());
			target.SendMessage ("OnTriggerStay", who.GetComponent<Collider> ());
			break;
		case "goto":
			who.transform.position = target.transform.position;
			break;
		case "bump":
			Collision collision = new Collision (who.GetComponent<Collider> ());
			target.SendMessage ("OnCollisionEnter", collision);
			target.SendMessage ("OnCollisionStay", collision);
			break;
		case "hurt":
			target.GetComponent<vp_DamageHandler> ().CurrentHealth -= float.Parse (w [2], CultureInfo.InvariantCulture);
			break;
		case "event":
			target.SendMessage (w [2], w.Length > 3 ? (object)int.Parse (w [3]) : null);
			break;
		case "show":
			Console.WriteLine (name == "Time" ? "Time time=" + Text (Time.time) + " timeScale=" + Text (Time.timeScale) : name == "AudioListener" ? "AudioListener volume=" + Text (AudioListener.volume) : Describe (target));
			break;
		}
	}

	/// <summary>
	/// The pointer's messages reach only an object with an enabled collider.
	/// </summary>
	static void Mouse (GameObject target, string message) {
		if (target.GetComponents<Collider> ().Any (c => c.enabled)) {
			target.SendMessage (message);
		}
	}

	/// <summary>
	/// A whole number is saved as an int, one with a point as a float, anything else as a string.
	/// </summary>
	static void Pref (string key, string value) {
		if (int.TryParse (value, out int i)) {
			PlayerPrefs.SetInt (key, i);
		} else if (value.Contains ('.') && float.TryParse (value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) {
			PlayerPrefs.SetFloat (key, f);
		} else {
			PlayerPrefs.SetString (key, value);
		}
	}

	public void Wait (float seconds) {
		for (int i = 0; i < Math.Round (seconds / Engine.step); i++) {
			Frame ();
		}
	}

	/// <summary>
	/// One frame; a scene that the scripts asked for replaces the old one after it, unless the
	/// build has no scene of that name.
	/// </summary>
	public void Frame () {
		Engine.Frame ();
		string next = Engine.sceneToLoad;
		Engine.sceneToLoad = null;
		if (next != null && InBuild (next)) {
			Engine.Clear ();
			Console.WriteLine ("scene " + next);
			Build (next);
		}
	}

	/// <summary>
	/// Whether the game has a scene of that name; when it has not, the host says so.
	/// </summary>
	static bool InBuild (string name) {
		if (!scenes.Contains (name)) {
			Console.WriteLine ("no scene " + name);
		}
		return scenes.Contains (name);
	}

	/// <summary>
	/// An active object of that name first, else an inactive one; "Player" is the active object
	/// tagged Player.
	/// </summary>
	public GameObject Find (string name) {
		if (name == "Player") {
			return GameObject.FindGameObjectWithTag ("Player");
		}
		IEnumerable<GameObject> named = Engine.objects.Where (o => o.name == name);
		return named.FirstOrDefault (o => o.activeInHierarchy) ?? named.FirstOrDefault () ?? throw new ArgumentException ("no object " + name);
	}

	/// <summary>
	/// One line: the object, whether it is active, where it is and how it is turned, and per
	/// component its public values (an array's items in brackets, an activity's state, an image's
	/// alpha, an animator's flags in the order first set), then its children in brackets.
	/// </summary>
	public static string Describe (GameObject o) {
		string line = o.name + " (" + (o.activeInHierarchy ? "active" : "inactive") + ", " + o.tag + ") at " + o.transform.position;
		line += (Quaternion.Angle (o.transform.rotation, Quaternion.identity) > 0 ? " turned " + o.transform.rotation : "") + ":";
		foreach (Component c in o.GetComponents<Component> ().Where (c => !(c is Transform))) {
			line += " " + c.GetType ().Name + " {";
			foreach (MemberInfo m in c.GetType ().GetMembers (BindingFlags.Public | BindingFlags.Instance)) {
				Type type = (m as FieldInfo)?.FieldType ?? (m as PropertyInfo)?.PropertyType;
				bool shown = type != null && (Simple (type) || type.IsArray && Simple (type.GetElementType ()) || type == typeof (vp_Activity));
				if (shown && m.DeclaringType != typeof (Component) && m.DeclaringType != typeof (UnityEngine.Object) && !(m is PropertyInfo p && p.GetIndexParameters ().Length > 0)) {
					object value = m is FieldInfo f ? f.GetValue (c) : ((PropertyInfo)m).GetValue (c);
					line += " " + m.Name + (value is vp_Activity activity ? ".Active=" + activity.Active : "=" + Text (value));
				}
			}
			if (c is Image image) {
				line += " alpha=" + Text (image.canvasRenderer.GetAlpha ());
			}
			if (c is Animator animator) {
				foreach (KeyValuePair<string, bool> flag in animator.flags) {
					line += " " + flag.Key + "=" + flag.Value;
				}
			}
			line += " }";
		}
		for (int i = 0; i < o.transform.childCount; i++) {
			line += " [" + Describe (o.transform.GetChild (i).gameObject) + "]";
		}
		return line;
	}

	static bool Simple (Type type) {
		return type.IsPrimitive || type.IsEnum || type == typeof (string) || type.IsValueType && type.Namespace == "UnityEngine" || typeof (UnityEngine.Object).IsAssignableFrom (type);
	}

	/// <summary>
	/// An object by its name, a missing one as null, an array's items in brackets; a backslash and
	/// a line break are written out so that they differ.
	/// </summary>
	static string Text (object value) {
		if (value is Array items) {
			return "[" + string.Join (", ", items.Cast<object> ().Select (Text)) + "]";
		}
		string text = value == null || value is UnityEngine.Object u && u == null ? "null" : value is UnityEngine.Object named ? named.name : Convert.ToString (value, CultureInfo.InvariantCulture);
		return text.Replace ("\\", "\\\\").Replace ("\n", "\\n");
	}
}
