// Stand-in for the Unity engine's player loop, messages, time, input, scenes and saved preferences.
// Engine is the host side: it runs frames and builds the scene the game asks for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool bodiesChanged;
		internal static string pendingLevel;
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>Builds the objects of the named scene; called when the game loads a level.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Exceptions the scripts threw; the engine logs them and goes on, as Unity does.</summary>
		public static List<Exception> Errors = new List<Exception>();
		public const float FrameTime = 0.02f;

		public static void Reset()
		{
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); resources.Clear(); Errors.Clear();
			pendingLevel = null; Time.time = 0; Time.timeScale = 1; Time.frameCount = 0;
			PlayerPrefs.prefs.Clear(); Input.Reset(); Physics.contacts.Clear();
			Application.loadedLevelName = null;
		}

		/// <summary>Loads the named scene at once, as the player does with the first scene.</summary>
		public static void Load(string level) { Application.LoadLevel(level); LoadPending(); }

		public static void Run(float seconds) { for (float t = FrameTime / 2; t < seconds; t += FrameTime) Frame(); }

		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.BeginFrame();
			foreach (MonoBehaviour b in Live())
				if (!b.started && Alive(b)) { b.started = true; Send(b, "Start"); }
			// Each frame runs exactly one FixedUpdate pass and one physics step of FrameTime
			// scaled by Time.timeScale, and none while timeScale is zero. Unity instead runs
			// FixedUpdate zero or more times per frame, each at fixedDeltaTime.
			if (Time.deltaTime > 0)
			{
				foreach (MonoBehaviour b in Live()) if (Alive(b) && b.started) Send(b, "FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			if (Input.GetMouseButtonDown(0) && Camera.main)
			{
				RaycastHit hit;
				if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
					SendAll(hit.collider.gameObject, "OnMouseDown");
			}
			foreach (MonoBehaviour b in Live()) if (Alive(b) && b.started) Send(b, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (MonoBehaviour b in Live()) if (Alive(b) && b.started) Send(b, "LateUpdate");
			foreach (MonoBehaviour b in Live()) if (Alive(b) && b.started) Send(b, "OnGUI");
			foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			LoadPending();
			Input.EndFrame();
		}

		internal static void LoadPending()
		{
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			Application.loadedLevelName = level;
			if (SceneBuilder != null) Build(() => SceneBuilder(level));
			foreach (MonoBehaviour b in Live()) Send(b, "OnLevelWasLoaded");
		}

		internal static bool loading;
		/// <summary>Host: makes objects as a scene load does: scripts wake only once all of them are there and set up.</summary>
		public static void Build(Action build)
		{
			loading = true;
			try { build(); } finally { loading = false; }
			foreach (GameObject g in objects.Where(g => g.activeInHierarchy).ToList())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
					if (!b.awoken && g.activeInHierarchy) Wake(b);
		}

		/// <summary>Host: the first object of the scene with this name, active or not.</summary>
		public static GameObject Find(string name) { return objects.FirstOrDefault(g => g.name == name); }

		static bool Alive(MonoBehaviour b) { return b && b.enabledField && b.gameObject.activeInHierarchy; }
		static List<MonoBehaviour> Live() { return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabledField).ToList(); }

		/// <summary>
		/// No OnDestroy message is sent here, whether a single component or a whole object is
		/// destroyed. Unity sends OnDestroy to each destroyed script that had been awoken.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				Component c = (Component)o;
				if (c is MonoBehaviour mb && mb.enabledField && c.gameObject.activeInHierarchy) Send(mb, "OnDisable");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				bodiesChanged = true;
				return;
			}
			if (g.activeInHierarchy) Deactivate(g);
			if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
			Kill(g);
		}
		static void Kill(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			coroutines.RemoveAll(c => c.owner.gameObject == g);
			foreach (Transform t in g.transform.children) Kill(t.gameObject);
			bodiesChanged = true;
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (b.enabledField && b && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}
		internal static void Activate(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (g.activeInHierarchy) Wake(b);
			foreach (Transform t in g.transform.children.ToList()) if (t.gameObject.activeSelfField) Activate(t.gameObject);
			bodiesChanged = true;
		}
		internal static void Deactivate(GameObject g)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
			{
				coroutines.RemoveAll(c => c.owner == b);
				if (b.enabledField && b.awoken && !loading) Send(b, "OnDisable");
			}
			foreach (Transform t in g.transform.children.ToList()) if (t.gameObject.activeSelfField) Deactivate(t.gameObject);
			bodiesChanged = true;
		}

		/// <summary>Calls the named message on the script, private or not, if it has one.</summary>
		public static object Send(MonoBehaviour b, string message, params object[] args) { return Call(b, message, IsMessage(message), args); }
		internal static object Call(MonoBehaviour b, string message, bool startCoroutine, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), message);
			if (m == null) return null;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
				if (r is IEnumerator e && startCoroutine) b.StartCoroutine(e);
				return r;
			}
			catch (TargetInvocationException ex)
			{
				Errors.Add(ex.InnerException);
				Debug.Log("Exception in " + b.GetType().Name + "." + message + ": " + ex.InnerException);
				return null;
			}
		}
		static bool IsMessage(string name) { return name.StartsWith("On") || name == "Start" || name == "Awake"; }

		internal static void SendAll(GameObject g, string message, params object[] args)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (Alive(b) || message.StartsWith("OnTrigger") || message.StartsWith("OnCollision")) Send(b, message, args);
		}

		static MethodInfo Method(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[key] = m;
		}

		static void RunInvokes()
		{
			foreach (GameObject g in objects.ToList())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
					foreach (var i in b.invokes.Where(i => i.Value <= Time.time).ToList())
						if (b && b.invokes.Remove(i)) Send(b, i.Key);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = routine.GetType().Name.Split('<', '>').ElementAtOrDefault(1) };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception ex) { Errors.Add(ex); Debug.Log("Exception in coroutine: " + ex); more = false; }
			if (!more) { c.done = true; coroutines.Remove(c); return; }
			object y = c.routine.Current;
			c.waitFor = y as Coroutine;
			c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
			c.resumeFrame = Time.frameCount + 1;
		}
		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!coroutines.Contains(c) || Time.frameCount < c.resumeFrame || Time.time < c.resumeAt - 1e-5f) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				Step(c);
			}
		}

		internal static GameObject Clone(GameObject source)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (source.activeSelfField) clone.SetActive(true);
			return clone;
		}
		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
			g.activeSelfField = parent != null && s.activeSelfField;
			map[s] = g; map[s.transform] = g.transform;
			if (parent) g.transform.Attach(parent);
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localRotation = s.transform.localRotation;
			g.transform.localScale = s.transform.localScale;
			foreach (Component c in s.components.Where(c => !(c is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in s.transform.children) CloneTree(t.gameObject, g.transform, map);
			return g;
		}
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Fields of game scripts are copied only when public and not marked
					// NonSerialized. A private field marked SerializeField, which Unity's
					// Instantiate copies, keeps its default in the clone. A field holding a plain
					// class object ends up shared with the source through Remap, while Unity gives
					// the clone its own copy of a serializable class.
					bool copy = t == typeof(Behaviour) ? f.Name == "enabledField" : t == typeof(MonoBehaviour) ? false
						: t.Assembly == engine || f.IsPublic;
					if (copy && !f.IsNotSerialized) f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object n;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out n) ? n : o;
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner; internal IEnumerator routine; internal string method;
		internal Coroutine waitFor; internal float resumeAt; internal int resumeFrame; internal bool done;
	}
	/// <summary>
	/// isDone tells only whether any level load is still pending, not whether this particular
	/// operation has finished.
	/// </summary>
	public sealed class AsyncOperation : YieldInstruction { public bool isDone { get { return Engine.pendingLevel == null; } } }

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
		public static int frameCount;
		/// <summary>
		/// The value is fixed at FrameTime and cannot be set, unlike Unity, where fixedDeltaTime is
		/// writable.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation(); }
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; return Engine.resources.TryGetValue(path, out o) ? o : null; }
		/// <summary>Host: registers a prefab under the name Resources.Load asks for; it leaves the scene.</summary>
		public static void Register(string path, GameObject prefab)
		{
			prefab.isAsset = true;
			prefab.activeSelfField = true;
			Engine.objects.Remove(prefab);
			foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true)) Engine.objects.Remove(t.gameObject);
			Engine.resources[path] = prefab;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Debug
	{
		public static Action<string> Output = Console.WriteLine;
		public static void Log(object message) { Output(message == null ? "Null" : message.ToString()); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and Engine.Reset clears them. Unity keeps them on disk
		/// between runs.
		/// </summary>
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		/// <summary>Host: every saved key and value, for the player's `prefs` command.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All { get { return prefs.OrderBy(p => p.Key); } }
	}

	public enum KeyCode { None, A = 97, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public static class Input
	{
		static bool held, wasHeld, down, up;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
		static bool? nextHeld;
		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		/// <summary>Host: the mouse button (a finger) is pressed at, moved to or released at a point from the next frame on.</summary>
		public static void SetMouse(Vector2 position, bool pressed) { mousePosition = position; nextHeld = pressed; }
		/// <summary>Host: the key goes down in the next frame (and up after it unless held).</summary>
		public static void PressKey(KeyCode key) { nextKeys.Add(key); }

		internal static void Reset() { held = wasHeld = down = up = false; nextHeld = null; keys.Clear(); keysDown.Clear(); nextKeys.Clear(); acceleration = mousePosition = Vector3.zero; }
		internal static void BeginFrame()
		{
			wasHeld = held;
			if (nextHeld.HasValue) { held = nextHeld.Value; nextHeld = null; }
			down = held && !wasHeld; up = !held && wasHeld;
			keysDown = new HashSet<KeyCode>(nextKeys.Where(k => !keys.Contains(k)));
			keys = nextKeys; nextKeys = new HashSet<KeyCode>();
		}
		internal static void EndFrame() { down = up = false; }

		/// <summary>
		/// Only button 0 is modelled, and it stands for a single finger. Any other button number
		/// always reads false.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}
	public class GUIStyleState { public Color textColor; public Texture2D background; }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public static class GUI
	{
		static bool In(Rect r) { return r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)); }
		public static void Label(Rect position, string text) { }
		/// <summary>
		/// This returns true on the frame the press starts inside the rectangle. Unity's GUI.Button
		/// reports a click when the button is released over it.
		/// </summary>
		public static bool Button(Rect position, string text) { return Input.GetMouseButtonDown(0) && In(position); }
		public static bool RepeatButton(Rect position, string text) { return Input.GetMouseButton(0) && In(position); }
	}

	/// <summary>Stands in for the device's Java side: records each static call and answers the type's default.</summary>
	public class AndroidJavaClass
	{
		public static List<string> Calls = new List<string>();
		public string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args) { Calls.Add(methodName + "(" + string.Join(",", args) + ")"); }
		public T CallStatic<T>(string methodName, params object[] args) { CallStatic(methodName, args); return default(T); }
	}
}
