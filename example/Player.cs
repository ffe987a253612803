/*
 * Turns one typed command into simulated touches, keys, tilt, waits or multiplayer events, lets
 * game time pass so the game reacts, and returns a line of text to print. Do splits the command
 * and dispatches it. Tap uses ScreenPoint to find where a camera shows an object, then presses
 * there with Press; Swipe drags from the screen centre over several frames. Touches are set on
 * Input before a frame runs and released after it. Show reads an object's state without changing
 * it.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>The player's side of the start: turns typed lines into input and frames.</summary>
public static class Player
{
	public static string Do(string line)
	{
		// With a limit of 3, the third part keeps the rest of the line, spaces included, so "recv
		// p1 hello there" gives w[2] = "hello there".
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		// A blank or all-space line does nothing and prints an empty line.
		if (w.Length == 0) return "";
		string arg = w.Length > 1 ? w[1] : "";
		switch (w[0])
		{
			case "tap": return Tap(arg);
			case "swipe": return Swipe(arg);
			case "key":
				KeyCode k;
				// Case is ignored, so "key space" finds KeyCode.Space.
				if (!Enum.TryParse(arg, true, out k)) return "no key " + arg;
				Input.PressKey(k);
				Engine.Run(0.1f);
				return "key " + k;
			case "wait": Engine.Run(Number(arg)); return "waited " + arg + " s";
			// Takes everything after "show", so a name with spaces reaches Show whole; w is not
			// used here.
			case "show": return Show(line.Trim().Substring(4).Trim());
			case "tilt": Input.acceleration = new Vector3(Number(arg), 0, 0); return "tilt " + arg;
			case "press": Press(new Vector2(Number(arg), Number(w[2]))); return "pressed " + arg + " " + w[2];
			case "prefs": return string.Join("\n", PlayerPrefs.All.Select(p => p.Key + " = " + p.Value));
			// With no text after the sender, zero bytes are received.
			case "recv": GPGMultiplayer.receiveMessage(arg, Encoding.UTF8.GetBytes(w.Length > 2 ? w[2] : "")); Engine.Run(0.1f); return "received from " + arg;
			case "invite": GPGMultiplayer.receiveInvitation(arg); Engine.Run(0.1f); return "invitation from " + arg;
			default: return "unknown command: " + w[0];
		}
	}

	/// <summary>Presses and releases the finger where a camera of the scene shows the named object.</summary>
	public static string Tap(string name)
	{
		// GameObject.Find sees only active objects, so a hidden button reports as not on screen.
		GameObject target = GameObject.Find(name);
		if (!target) return "no " + name + " on screen";
		Vector3? point = ScreenPoint(target);
		if (point == null) return name + " can't be tapped";
		Press(point.Value);
		return "tapped " + name;
	}

	/// <summary>A finger pressed for one frame at the screen point, then released.</summary>
	static void Press(Vector2 point)
	{
		// The finger is down for exactly one frame and then up, so both the press and the release
		// are seen.
		Input.SetMouse(point, true);
		Engine.Frame();
		Input.SetMouse(point, false);
		Engine.Run(0.1f);
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	static Vector3? ScreenPoint(GameObject target)
	{
		// The first enabled collider in the object or its children is the spot to aim at. Without
		// one, the object can't be tapped.
		Collider col = target.GetComponentsInChildren<Collider>().FirstOrDefault(c => c.enabled);
		if (!col) return null;
		// Cameras with the highest depth are tried first, since their view is drawn on top.
		foreach (Camera cam in UnityEngine.Object.FindObjectsOfType<Camera>().OrderByDescending(c => c.depth))
		{
			Vector3 p = cam.WorldToScreenPoint(col.bounds.center);
			RaycastHit hit;
			// The collider's centre must be in front of the camera (z > 0) and inside the screen.
			// A ray back through that point must first hit the object or one of its children, so
			// anything in between blocks the tap.
			if (p.z > 0 && p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height && Physics.Raycast(cam.ScreenPointToRay(p), out hit) && hit.collider.transform.IsChildOfOrSelf(target.transform))
				return new Vector3(p.x, p.y, 0);
		}
		return null;
	}
	/// <summary>
	/// Walks up the parents until the root is met or the top is passed.
	/// </summary>
	static bool IsChildOfOrSelf(this Transform t, Transform root) { for (; t; t = t.parent) if (t == root) return true; return false; }

	public static string Swipe(string dir)
	{
		Vector2 from = new Vector2(Screen.width / 2, Screen.height / 2), by;
		switch (dir)
		{
			case "left": by = new Vector2(-1, 0); break;
			case "right": by = new Vector2(1, 0); break;
			case "up": by = new Vector2(0, 1); break;
			case "down": by = new Vector2(0, -1); break;
			default: return "swipe left|right|up|down";
		}
		Input.SetMouse(from, true);
		Engine.Frame();
		// Four frames of equal steps, each a sixteenth of the screen height. On a 480-pixel-high
		// screen the finger moves 30, 60, 90 and 120 pixels, then lifts at the 120 the last step
		// reached.
		for (int i = 1; i <= 4; i++) { Input.SetMouse(from + by * (Screen.height / 16f) * i, true); Engine.Frame(); }
		Input.SetMouse(from + by * (Screen.height / 4f), false);
		Engine.Run(0.1f);
		return "swiped " + dir;
	}

	public static string Show(string name)
	{
		// Falls back to Engine.Find when GameObject.Find, which sees only active objects, finds
		// nothing.
		GameObject g = GameObject.Find(name) ?? Engine.Find(name);
		if (!g) return "no " + name;
		var s = new StringBuilder(g.name + (g.activeInHierarchy ? " (active)" : " (inactive)") + " at " + g.transform.position);
		// Rotation and scale are listed only when they differ from identity and one.
		if (g.transform.rotation != Quaternion.identity) s.Append(" turned " + g.transform.eulerAngles);
		if (g.transform.localScale != Vector3.one) s.Append(" scale " + g.transform.localScale);
		TextMesh tm = g.GetComponent<TextMesh>();
		if (tm) s.Append(" text \"" + tm.text + "\"");
		GUIText gt = g.GetComponent<GUIText>();
		if (gt) s.Append(" text \"" + gt.text + "\"");
		SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
		if (sr && sr.sprite) s.Append(" sprite " + sr.sprite.name);
		Animator an = g.GetComponent<Animator>();
		if (an && an.state != null) s.Append(" animation " + an.state);
		AudioSource au = g.GetComponent<AudioSource>();
		if (au) s.Append(" sound " + (au.clip ? au.clip.name : "none") + (au.isPlaying ? " playing" : "") + (au.mute ? " muted" : ""));
		return s.ToString();
	}
}
