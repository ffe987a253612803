// Replacement for the iTween library: the move, rotate, scale, fade and value tweens src/ starts, run each frame by an iTween component on the target.
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInCubic, easeOutQuad, easeOutExpo, easeOutBack, easeOutElastic, easeOutBounce }
	public enum LoopType { none, loop, pingPong }
	enum K { move, rotate, scale, fade, value }

	K kind;
	bool by, local, rev, done;
	float time, delay, clock;
	EaseType ease;
	LoopType loop;
	Hashtable h;
	float[] start, end;
	Renderer[] rs;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable t = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			t[args[i]] = args[i + 1];
		return t;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, K.move, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, K.move, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, K.rotate, false); }
	/// <summary>x/y/z are whole turns about the object's own axes.</summary>
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, K.rotate, false, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, K.scale, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, K.scale, true); }
	/// <summary>"a" is the alpha of the material colour of the object's renderers and its children's.</summary>
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, K.fade, false); }
	public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, K.fade, true); }
	/// <summary>Tweens "from" to "to", handing each value to the "onupdate" method on "onupdatetarget".</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, K.value, false); }

	/// <summary>Stops every tween in the scene.</summary>
	public static void Stop()
	{
		foreach (iTween t in FindObjectsOfType(typeof(iTween)))
			t.Kill();
	}

	// Keys are matched in any case; "time" defaults to 1 s and the ease to easeOutExpo. A From form
	// sets the given value now and tweens back to the present one.
	static void Launch(GameObject target, Hashtable args, K kind, bool from, bool by = false)
	{
		iTween t = target.AddComponent<iTween>();
		Hashtable h = t.h = new Hashtable();
		foreach (DictionaryEntry e in args)
			h[e.Key.ToString().ToLower()] = e.Value;
		t.kind = kind;
		t.by = by;
		t.local = by || h["islocal"] is bool b && b;
		t.time = h.Contains("time") ? F(h["time"]) : 1f;
		t.delay = h.Contains("delay") ? F(h["delay"]) : 0f;
		t.clock = -t.delay;
		t.ease = Parse(h["easetype"], EaseType.easeOutExpo);
		t.loop = Parse(h["looptype"], LoopType.none);
		if (from)
		{
			t.end = t.Read();
			t.Write(t.Target(t.end));
		}
	}

	static float F(object o) { return System.Convert.ToSingle(o); }

	static T Parse<T>(object o, T d) where T : struct, System.Enum
	{
		return o == null ? d : o is T v ? v : System.Enum.Parse<T>(o.ToString(), true);
	}

	void Kill()
	{
		done = true;
		Destroy(this);
	}

	void Update()
	{
		if (done || (clock += Time.deltaTime) < 0)
			return;
		if (start == null)
		{
			// A newly running tween replaces a running one of the same kind on this object.
			foreach (iTween t in GetComponents<iTween>())
				if (t != this && t.kind == kind && kind != K.value && t.start != null)
					t.Kill();
			start = Read();
			if (end == null)
				end = Target(start);
		}
		float p = time > 0 ? clock / time : 1f, q = rev ? 1 - p : p;
		float k = q >= 1 ? 1 : q <= 0 ? 0 : Ease(q);
		float[] v = new float[start.Length];
		for (int i = 0; i < v.Length; i++)
			v[i] = start[i] + (end[i] - start[i]) * k;
		Write(v);
		if (p < 1)
			return;
		if (loop == LoopType.none)
			Kill();
		else
		{
			// Each repeat waits the delay again; pingPong runs the next leg backwards.
			clock = -delay;
			rev ^= loop == LoopType.pingPong;
		}
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutQuad: return -t * (t - 2);
			case EaseType.easeOutExpo: return 1 - System.MathF.Pow(2, -10 * t);
			case EaseType.easeOutBack: t -= 1; return t * t * (2.70158f * t + 1.70158f) + 1;
			case EaseType.easeOutElastic: return System.MathF.Pow(2, -10 * t) * System.MathF.Sin((t - 0.075f) * 2 * System.MathF.PI / 0.3f) + 1;
			case EaseType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
		}
		return t;
	}

	float[] Read()
	{
		Vector3 v;
		switch (kind)
		{
			case K.move: v = local ? transform.localPosition : transform.position; break;
			case K.rotate: v = local ? transform.localEulerAngles : transform.eulerAngles; break;
			case K.scale: v = transform.localScale; break;
			case K.fade:
				rs = GetComponentsInChildren<Renderer>();
				return System.Array.ConvertAll(rs, r => r.material.color.a);
			default: return new[] { F(h["from"]) };
		}
		return new[] { v.x, v.y, v.z };
	}

	// The end values: the given axes (or "position"), the rest kept from cur. RotateTo turns the
	// shorter way round; RotateBy adds whole turns.
	float[] Target(float[] cur)
	{
		float[] e = (float[])cur.Clone();
		if (kind == K.fade)
			for (int i = 0; i < e.Length; i++)
				e[i] = F(h["a"]);
		else if (kind == K.value)
			e[0] = F(h["to"]);
		else
		{
			if (h["position"] is Vector3 p)
				e = new[] { p.x, p.y, p.z };
			string[] axes = { "x", "y", "z" };
			for (int i = 0; i < 3; i++)
			{
				if (!h.Contains(axes[i]))
					continue;
				float v = F(h[axes[i]]);
				e[i] = by ? cur[i] + v * 360 : kind == K.rotate ? cur[i] + ((v - cur[i]) % 360 + 540) % 360 - 180 : v;
			}
		}
		return e;
	}

	void Write(float[] a)
	{
		switch (kind)
		{
			case K.move:
				if (local) transform.localPosition = new Vector3(a[0], a[1], a[2]);
				else transform.position = new Vector3(a[0], a[1], a[2]);
				break;
			case K.rotate:
				if (local) transform.localEulerAngles = new Vector3(a[0], a[1], a[2]);
				else transform.eulerAngles = new Vector3(a[0], a[1], a[2]);
				break;
			case K.scale: transform.localScale = new Vector3(a[0], a[1], a[2]); break;
			case K.fade:
				for (int i = 0; i < rs.Length; i++)
				{
					Color c = rs[i].material.color;
					c.a = a[i];
					rs[i].material.color = c;
				}
				break;
			default:
				GameObject go = h["onupdatetarget"] as GameObject ?? gameObject;
				foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
				{
					MethodInfo mi = m.GetType().GetMethod((string)h["onupdate"], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (mi != null)
						mi.Invoke(m, new[] { System.Convert.ChangeType(a[0], mi.GetParameters()[0].ParameterType) });
				}
				break;
		}
	}
}
