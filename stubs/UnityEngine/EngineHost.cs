// The host's side of the engine stand-in: the object registry, the frame loop, scenes, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		class InvokeEntry { public MonoBehaviour Owner; public string Method; public float At, Repeat; }
		class LifeState { public bool Awoken, Started; }

		static List<GameObject> s_Objects = new List<GameObject>();
		static Dictionary<int, Action> s_Scenes = new Dictionary<int, Action>();
		static List<Coroutine> s_Routines = new List<Coroutine>();
		static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
		static System.Runtime.CompilerServices.ConditionalWeakTable<MonoBehaviour, LifeState> s_Life = new System.Runtime.CompilerServices.ConditionalWeakTable<MonoBehaviour, LifeState>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static List<Component> s_Deferred = new List<Component>();
		static int s_Deferring;
		static int s_PendingScene = -1;
		static AsyncOperation s_Async;
		static int s_AsyncScene;
		static float s_FixedAccumulator;

		/// <summary>Runs once a frame after Update, for the stand-ins that move over time.</summary>
		public static event Action<float> Tick;
		/// <summary>Raised by Reset, for the stand-ins that keep state between frames.</summary>
		public static event Action Resetting;

		public static void RegisterScene(int index, Action build) { s_Scenes[index] = build; }

		public static void LoadScene(int index)
		{
			foreach (GameObject go in s_Objects.ToList())
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_KeepOnLoad) DestroyNow(go);
			Application.loadedLevel = index;
			Action build;
			if (!s_Scenes.TryGetValue(index, out build)) { Debug.LogError("Scene " + index + " couldn't be loaded: it is not registered."); return; }
			Defer(build);
		}

		public static void Frame(float deltaTime = 0.02f)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			float scaled = deltaTime * Time.timeScale;
			RunStarts();
			s_FixedAccumulator += scaled;
			// Neither this loop nor Time.deltaTime is capped, so a long frame runs every
			// FixedUpdate it owes and passes its full length on, whereas Unity caps both by
			// Time.maximumDeltaTime.
			while (s_FixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				s_FixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				// Time.time is not advanced in this loop, so FixedUpdate reads the previous
				// frame's Time.time, whereas Unity returns Time.fixedTime inside FixedUpdate.
				Time.fixedTime += Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				ResumeRoutines(r => r is WaitForFixedUpdate);
			}
			Time.deltaTime = scaled;
			Time.time += scaled;
			CallAll("Update");
			ResumeRoutines(r => !(r is WaitForFixedUpdate) && !(r is WaitForEndOfFrame));
			RunInvokes();
			if (Tick != null) Tick(scaled);
			CallAll("LateUpdate");
			CallAll("OnGUI"); // once a frame, as the repaint event
			ResumeRoutines(r => r is WaitForEndOfFrame);
			foreach (var d in s_Destroys.Where(d => d.Value <= Time.time).ToList())
			{
				s_Destroys.Remove(d);
				if (d.Key) DestroyNow(d.Key);
			}
			if (s_Async != null)
			{
				// Progress climbs a fixed 0.3 a frame without loading anything; as in Unity, it
				// then halts at 0.9 until allowSceneActivation is true.
				if (s_Async.progress < 0.9f) s_Async.progress = Math.Min(0.9f, s_Async.progress + 0.3f);
				else if (s_Async.allowSceneActivation)
				{
					AsyncOperation op = s_Async;
					s_Async = null;
					LoadScene(s_AsyncScene);
					op.progress = 1; op.isDone = true;
				}
			}
			if (s_PendingScene >= 0) { int i = s_PendingScene; s_PendingScene = -1; LoadScene(i); }
			Input.EndFrame();
		}

		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Frame(deltaTime);
		}

		/// <summary>The application quits: OnApplicationQuit to every live behaviour, then every object is destroyed, as Unity does on exit.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Live().ToList()) if (!mb.m_Destroyed) Call(mb, "OnApplicationQuit");
			foreach (GameObject go in s_Objects.ToList()) if (!go.m_Destroyed && go.transform.parent == null) DestroyNow(go);
		}

		public static void Reset()
		{
			s_Objects.ForEach(go => go.m_Destroyed = true);
			foreach (GameObject go in s_Objects) foreach (Component c in go.m_Components) c.m_Destroyed = true;
			s_Objects.Clear(); s_Scenes.Clear(); s_Routines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_Deferred.Clear();
			s_Deferring = 0; s_PendingScene = -1; s_Async = null; s_FixedAccumulator = 0;
			Time.Reset();
			Input.Reset();
			Application.loadedLevel = 0;
			PlayerPrefs.Reload();
			Resources.Clear();
			if (Resetting != null) Resetting();
		}

		internal static void LoadSceneAtEndOfFrame(int index) { s_PendingScene = index; }
		internal static AsyncOperation LoadSceneAsync(int index)
		{
			s_Async = new AsyncOperation();
			s_AsyncScene = index;
			return s_Async;
		}

		// ---- objects ----
		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static IEnumerable<GameObject> AllObjects() { return s_Objects.Where(go => !go.m_Destroyed).ToList(); }
		internal static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.m_Children.ToList())
				foreach (GameObject g in Hierarchy(c.gameObject)) yield return g;
		}

		static LifeState Life(MonoBehaviour mb) { return s_Life.GetOrCreateValue(mb); }

		// Objects built inside build() are woken together when it ends, as a scene's or a prefab's are.
		static void Defer(Action build)
		{
			s_Deferring++;
			try { build(); }
			finally
			{
				s_Deferring--;
				if (s_Deferring == 0)
				{
					var list = s_Deferred.ToList();
					s_Deferred.Clear();
					foreach (Component c in list) Awaken(c);
				}
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (s_Deferring > 0) s_Deferred.Add(c);
			else Awaken(c);
		}

		static void Awaken(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
			LifeState life = Life(mb);
			if (life.Awoken) return;
			life.Awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.m_Destroyed) Call(mb, "OnEnable");
		}

		internal static Dictionary<GameObject, bool> ActiveStates(GameObject go)
		{
			return Hierarchy(go).ToDictionary(g => g, g => g.activeInHierarchy);
		}

		internal static void ApplyActiveChanges(Dictionary<GameObject, bool> before)
		{
			if (s_Deferring > 0) return;
			foreach (var pair in before)
			{
				bool now = pair.Key.activeInHierarchy;
				if (now == pair.Value) continue;
				foreach (MonoBehaviour mb in pair.Key.m_Components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.m_Destroyed) continue;
					if (now)
					{
						if (!Life(mb).Awoken) Awaken(mb);
						else if (mb.enabled) Call(mb, "OnEnable");
					}
					else
					{
						if (Life(mb).Awoken && mb.enabled) Call(mb, "OnDisable");
						StopRoutines(mb, r => true);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || s_Deferring > 0 || !Life(mb).Awoken || !mb.gameObject.activeInHierarchy) return;
			Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
		}

		internal static void ScheduleDestroy(Object obj, float delay) { s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			var go = obj as GameObject;
			var comp = obj as Component;
			// Destroying a Transform removes its whole game object here, whereas Unity refuses and
			// logs an error.
			if (comp is Transform) go = comp.gameObject;
			if (go != null)
			{
				var all = Hierarchy(go).ToList();
				foreach (GameObject g in all)
				{
					bool active = g.activeInHierarchy;
					foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToList()) Dispose(mb, active);
				}
				foreach (GameObject g in all)
				{
					foreach (Component c in g.m_Components) c.m_Destroyed = true;
					g.m_Destroyed = true;
					s_Objects.Remove(g);
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
				return;
			}
			if (comp != null)
			{
				if (comp is MonoBehaviour) Dispose((MonoBehaviour)comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.m_Components.Remove(comp);
			}
			obj.m_Destroyed = true;
		}

		static void Dispose(MonoBehaviour mb, bool active)
		{
			if (mb.m_Destroyed) return;
			if (Life(mb).Awoken)
			{
				if (active && mb.enabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			mb.m_Destroyed = true;
			StopRoutines(mb, r => true);
			s_Invokes.RemoveAll(i => i.Owner == (object)mb);
		}

		// ---- Instantiate: a deep copy of the hierarchy whose inner references point at the copies ----
		internal static Object Clone(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
		{
			if (!(original is GameObject) && !(original is Component))
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			Object result = null;
			Defer(() =>
			{
				GameObject root = CopyTree(source, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
				root.name = source.name + "(Clone)";
				if (parent != null) root.transform.SetParent(parent, false);
				if (setPose) { root.transform.position = position; root.transform.rotation = rotation; }
				result = (Object)map[original];
			});
			return result;
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name);
			map[source] = go;
			map[source.transform] = go.transform;
			go.layer = source.layer; go.tag = source.tag; go.m_ActiveSelf = source.m_ActiveSelf;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[c] = copy;
				s_Deferred.Add(copy);
			}
			foreach (Transform child in source.transform.m_Children)
			{
				GameObject g = CopyTree(child.gameObject, map);
				g.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(g.transform);
			}
			return go;
		}

		static readonly object Skip = new object();

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
					object v = CopyValue(f.GetValue(from), map);
					if (v != Skip) f.SetValue(to, v);
				}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			// A null field stays null in the copy, whereas Unity's serializer puts a fresh
			// instance into a null field of a serializable class type.
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Delegate) return Skip;
			// A plain object reached twice maps to one shared copy here, whereas Unity serializes
			// such objects by value, so each field would get its own copy.
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (t.IsArray)
			{
				var src = (Array)v;
				var arr = Array.CreateInstance(t.GetElementType(), src.Length);
				map[v] = arr;
				for (int i = 0; i < src.Length; i++) { object e = CopyValue(src.GetValue(i), map); if (e != Skip) arr.SetValue(e, i); }
				return arr;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				map[v] = list;
				foreach (object e in (IList)v) { object c = CopyValue(e, map); list.Add(c == Skip ? null : c); }
				return list;
			}
			if (t.GetCustomAttribute<SerializableAttribute>() != null && !(v is IEnumerable))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor != null) copy = ctor.Invoke(null);
				map[v] = copy;
				CopyFields(v, copy, map);
				return copy;
			}
			return Skip;
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			string key = type.FullName + "." + name + (value == null ? "" : ":" + value.GetType().FullName);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					var ps = m.GetParameters();
					if (ps.Length == 0 && none == null) none = m;
					else if (ps.Length == 1 && one == null && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) one = m;
				}
			found = value != null ? one ?? none : none ?? one;
			s_Methods[key] = found;
			return found;
		}

		internal static bool Deliver(GameObject go, string method, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool received = false;
			foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.m_Destroyed) continue;
				MethodInfo m = FindMethod(mb.GetType(), method, value);
				if (m == null) continue;
				received = true;
				Invoke(mb, m, value);
			}
			return received;
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object value)
		{
			try
			{
				var ps = m.GetParameters();
				object arg = value;
				if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
				object r = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg });
				if (r is IEnumerator) StartRoutine(mb, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static void Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, null);
			if (m != null && m.GetParameters().Length == 0) Invoke(mb, m, null);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in s_Objects.ToList())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
					if (!mb.m_Destroyed && mb.enabled && go.activeInHierarchy) yield return mb;
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				var waiting = Live().Where(mb => Life(mb).Awoken && !Life(mb).Started).ToList();
				if (waiting.Count == 0) return;
				foreach (MonoBehaviour mb in waiting)
				{
					if (mb.m_Destroyed || Life(mb).Started) continue;
					Life(mb).Started = true;
					Call(mb, "Start");
				}
			}
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in Live().ToList())
				if (!mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy && Life(mb).Started) Call(mb, method);
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_Routine = routine };
			s_Routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || c.m_Done) { c.m_Done = true; s_Routines.Remove(c); return; }
			object w = c.m_Routine.Current;
			c.m_Frame = Time.frameCount;
			if (w is WaitForSeconds) c.m_ResumeAt = Time.time + ((WaitForSeconds)w).m_Seconds;
			else if (w is IEnumerator && !(w is CustomYieldInstruction)) w = StartRoutine(c.m_Owner, (IEnumerator)w);
			c.m_Waiting = w;
		}

		static void ResumeRoutines(Func<object, bool> phase)
		{
			foreach (Coroutine c in s_Routines.ToList())
			{
				if (c.m_Done || !s_Routines.Contains(c)) continue;
				if (!c.m_Owner || !c.m_Owner.gameObject.activeInHierarchy) { c.m_Done = true; s_Routines.Remove(c); continue; }
				object w = c.m_Waiting;
				if (!phase(w)) continue;
				bool ready;
				if (w is WaitForSeconds) ready = Time.time >= c.m_ResumeAt - 1e-5f;
				else if (w is Coroutine) ready = ((Coroutine)w).m_Done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else if (w is CustomYieldInstruction) ready = !((CustomYieldInstruction)w).keepWaiting;
				else ready = c.m_Frame < Time.frameCount || w is WaitForEndOfFrame;
				if (ready) Step(c);
			}
		}

		internal static void StopRoutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in s_Routines.Where(c => c.m_Owner == (object)owner && which(c)).ToList())
			{
				c.m_Done = true;
				s_Routines.Remove(c);
			}
		}

		// ---- invokes ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, At = Time.time + time, Repeat = repeat });
		}
		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_Invokes.Any(i => i.Owner == (object)owner && (method == null || i.Method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToList())
			{
				if (!s_Invokes.Contains(e) || e.At > Time.time + 1e-5f) continue;
				if (!e.Owner) { s_Invokes.Remove(e); continue; }
				if (e.Repeat > 0) e.At += e.Repeat; else if (e.Repeat == 0) e.At = Time.time + 1e-4f; else s_Invokes.Remove(e);
				MethodInfo m = FindMethod(e.Owner.GetType(), e.Method, null);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
				else Invoke(e.Owner, m, null);
			}
		}
	}
}
