// Stand-in for the Unity player, the host's part: it keeps the scene's objects, sends the
// engine's messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
// OnLevelWasLoaded), runs coroutines, destroys objects at the end of a frame and loads the levels
// that the host registers. The example and the tests drive it; the game's code never calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<int, string> levelNames = new Dictionary<int, string>();
		static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		static string pendingLevel;
		static int deferDepth;
		internal static int frameCount;

		/// <summary>Exceptions that the game's code threw while the engine called it (logged, as Unity does).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Every URL that Application.OpenURL was given.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		/// <summary>Every call to the Java side (AndroidJNI.CallStatic...).</summary>
		public static readonly List<JavaCall> JavaCalls = new List<JavaCall>();
		/// <summary>What the Java side answers, by "class.method", e.g. "up/GameServices.isSignedIn".</summary>
		public static readonly Dictionary<string, object> JavaAnswers = new Dictionary<string, object>();
		/// <summary>The name of every clip that an AudioSource played.</summary>
		public static readonly List<string> Sounds = new List<string>();
		public static bool QuitRequested { get; internal set; }

		// ---- levels ----

		public static void RegisterLevel(string name, int index, Action build)
		{
			builders[name] = build;
			levelNames[index] = name;
		}

		internal static string LevelName(int index)
		{
			string name;
			if (!levelNames.TryGetValue(index, out name)) throw new UnityException("Level " + index + " is not in the build settings");
			return name;
		}

		internal static void RequestLoad(string name) { pendingLevel = name; }

		internal static AsyncOperation LoadAsync(string name)
		{
			AsyncOperation op = new AsyncOperation(name);
			loading.Add(op);
			return op;
		}

		/// <summary>Destroys every root object not kept by DontDestroyOnLoad, builds the level and sends OnLevelWasLoaded.</summary>
		public static void LoadLevel(string name)
		{
			Action build;
			if (!builders.TryGetValue(name, out build)) throw new UnityException("Level '" + name + "' couldn't be loaded");
			foreach (GameObject go in Roots().Where(g => !g.keptOnLoad)) DestroyNow(go);
			deferDepth++;
			try { build(); } finally { deferDepth--; }
			Application.loadedLevelName = name;
			Application.loadedLevel = levelNames.FirstOrDefault(p => p.Value == name).Key;
			AwakeNew(LiveObjects());
			foreach (GameObject go in LiveObjects())
				go.SendMessage("OnLevelWasLoaded", Application.loadedLevel, SendMessageOptions.DontRequireReceiver);
		}

		// ---- frames ----

		/// <summary>One frame: Start where due, Update, coroutines, LateUpdate, then destructions and a requested level.</summary>
		public static void Step(float deltaTime)
		{
			// Only Start, Update and LateUpdate run each frame; Unity also sends FixedUpdate on
			// its physics steps and OnGUI for GUI events.
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (AsyncOperation op in loading.ToArray()) AdvanceLoading(op);
			foreach (Behaviour b in Running().Where(b => !b.started)) { b.started = true; Messages.Send(b, "Start", null); }
			foreach (Behaviour b in Running().Where(b => b.started)) Messages.Send(b, "Update", null);
			Coroutines.Tick();
			foreach (Behaviour b in Running().Where(b => b.started)) Messages.Send(b, "LateUpdate", null);
			FlushDestroyed();
			Input.EndFrame();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadLevel(level); FlushDestroyed(); }
		}

		/// <summary>Steps frames of the given length until the seconds have passed.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Step(deltaTime);
		}

		static void FlushDestroyed()
		{
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
		}

		static void AdvanceLoading(AsyncOperation op)
		{
			// Progress follows a fixed schedule, not real loading: 0.3, 0.6, then 0.9, with
			// Math.Min capping any float excess. On the first frame that finds 0.9 with
			// allowSceneActivation set, the level loads, and progress ends at 1 with isDone set.
			// Unity's progress follows the actual load.
			if (op.progress >= 0.9f && op.allowSceneActivation)
			{
				loading.Remove(op);
				LoadLevel(op.level);
				op.progress = 1f;
				op.isDone = true;
			}
			else op.progress = Math.Min(0.9f, op.progress + 0.3f);
		}

		static IEnumerable<Behaviour> Running()
		{
			return LiveObjects().Where(g => !g.doomed).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled && !b.doomed).ToArray();
		}

		// ---- the device and the player's hands ----

		/// <summary>What the Java side does to call the game: a message to an active object by name.</summary>
		public static void UnitySendMessage(string objectName, string method, string argument)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) { Debug.LogError("UnitySendMessage: object " + objectName + " not found!"); return; }
			go.SendMessage(method, argument, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Sends a message to every active object, as the engine does with OnApplicationPause.</summary>
		public static void SendToAll(string message, object value)
		{
			foreach (GameObject go in LiveObjects().Where(g => g.activeInHierarchy))
				go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}

		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		public static void MouseDown(Vector2 position) { Input.mousePosition = position; Input.mouseHeld = true; Input.mouseDown = true; }
		public static void MouseUp(Vector2 position) { Input.mousePosition = position; Input.mouseHeld = false; Input.mouseUp = true; }
		public static void SetTouches(params Touch[] touches) { Input.touchList = touches.ToList(); }

		/// <summary>Marks an object tree as an asset (a prefab): out of the scene, copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in Tree(go)) { g.isAsset = true; objects.Remove(g); }
			return go;
		}

		/// <summary>Everything back to a fresh start but the JNI class and method ids.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Roots()) DestroyNow(go);
			objects.Clear();
			toDestroy.Clear();
			loading.Clear();
			Coroutines.Clear();
			pendingLevel = null;
			frameCount = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Input.Clear();
			Screen.Reset();
			SystemInfo.deviceModel = SystemInfo.DefaultModel;
			Application.Reset();
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "WelnoVan-" + Guid.NewGuid().ToString("N"));
			PlayerPrefs.Clear();
			AndroidJNI.ClearObjects();
			Exceptions.Clear();
			OpenedURLs.Clear();
			JavaCalls.Clear();
			JavaAnswers.Clear();
			Sounds.Clear();
			QuitRequested = false;
		}

		// ---- the engine's bookkeeping ----

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed).ToArray(); }
		static IEnumerable<GameObject> Roots() { return LiveObjects().Where(g => g.transform.parent == null).ToArray(); }

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static bool Deferring { get { return deferDepth > 0; } }
		internal static void Defer(bool on) { deferDepth += on ? 1 : -1; }

		/// <summary>Awake then OnEnable, per component, for the active objects that have not woken yet.</summary>
		internal static void AwakeNew(IEnumerable<GameObject> list)
		{
			foreach (GameObject go in list.ToArray())
				foreach (Behaviour b in go.components.ToArray().OfType<Behaviour>())
					Wake(b);
		}

		static void Wake(Behaviour b)
		{
			if (b.destroyed || b.gameObject.isAsset || b.awoken || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Messages.Send(b, "Awake", null);
			if (b.isActiveAndEnabled) Messages.Send(b, "OnEnable", null);
		}

		internal static void Added(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && !Deferring) Wake(b);
		}

		internal static void ChangeActivation(GameObject go, Action change)
		{
			Behaviour[] behaviours = Tree(go).SelectMany(g => g.components).OfType<Behaviour>().ToArray();
			bool[] before = behaviours.Select(b => b.isActiveAndEnabled).ToArray();
			change();
			if (Deferring || go.isAsset) return;
			for (int i = 0; i < behaviours.Length; i++)
			{
				Behaviour b = behaviours[i];
				if (b.destroyed) continue;
				if (!b.awoken) { Wake(b); continue; }
				bool now = b.isActiveAndEnabled;
				if (now && !before[i]) Messages.Send(b, "OnEnable", null);
				if (!now && before[i]) Messages.Send(b, "OnDisable", null);
				if (!b.gameObject.activeInHierarchy && b is MonoBehaviour) Coroutines.Stop((MonoBehaviour)b, c => true);
			}
		}

		internal static void EnabledChanged(Behaviour b, bool wasRunning)
		{
			if (Deferring || b.gameObject.isAsset || !b.awoken) return;
			bool now = b.isActiveAndEnabled;
			if (now && !wasRunning) Messages.Send(b, "OnEnable", null);
			if (!now && wasRunning) Messages.Send(b, "OnDisable", null);
		}

		internal static void DestroyLater(Object obj)
		{
			if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
			// A doomed object gets no more Start or Update, as in Unity.
			obj.doomed = true;
			if (obj is GameObject) foreach (GameObject g in Tree((GameObject)obj)) g.doomed = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				GameObject[] tree = Tree(go).ToArray();
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray()) Remove(c);
				foreach (GameObject g in tree) g.destroyed = true;
				go.transform.Detach();
				return;
			}
			Component component = (Component)obj;
			// Unity logs an error when asked to destroy a Transform and leaves the object as it
			// is; this stub throws instead, including from a deferred Destroy when the frame's
			// destructions run.
			if (component is Transform) throw new UnityException("Can't destroy Transform component");
			Remove(component);
			component.gameObject.components.Remove(component);
		}

		static void Remove(Component c)
		{
			if (c.destroyed) return;
			Behaviour b = c as Behaviour;
			if (b != null && b.isActiveAndEnabled && b.awoken) Messages.Send(b, "OnDisable", null);
			if (b != null && b.awoken) Messages.Send(b, "OnDestroy", null);
			if (c is MonoBehaviour) Coroutines.Stop((MonoBehaviour)c, r => true);
			c.destroyed = true;
		}
	}

	/// <summary>Calls the engine's messages by name, public or not, as Unity does.</summary>
	static class Messages
	{
		static readonly Dictionary<Tuple<Type, string>, List<MethodInfo>> cache = new Dictionary<Tuple<Type, string>, List<MethodInfo>>();

		static List<MethodInfo> Methods(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			List<MethodInfo> list;
			if (cache.TryGetValue(key, out list)) return list;
			list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
						&& !list.Any(x => x.GetParameters().Select(p => p.ParameterType).SequenceEqual(m.GetParameters().Select(p => p.ParameterType))))
						list.Add(m);
			cache[key] = list;
			return list;
		}

		static MethodInfo Pick(List<MethodInfo> methods, object value)
		{
			MethodInfo one = methods.FirstOrDefault(m => m.GetParameters().Length == 1
				&& (value != null ? m.GetParameters()[0].ParameterType.IsInstanceOfType(value) : !m.GetParameters()[0].ParameterType.IsValueType));
			MethodInfo none = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
			return value != null ? one ?? none : none ?? one;
		}

		/// <summary>True when the component has a method of that name.</summary>
		internal static bool Send(Component c, string name, object value)
		{
			List<MethodInfo> methods = Methods(c.GetType(), name);
			if (methods.Count == 0) return false;
			MethodInfo m = Pick(methods, value);
			if (m == null) { Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name); return true; }
			try
			{
				object result = m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : null);
				if (result is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e) { Player.Report(e); }
			return true;
		}

		internal static object Invoke(Component c, string name, object value)
		{
			List<MethodInfo> methods = Methods(c.GetType(), name);
			MethodInfo m = methods.Count == 0 ? null : Pick(methods, value);
			if (m == null) throw new UnityException("Coroutine '" + name + "' couldn't be started!");
			try { return m.Invoke(c, m.GetParameters().Length == 1 ? new object[] { value } : null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
	}

	static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, waitingFor = Coroutine.NotWaiting };
			c.stack.Push(routine);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			running.Add(c);
			Run(c);
			return c;
		}

		static void Run(Coroutine c)
		{
			try { c.Advance(); }
			catch (Exception e) { c.done = true; Player.Report(e); }
			if (c.done) running.Remove(c);
		}

		internal static void Tick()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; running.Remove(c); continue; }
				Run(c);
			}
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in running.Where(c => ReferenceEquals(c.owner, owner) && which(c)).ToArray())
			{
				c.done = true;
				running.Remove(c);
			}
		}

		internal static void Clear() { running.Clear(); }
	}
}
