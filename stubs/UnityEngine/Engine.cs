// The engine stand-in's core: the world of live objects, the lifecycle, the frame loop, scenes.
// Engine is the one surface that the host and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<KeyValuePair<Object, double>> timedDestroys = new List<KeyValuePair<Object, double>>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static int building;

		internal class PendingInvoke { public MonoBehaviour target; public string method; public double due; public int frame; }

		/// <summary>The scene last loaded.</summary>
		public static string ActiveScene { get; private set; } = "";
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>Addresses given to Application.OpenURL.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		/// <summary>Every message given to Debug.Log, LogWarning and LogError.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Exceptions thrown by scripts (logged and swallowed, as Unity does).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Whether Debug messages are also printed to the console.</summary>
		public static bool Echo = true;
		/// <summary>Called by Reset, so that stand-ins can forget what they kept.</summary>
		public static event Action Resetting;

		/// <summary>Starts a new, empty world on a data folder with the given platform, language and seed.</summary>
		public static void Reset(string dataPath, RuntimePlatform platform = RuntimePlatform.LinuxPlayer, SystemLanguage language = SystemLanguage.English, int seed = 0)
		{
			foreach (GameObject r in new List<GameObject>(roots)) MarkDestroyed(r);
			roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
			timedDestroys.Clear(); pendingDestroys.Clear(); pendingLoads.Clear();
			building = 0;
			Time.Reset();
			Application.Reset(dataPath, platform, language);
			Random.InitState(seed);
			PlayerPrefs.Load();
			Input.keys.Clear();
			ActiveScene = "";
			QuitRequested = false;
			OpenedUrls.Clear(); Log.Clear(); Exceptions.Clear();
			Resetting?.Invoke();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static bool HasScene(string name) { return scenes.ContainsKey(name); }

		/// <summary>Removes every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered");
			foreach (GameObject r in new List<GameObject>(roots))
				if (!r.keep && !r.destroyed) DestroyNow(r);
			ActiveScene = name;
			Build(build);
		}

		/// <summary>Builds objects with the lifecycle held back; Awake and OnEnable run once all is built.</summary>
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0)
				foreach (GameObject r in new List<GameObject>(roots)) Activate(r);
		}

		/// <summary>A prefab: a template object that gets no lifecycle and is not found by Find.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name, false);
			go.template = true;
			return go;
		}

		/// <summary>Holds a key down for the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.keys.Add(key); }

		/// <summary>Runs frames for the given seconds of unscaled game time.</summary>
		public static void Run(float seconds)
		{
			double end = Time.unscaledTimeDouble + seconds - 1e-6;
			while (Time.unscaledTimeDouble < end && !QuitRequested) Step();
		}

		/// <summary>One frame of 1/Application.targetFrameRate seconds (30 when unset).</summary>
		public static void Step()
		{
			// Every frame here advances time by exactly this step; in Unity, frame length varies
			// and targetFrameRate is only a target.
			float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			Time.Advance(dt);

			foreach (AsyncOperation op in new List<AsyncOperation>(pendingLoads))
			{
				if (!op.allowSceneActivation) continue;
				pendingLoads.Remove(op);
				LoadScene(op.sceneName);
				op.Finish();
			}

			// FixedUpdate and the 2D physics step run exactly once per frame here, with the
			// frame's delta time, while Unity runs them zero or more times per frame at its fixed
			// timestep.
			foreach (Behaviour b in Snapshot()) if (b.started && Runnable(b)) Call(b, "FixedUpdate");
			Physics2D.Step(Time.deltaTime);

			foreach (Behaviour b in Snapshot())
			{
				if (b.started || !Runnable(b) || pendingDestroys.Contains(b.gameObject) || pendingDestroys.Contains(b)) continue;
				b.started = true;
				object r = Call(b, "Start");
				if (r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			foreach (Behaviour b in Snapshot()) if (b.started && Runnable(b)) Call(b, "Update");

			foreach (Coroutine co in coroutines.ToArray()) if (!co.done && Ready(co)) Resume(co);
			coroutines.RemoveAll(c => c.done);
			foreach (PendingInvoke inv in invokes.ToArray())
			{
				if (inv.frame >= Time.frameCount || inv.due > Time.timeDouble + 1e-6) continue;
				invokes.Remove(inv);
				if (inv.target) CallNamed(inv.target, inv.method, null);
			}
			foreach (var td in timedDestroys.ToArray())
			{
				if (td.Value > Time.timeDouble + 1e-6) continue;
				timedDestroys.Remove(td);
				Object.Destroy(td.Key);
			}

			foreach (Behaviour b in Snapshot()) if (b.started && Runnable(b)) Call(b, "LateUpdate");

			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !co.endOfFrame) continue;
				co.endOfFrame = false;
				Resume(co);
			}
			coroutines.RemoveAll(c => c.done);
			AudioSource.StepAll(dt);

			while (pendingDestroys.Count > 0)
			{
				Object o = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				DestroyNow(o);
			}
			Input.keys.Clear();
		}

		// ---- lifecycle ----

		static List<Behaviour> Snapshot() { return new List<Behaviour>(behaviours); }

		static bool Runnable(Behaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.IsTemplate;
		}

		internal static void ComponentAdded(Component c)
		{
			if (!(c is Behaviour b)) return;
			behaviours.Add(b);
			if (building > 0 || !c.gameObject.IsLive || !c.gameObject.activeInHierarchy) return;
			Wake(b);
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (!b.destroyed && b.enabled && !b.enableCalled && b.gameObject.activeInHierarchy)
			{
				b.enableCalled = true;
				Call(b, "OnEnable");
			}
		}

		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy || go.IsTemplate) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is Behaviour b && !b.destroyed) Wake(b);
			}
			foreach (Transform t in go.transform.children.ToArray()) Activate(t.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is Behaviour b)) continue;
				if (b.enableCalled)
				{
					b.enableCalled = false;
					Call(b, "OnDisable");
				}
				if (b is MonoBehaviour mb) foreach (Coroutine co in coroutines) if (co.owner == (object)mb) co.done = true;
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf) Deactivate(t.gameObject);
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			if (building > 0 || !go.IsLive) return;
			bool now = go.activeInHierarchy;
			if (now && !was) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building > 0 || b.gameObject == null || !b.gameObject.IsLive || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Wake(b);
			else if (b.enableCalled)
			{
				b.enableCalled = false;
				Call(b, "OnDisable");
			}
		}

		// ---- destroy ----

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy && go.IsLive) Deactivate(go);
				CallOnDestroy(go);
				Transform t = go.transform;
				if (t.parentT != null) t.parentT.children.Remove(t); else roots.Remove(go);
				MarkDestroyed(go);
			}
			else if (o is Transform) { }
			else if (o is Component c)
			{
				if (c is Behaviour b)
				{
					if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
					if (b.awoken) Call(b, "OnDestroy");
					if (b is MonoBehaviour mb) foreach (Coroutine co in coroutines) if (co.owner == (object)mb) co.done = true;
					behaviours.Remove(b);
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy");
			foreach (Transform t in go.transform.children.ToArray()) CallOnDestroy(t.gameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is Behaviour b) behaviours.Remove(b);
				if (c is MonoBehaviour mb) foreach (Coroutine co in coroutines) if (co.owner == (object)mb) co.done = true;
			}
			foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
		}

		// ---- enumeration ----

		/// <summary>Live objects in hierarchy order, inactive ones included.</summary>
		public static IEnumerable<GameObject> LiveObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject r in roots) AddTree(r, list);
			return list;
		}
		static void AddTree(GameObject go, List<GameObject> list)
		{
			if (go.destroyed) return;
			list.Add(go);
			foreach (Transform t in go.transform.children) AddTree(t.gameObject, list);
		}

		// ---- coroutines ----

		static bool Ready(Coroutine co)
		{
			if (co.endOfFrame || Time.frameCount < co.resumeFrame) return false;
			if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; return false; }
			switch (co.waitFor)
			{
				case WaitForSeconds _: return Time.timeDouble + 1e-6 >= co.resumeTime;
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone;
				default: return true;
			}
		}

		internal static void Resume(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Report(e); co.done = true; return; }
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object cur = top.Current;
				co.waitFor = cur;
				co.endOfFrame = false;
				co.resumeFrame = Time.frameCount + 1;
				if (cur is IEnumerator e2) { co.stack.Push(e2); continue; }
				if (cur is WaitForSeconds w) co.resumeTime = Time.timeDouble + w.seconds;
				else if (cur is WaitForEndOfFrame) { co.endOfFrame = true; co.resumeFrame = Time.frameCount; }
				return;
			}
		}

		// ---- calls by name ----

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
				if (m != null) break;
			}
			methods[(type, name)] = m;
			return m;
		}

		static object Call(Behaviour b, string name) { return CallNamed(b, name, null); }

		/// <summary>Calls a method by name on one behaviour, with no argument or one; exceptions are logged.</summary>
		public static object CallNamed(Behaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return null;
		}

		/// <summary>SendMessage: calls the method on every behaviour of the object that has it.</summary>
		public static void SendMessage(GameObject go, string name, object arg)
		{
			// A message that no behaviour of the object has is ignored silently here. Unity's
			// SendMessage, with its default options, logs an error that the message has no
			// receiver.
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && FindMethod(mb.GetType(), name) != null) CallNamed(mb, name, arg);
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.ToString());
		}

		// ---- Instantiate ----

		internal static Object Copy(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			// In this stub, a ScriptableObject copy is shallow: it shares lists, arrays and nested
			// objects with the original and keeps its name. Unity's Instantiate copies the
			// serialized data into new ones and adds "(Clone)" to the name.
			if (original is ScriptableObject) return (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			building++;
			GameObject copy;
			try
			{
				copy = CloneTree(src, map);
				foreach (var pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map);
				copy.name = src.name + "(Clone)";
				if (parent != null)
				{
					copy.transform.parentT = parent;
					parent.children.Add(copy.transform);
				}
				else roots.Add(copy);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { building--; }
			if (building == 0 && copy.IsLive) Activate(copy);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name, false);
			map[src] = g;
			g.tag = src.tag;
			g.layer = src.layer;
			if (!src.activeSelf) typeof(GameObject).GetField("m_Active", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(g, false);
			Transform st = src.transform, gt = g.transform;
			map[st] = gt;
			gt.localPos = st.localPos; gt.localRot = st.localRot; gt.localScl = st.localScl;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				if (n is Behaviour b) behaviours.Add(b);
				map[c] = n;
			}
			foreach (Transform ct in st.children)
			{
				if (ct.destroyed) continue;
				GameObject cc = CloneTree(ct.gameObject, map);
				cc.transform.parentT = gt;
				gt.children.Add(cc.transform);
			}
			return g;
		}

		static readonly object Skip = new object();

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || (f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
					object v = CloneValue(f.GetValue(src), map);
					if (v != Skip) f.SetValue(dst, v);
				}
			}
		}

		static object CloneValue(object v, Dictionary<object, object> map)
		{
			// Null stays null here. Unity's serializer turns a null field of a serializable class
			// into a new default instance, and a null array or list into an empty one.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Delegate) return Skip;
			if (v is Array arr)
			{
				Array n = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++)
				{
					object e = CloneValue(arr.GetValue(i), map);
					n.SetValue(e == Skip ? null : e, i);
				}
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object c = CloneValue(e, map); n.Add(c == Skip ? null : c); }
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false))
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor != null) ctor.Invoke(n, null);
				CopyFields(v, n, map);
				return n;
			}
			return Skip;
		}
	}
}
