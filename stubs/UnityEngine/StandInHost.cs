// Not part of Unity: the stand-in engine's world and the host's handle on it. It keeps the objects, runs the
// player loop (Start, FixedUpdate, Update, invokes, coroutines, LateUpdate, end of frame, destroys), loads the
// scenes that the host registers and delivers the physics messages and key presses that the host sends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class StandInHost
	{
		public const float FrameTime = 0.02f;

		/// <summary>Where Debug and the audio stand-in print their lines.</summary>
		public static Action<string> Print = Console.WriteLine;

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool loading;
		public static int frameCount { get; private set; }

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float at, rate;
		}

		// ---- the host's handle -----------------------------------------------------------------------

		/// <summary>Registers the builder of a scene, run when Application.LoadLevelAsync(name) is done.</summary>
		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Builds a scene now, as Unity loads the first scene; listeners set meanwhile are persistent.</summary>
		public static void LoadScene(string name) { Build(scenes[name]); }

		static void Build(Action builder)
		{
			bool was = loading;
			loading = true;
			try { builder(); }
			finally { loading = was; }
		}

		/// <summary>Runs one frame of FrameTime seconds.</summary>
		public static void Frame() { RunFrame(FrameTime); }

		/// <summary>Runs frames for that many seconds of game time.</summary>
		public static void Advance(float seconds)
		{
			// Always at least one frame. For example, 1 second gives 50 frames, 0.03 gives
			// ceil(1.5) = 2, and 0 still gives 1. The 1e-3 stops rounding error in a whole
			// multiple such as 1/0.02 from adding a 51st frame.
			int n = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3));
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>The key is down during the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		/// <summary>OnTriggerEnter or OnTriggerExit between two colliders, each getting the other's.</summary>
		public static void SendTrigger(Collider a, Collider b, bool enter)
		{
			string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
			Deliver(a, message, b);
			Deliver(b, message, a);
		}

		/// <summary>OnCollisionEnter or OnCollisionExit between two colliders.</summary>
		public static void SendCollision(Collider a, Collider b, bool enter)
		{
			string message = enter ? "OnCollisionEnter" : "OnCollisionExit";
			Deliver(a, message, new Collision(b));
			Deliver(b, message, new Collision(a));
		}

		static void Deliver(Collider to, string message, object arg)
		{
			if (to == null || !to.gameObject.activeInHierarchy) return;
			var receivers = new List<GameObject> { to.gameObject };
			Rigidbody body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject) receivers.Add(body.gameObject);
			foreach (GameObject go in receivers)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour && !c.destroyed) CallMessage(c, message, arg);
				}
			}
		}

		/// <summary>Removes every object, invoke, coroutine and scene, and resets the time: a new world.</summary>
		public static void Clear()
		{
			// Objects are only flagged as destroyed here: no OnDisable or OnDestroy runs for them.
			foreach (GameObject go in roots.ToArray()) MarkDestroyed(go);
			roots.Clear();
			scenes.Clear();
			loads.Clear();
			invokes.Clear();
			coroutines.Clear();
			doomed.Clear();
			keysDown.Clear();
			Time.Reset();
			frameCount = 0;
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
		}

		// ---- objects ---------------------------------------------------------------------------------

		/// <summary>The objects at the root of the hierarchy, active or not.</summary>
		public static GameObject[] RootObjects() { return roots.ToArray(); }

		internal static void Register(GameObject go) { roots.Add(go); }
		internal static void AddRoot(GameObject go) { if (!go.destroyed) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray()) CollectActive(go, list);
			return list;
		}

		static void CollectActive(GameObject go, List<GameObject> list)
		{
			if (!go.activeSelf || go.destroyed) return;
			list.Add(go);
			foreach (Transform child in go.transform.children.ToArray()) CollectActive(child.gameObject, list);
		}

		// Unity's deserialisation: serialised strings, arrays, lists and [Serializable] classes are never null,
		// down into the elements of arrays and lists.
		internal static void InitSerializedDefaults(object o) { InitSerializedDefaults(o, 0); }
		static void InitSerializedDefaults(object o, int depth)
		{
			if (o.GetType().Assembly == typeof(Object).Assembly || depth > 6) return;
			foreach (FieldInfo f in Object.SerializedFields(o.GetType()))
			{
				Type t = f.FieldType;
				object value = f.GetValue(o);
				if (value == null)
				{
					if (t == typeof(string)) value = "";
					else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
					else if (IsSerializableClass(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
						value = Activator.CreateInstance(t, true);
					f.SetValue(o, value);
				}
				if (value is IList && !(value is string))
				{
					foreach (object element in (IList)value)
					{
						if (element != null && IsSerializableClass(element.GetType())) InitSerializedDefaults(element, depth + 1);
					}
				}
				else if (value != null && IsSerializableClass(t) && !(value is Events.UnityEventBase)) InitSerializedDefaults(value, depth + 1);
			}
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
		}

		// ---- life cycle ------------------------------------------------------------------------------

		internal static void EnterActive(Behaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken)
			{
				b.awoken = true;
				InitSerializedDefaults(b);
				CallMethod(b, "Awake");
			}
			if (b.enabled && !b.isOn && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				b.isOn = true;
				CallMethod(b, "OnEnable");
			}
		}

		internal static void LeaveActive(Behaviour b)
		{
			if (!b.isOn) return;
			b.isOn = false;
			CallMethod(b, "OnDisable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is Behaviour) EnterActive((Behaviour)c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour) LeaveActive((Behaviour)c);
				if (c is MonoBehaviour) Halt((MonoBehaviour)c);
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
			}
		}

		// A deactivated or destroyed behaviour loses its coroutines and invokes.
		static void Halt(MonoBehaviour mb)
		{
			coroutines.RemoveAll(co => co.owner == (object)mb);
			invokes.RemoveAll(i => i.target == (object)mb);
		}

		internal static void QueueDestroy(Object obj, float delay) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy) Deactivate(go);
				CallOnDestroy(go);
				Transform parent = go.transform.parent;
				if (parent != null) parent.children.Remove(go.transform);
				roots.Remove(go);
				MarkDestroyed(go);
				return;
			}
			var c = (Component)obj;
			if (c is Transform) { DestroyNow(c.gameObject); return; }
			if (c is Behaviour)
			{
				var b = (Behaviour)c;
				LeaveActive(b);
				if (b.awoken) CallMethod(b, "OnDestroy");
			}
			if (c is MonoBehaviour) Halt((MonoBehaviour)c);
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour) Halt((MonoBehaviour)c);
				if (c is Behaviour && ((Behaviour)c).awoken) CallMethod(c, "OnDestroy");
			}
			foreach (Transform child in go.transform.children.ToArray()) CallOnDestroy(child.gameObject);
		}

		// ---- the player loop -------------------------------------------------------------------------

		static List<MonoBehaviour> Running()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in ActiveObjects())
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour && ((MonoBehaviour)c).isOn) list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}

		static void RunFrame(float dt)
		{
			frameCount++;
			Time.Tick(dt);
			Loads();
			List<MonoBehaviour> running = Running();
			foreach (MonoBehaviour mb in running)
			{
				if (mb.isOn && !mb.started)
				{
					mb.started = true;
					object r = CallMethod(mb, "Start");
					if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
				}
			}
			// Unity runs FixedUpdate zero or more times per frame to keep pace with
			// fixedDeltaTime. Here it runs exactly once per frame while timeScale is positive, and
			// bodies step by fixedDeltaTime × timeScale whatever FrameTime is.
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour mb in running) if (mb.isOn) CallMethod(mb, "FixedUpdate");
				foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Step(Time.fixedDeltaTime * Time.timeScale);
				foreach (Joint joint in Object.FindObjectsOfType<Joint>()) joint.Step();
			}
			foreach (MonoBehaviour mb in running) if (mb.isOn && mb.started) CallMethod(mb, "Update");
			Invokes();
			Resume(false);
			foreach (MonoBehaviour mb in running) if (mb.isOn && mb.started) CallMethod(mb, "LateUpdate");
			Resume(true);
			int due;
			while ((due = doomed.FindIndex(pair => pair.Value <= Time.time + 1e-5f)) >= 0)
			{
				Object obj = doomed[due].Key;
				doomed.RemoveAt(due);
				DestroyNow(obj);
			}
			// A key sent with PressKey is therefore down for exactly one frame.
			keysDown.Clear();
		}

		static void Loads()
		{
			foreach (var pair in loads.ToArray())
			{
				AsyncOperation op = pair.Value;
				op.framesLeft--;
				op.progress = Math.Min(0.9f, op.progress + 0.2f);
				if (op.framesLeft > 0) continue;
				loads.Remove(pair);
				Action builder;
				// The builder adds its objects to those already present and nothing is unloaded,
				// unlike Unity's non-additive load, which destroys every object not marked to
				// persist.
				if (scenes.TryGetValue(pair.Key, out builder)) Build(builder);
				else Debug.LogError("Scene '" + pair.Key + "' couldn't be loaded because it has not been added to the build settings");
				op.progress = 1f;
				op.isDone = true;
			}
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		// ---- invokes ---------------------------------------------------------------------------------

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			invokes.Add(new Invocation { target = mb, method = method, at = Time.time + time, rate = rate });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method));
		}

		static void Invokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || i.at > Time.time + 1e-5f) continue;
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.rate >= 0) i.at += Math.Max(i.rate, 1e-4f);
				else invokes.Remove(i);
				CallMethod(i.target, i.method);
			}
		}

		// ---- coroutines ------------------------------------------------------------------------------

		static readonly Dictionary<Coroutine, int> stepFrame = new Dictionary<Coroutine, int>();

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			var co = new Coroutine { owner = mb, routine = routine };
			if (routine == null) { co.done = true; return co; }
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			stepFrame[co] = frameCount;
			while (true)
			{
				bool more;
				try { more = co.routine.MoveNext(); }
				catch (Exception e) { LogException(e); more = false; }
				if (!more || co.done)
				{
					co.done = true;
					coroutines.Remove(co);
					stepFrame.Remove(co);
					return;
				}
				object current = co.routine.Current;
				if (current is IEnumerator)
				{
					Coroutine nested = StartCoroutine(co.owner, (IEnumerator)current);
					if (nested.done) continue;
					current = nested;
				}
				co.waitingOn = current;
				if (current is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
				return;
			}
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				object w = co.waitingOn;
				bool ready;
				if (endOfFrame) ready = w is WaitForEndOfFrame;
				else if (w is WaitForEndOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time + 1e-5f >= co.resumeAt;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else ready = stepFrame[co] < frameCount;
				if (ready) Step(co);
			}
		}

		// ---- calling the scripts' methods by name ----------------------------------------------------

		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "|" + name + "|" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name == name && candidate.GetParameters().Length == args) { m = candidate; break; }
				}
			}
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a parameterless method by name, as Unity calls its messages; returns what it returns.</summary>
		internal static object CallMethod(object target, string name)
		{
			MethodInfo m = Find(target.GetType(), name, 0);
			return m == null ? null : Call(m, target, null);
		}

		internal static bool CallMessage(object target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name, 1);
			if (m != null && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
			{
				object r = Call(m, target, new[] { arg });
				if (r is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)r);
				return true;
			}
			m = Find(target.GetType(), name, 0);
			if (m == null) return false;
			object result = Call(m, target, null);
			if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			return true;
		}

		static object Call(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e)
		{
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + where);
		}
	}
}
