// Plain stand-in for Unity's engine (UnityEngine): no rendering, physics or sound; only the members the game's scripts,
// start/ and tests/ use, plus Host, which plays the part of the Unity player (scenes, frames, clicks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine {

	// ---------------------------------------------------------------- object model

	public class Object {
		internal bool destroyed;
		string objName;

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => objName;
		internal virtual void SetName(string value) { objName = value; }

		public static T Instantiate<T>(T original) where T : Object => (T)World.Clone(original);
		public static Object Instantiate(Object original) => World.Clone(original);
		/// <summary>
		/// Destroys at once, while Unity waits until the end of the current frame. Enabled
		/// behaviours still get OnDisable, but OnDestroy is never called here, unlike in Unity.
		/// </summary>
		public static void Destroy(Object obj) => World.Destroy(obj);

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.go;
			if (go is null || go.destroyed) return;
			// Here the root of the target's hierarchy is kept even when the target is a child.
			// Unity accepts only root objects, or components on them, and warns about others.
			go.Root.dontDestroy = true;
		}

		// A destroyed Object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null || o.destroyed);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().Name + ")";

		internal Object ShallowCopy() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal readonly RectTransform rt;
		internal bool activeSelfFlag = true, dontDestroy, isAsset;

		// A new object is active, at the root of the running scene, and has a RectTransform.
		public GameObject(string name) {
			this.name = name;
			// Every new object gets a RectTransform here. In Unity a new GameObject gets a plain
			// Transform unless a UI component needs a RectTransform.
			rt = new RectTransform();
			Attach(rt);
			World.objects.Add(this);
		}

		public Transform transform => rt;
		public GameObject gameObject => this;   // not in API.md: HeroManager writes someGameObject.gameObject
		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => !destroyed && activeSelfFlag && (rt.parentT is null || rt.parentT.go.activeInHierarchy);

		internal GameObject Root { get { Transform t = rt; while (t.parentT is not null) t = t.parentT; return t.go; } }
		internal bool InScene => !destroyed && !Root.isAsset;
		internal bool Live => InScene && activeInHierarchy;

		internal void Attach(Component c) {
			c.go = this;
			c.serial = ++World.serial;
			components.Add(c);
			if (c is Behaviour b) World.behaviours.Add(b);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			if (destroyed) return null;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.type is not null && GetComponent(req.type) is null) AddComponent(req.type);
			// Non-public constructors too (UIPolygon's is protected).
			var c = (Component)Activator.CreateInstance(type, nonPublic: true);
			Attach(c);
			if (c is Behaviour b) World.Apply(b);
			return c;
		}

		internal Component GetComponent(Type type) {
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() {
			foreach (var c in components) if (!c.destroyed && c is T t) return t;
			return default;
		}

		public T[] GetComponentsInChildren<T>() {
			var list = new List<T>();
			CollectInChildren(this, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, List<T> list) {
			foreach (var c in go.components) if (!c.destroyed && c is T t) list.Add(t);
			foreach (var child in go.rt.children) if (child.go.activeSelfFlag) CollectInChildren(child.go, list);
		}

		public void SetActive(bool value) {
			if (destroyed || activeSelfFlag == value) return;
			activeSelfFlag = value;
			World.Refresh(this);
		}

		// "Name" finds the first active object so named; "a/b/c" the first active "a" whose child path "b/c" is active.
		public static GameObject Find(string nameOrPath) {
			if (string.IsNullOrEmpty(nameOrPath)) return null;
			bool rootOnly = nameOrPath[0] == '/';
			string path = rootOnly ? nameOrPath.Substring(1) : nameOrPath;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (var go in World.objects) {
				if (go.name != first || !go.Live || (rootOnly && go.rt.parentT is not null)) continue;
				if (slash < 0) return go;
				Transform t = go.rt.FindChild(path.Substring(slash + 1));
				if (t is not null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal long serial;

		public GameObject gameObject => go;
		public Transform transform => go?.rt;
		public T GetComponent<T>() => go is null ? default : go.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => go is null ? new T[0] : go.GetComponentsInChildren<T>();

		internal override string GetName() => go?.name;
		internal override void SetName(string value) { if (go is not null) go.name = value; }
	}

	public class Transform : Component {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos;

		public Transform parent { get => parentT; set => SetParent(value); }

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays) {
			if (go.destroyed || ReferenceEquals(p, parentT)) return;
			if (p is not null && (p.destroyed || p.IsUnder(this))) return;
			Vector3 world = position;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays) localPos = world - (p is null ? Vector3.zero : p.position);
			World.Refresh(go);
		}

		bool IsUnder(Transform t) {
			for (Transform x = this; x is not null; x = x.parentT) if (ReferenceEquals(x, t)) return true;
			return false;
		}

		// Walks the children by name, one path segment at a time; inactive children are found too.
		public Transform FindChild(string path) => Find(path);
		public Transform Find(string path) => path is null ? null : FindPath(this, path.Split('/'), 0);

		static Transform FindPath(Transform t, string[] parts, int i) {
			if (i == parts.Length) return t;
			foreach (var child in t.children) {
				if (child.go.name != parts[i]) continue;
				Transform found = FindPath(child, parts, i + 1);
				if (found is not null) return found;
			}
			return null;
		}

		public int GetChildCount() => children.Count;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		// Moves this transform to the end of its parent's children (drawn on top).
		public void SetAsLastSibling() {
			if (parentT is null) return;
			parentT.children.Remove(this);
			parentT.children.Add(this);
		}

		public int GetSiblingIndex() {
			if (parentT is not null) return parentT.children.IndexOf(this);
			int i = 0;
			foreach (var o in World.objects) {
				if (ReferenceEquals(o, go)) return i;
				if (o.InScene && o.rt.parentT is null) i++;
			}
			return 0;
		}

		public Vector3 localPosition { get => localPos; set { if (!CanvasDriven) localPos = value; } }

		// A root Canvas drives its own RectTransform: the scene places it, scripts' writes do not stick.
		internal bool CanvasDriven => !World.holding && parentT is null && go.GetComponent<Canvas>() is not null;

		// World position is the sum of the localPositions up the chain (no rotation or scale).
		public Vector3 position {
			get {
				Vector3 p = localPos;
				for (Transform t = parentT; t is not null; t = t.parentT) p += t.localPos;
				return p;
			}
			set => localPosition = value - (parentT is null ? Vector3.zero : parentT.position);
		}

		public void Translate(Vector3 translation) { localPos += translation; }
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition {
			get => new Vector2(localPos.x, localPos.y);
			// Here this is just the x and y of localPosition, with no anchors or pivot. In Unity
			// it is measured from the anchors, so it can differ from localPosition.
			set => localPosition = new Vector3(value.x, value.y, localPos.z);
		}
	}

	public class Behaviour : Component {
		internal bool enabledFlag = true, awoken, enabledCalled, started;

		public bool enabled {
			get => enabledFlag;
			set {
				if (enabledFlag == value) return;
				enabledFlag = value;
				World.Apply(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		// Calls the (private or public) parameterless method after `time` seconds of scaled time.
		public void Invoke(string methodName, float time) {
			if (destroyed) return;
			World.invokes.Add(new World.PendingInvoke { target = this, method = methodName, due = World.time + time, seq = ++World.serial });
		}

		/// <summary>
		/// On an inactive object this returns null silently, while Unity also logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) => World.StartRoutine(this, routine);

		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal Coroutine() { }
	}

	// Marks a stand-in's runtime state that Instantiate must not copy.
	[AttributeUsage(AttributeTargets.Field)]
	internal sealed class NotCopiedAttribute : Attribute { }

	// ---------------------------------------------------------------- the running game

	internal static class World {
		internal sealed class PendingInvoke { internal MonoBehaviour target; internal string method; internal double due; internal long seq; }
		internal sealed class Routine { internal MonoBehaviour owner; internal IEnumerator body; internal long resumeFrame; internal double resumeTime; internal bool done; internal Coroutine handle; }
		internal sealed class AnimEvent { internal Animator animator; internal string method; internal double due; internal long seq; }

		internal static readonly List<GameObject> objects = new List<GameObject>();     // creation order
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();    // creation order
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<AnimEvent> animEvents = new List<AnimEvent>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static long serial, frame;
		internal static double time, realtime;
		internal static float deltaTime, timeScale = 1f;
		internal static bool holding, inFrame;
		internal static string pendingScene;

		const double Eps = 1e-5;   // float steps never add up exactly

		// -------- messages (Awake, Start, Update, Invoke targets, animation events)

		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo FindMethod(Type type, string name) {
			if (methodCache.TryGetValue((type, name), out MethodInfo m)) return m;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t is not null && m is null; t = t.BaseType) m = t.GetMethod(name, flags, null, Type.EmptyTypes, null);
			return methodCache[(type, name)] = m;
		}

		internal static bool HasMethod(object target, string name) => FindMethod(target.GetType(), name) is not null;

		internal static bool Call(object target, string name) {
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m is null) return false;
			object result;
			try {
				result = m.Invoke(target, null);
			} catch (TargetInvocationException e) when (e.InnerException is not null) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			// A message written as a coroutine (IEnumerator Start) runs as one.
			if (result is IEnumerator routine && target is MonoBehaviour mb) StartRoutine(mb, routine);
			return true;
		}

		// -------- lifecycle

		// Brings one behaviour's Awake / OnEnable / OnDisable in line with its object's state; nothing runs during a held build.
		internal static void Apply(Behaviour b) {
			if (holding || b.go is null) return;
			if (!b.awoken && !b.destroyed && b.go.Live) {
				b.awoken = true;
				Call(b, "Awake");
			}
			bool live = !b.destroyed && b.go.Live;
			if (live && b.awoken && b.enabledFlag && !b.enabledCalled) {
				b.enabledCalled = true;
				Call(b, "OnEnable");
			} else if ((!live || !b.enabledFlag) && b.enabledCalled) {
				b.enabledCalled = false;
				Call(b, "OnDisable");
			}
			if (!live) StopRoutines(b);   // an inactive object's coroutines end (its Invokes do not)
		}

		// Applies the lifecycle to every behaviour of go and its descendants, in creation order.
		internal static void Refresh(GameObject go) {
			if (holding) return;
			foreach (var b in BehavioursUnder(go)) Apply(b);
		}

		static List<Behaviour> BehavioursUnder(GameObject go) {
			var list = new List<Behaviour>();
			CollectBehaviours(go, list);
			list.Sort((a, b) => a.serial.CompareTo(b.serial));
			return list;
		}

		static void CollectBehaviours(GameObject go, List<Behaviour> list) {
			foreach (var c in go.components) if (c is Behaviour b) list.Add(b);
			foreach (var t in go.rt.children) CollectBehaviours(t.go, list);
		}

		// -------- destroy

		internal static void Destroy(Object obj) {
			if (obj is null || obj.destroyed) return;
			switch (obj) {
				case GameObject go:
					DestroyObject(go, true);
					break;
				// Unity refuses to destroy a Transform and logs an error. Here the call is
				// silently ignored.
				case Transform:
					break;   // a transform goes only with its GameObject
				case Component c:
					if (c is Behaviour b && b.enabledCalled && !holding) {
						b.enabledCalled = false;
						Call(b, "OnDisable");
					}
					c.destroyed = true;
					c.go?.components.Remove(c);
					if (c is Behaviour sb) StopRoutines(sb);
					break;
				default:
					obj.destroyed = true;
					break;
			}
		}

		// Destroys go and its children: OnDisable for running behaviours, then detached and marked destroyed.
		internal static void DestroyObject(GameObject go, bool callbacks) {
			if (callbacks && !holding) {
				foreach (var b in BehavioursUnder(go)) {
					if (!b.enabledCalled || b.destroyed) continue;
					b.enabledCalled = false;
					Call(b, "OnDisable");
				}
				if (go.destroyed) return;
			}
			go.rt.parentT?.children.Remove(go.rt);
			go.rt.parentT = null;
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			foreach (var c in go.components) {
				c.destroyed = true;
				if (c is Behaviour b) StopRoutines(b);
			}
			foreach (var t in go.rt.children) MarkDestroyed(t.go);
		}

		// -------- instantiate

		internal static Object Clone(Object original) {
			if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return CloneTree(go, out _);
			if (original is Component c) {
				CloneTree(c.go, out var map);
				return map[c];
			}
			Object copy = original.ShallowCopy();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject original, out Dictionary<Object, Object> map) {
			map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component from, Component to)>();
			GameObject copy = CopyObject(original, null, map, pairs);
			foreach (var (from, to) in pairs) CopyFields(from, to, map);
			copy.name = original.name + "(Clone)";
			Refresh(copy);
			return copy;
		}

		static GameObject CopyObject(GameObject from, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
			var to = new GameObject(from.name) { activeSelfFlag = from.activeSelfFlag };
			map[from] = to;
			map[from.rt] = to.rt;
			to.rt.localPos = from.rt.localPos;
			if (parent is not null) {
				to.rt.parentT = parent;
				parent.children.Add(to.rt);
			}
			foreach (var c in from.components.ToArray()) {
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), nonPublic: true);
				to.Attach(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (var child in from.rt.children.ToArray()) CopyObject(child.go, to.rt, map, pairs);
			return to;
		}

		// Fields of the game's classes and of the UI/audio/... stand-ins; never the engine's own bookkeeping.
		static readonly Type[] engineTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] CopiedFields(Type type) {
			if (fieldCache.TryGetValue(type, out FieldInfo[] fields)) return fields;
			var list = new List<FieldInfo>();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t is not null && Array.IndexOf(engineTypes, t) < 0; t = t.BaseType)
				foreach (var f in t.GetFields(flags)) if (!f.IsDefined(typeof(NotCopiedAttribute), false)) list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			if (from is Behaviour fb) ((Behaviour)to).enabledFlag = fb.enabledFlag;
			foreach (var f in CopiedFields(from.GetType())) f.SetValue(to, MapValue(f.GetValue(from), map));
		}

		// References into the copied tree point at the copies; arrays, List<T> and UnityEvents are new copies.
		static object MapValue(object value, Dictionary<Object, Object> map) {
			switch (value) {
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object m) ? m : o;
				case UnityEvent e:
					return e.Copy();
				case Array a when a.Rank == 1: {
					var copy = (Array)a.Clone();
					if (!a.GetType().GetElementType().IsValueType)
						for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
					return copy;
				}
				case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>): {
					var copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (var item in list) copy.Add(MapValue(item, map));
					return copy;
				}
				default:
					return value;
			}
		}

		// -------- coroutines

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body) {
			if (body is null) throw new ArgumentNullException(nameof(body));
			if (owner.destroyed || owner.go is null || !owner.go.Live) return null;   // as Unity: not on an inactive object
			var r = new Routine { owner = owner, body = body, handle = new Coroutine() };
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		// Runs to the next yield. null (and anything else) waits a frame; WaitForSeconds waits scaled time as well.
		static void Step(Routine r) {
			bool more;
			try {
				more = r.body.MoveNext();
			} catch {
				r.done = true;
				throw;
			}
			if (!more) {
				r.done = true;
				return;
			}
			r.resumeFrame = frame + 1;
			// A yielded Coroutine or IEnumerator resumes after one frame here. Unity would wait
			// until that routine has finished.
			r.resumeTime = r.body.Current is WaitForSeconds w ? time + w.seconds : double.NegativeInfinity;
		}

		static void StopRoutines(Behaviour owner) {
			foreach (var r in routines) if (ReferenceEquals(r.owner, owner)) r.done = true;
		}

		// -------- frames

		internal static void Frame(float step) {
			if (inFrame) throw new InvalidOperationException("Host.Frame was called inside a frame.");
			inFrame = true;
			try {
				frame++;
				realtime += step;
				deltaTime = step * timeScale;
				time += deltaTime;
				RunStarts();
				RunUpdates();
				RunInvokes();
				RunRoutines();
				RunAnimEvents();
				for (int guard = 0; pendingScene is not null && guard < 100; guard++) {
					string name = pendingScene;
					pendingScene = null;
					LoadNow(name);
				}
			} finally {
				inFrame = false;
			}
			Compact();
		}

		// Start for every running behaviour not yet started; again until a pass starts none (a Start may activate others).
		static void RunStarts() {
			bool any = true;
			while (any) {
				any = false;
				foreach (var b in behaviours.ToArray()) {
					if (b.started || b.destroyed || !b.enabledFlag || !b.awoken || !b.go.Live) continue;
					b.started = true;
					any = true;
					Call(b, "Start");
				}
			}
		}

		static void RunUpdates() {
			var list = behaviours.Where(b => b.started && !b.destroyed && b.enabledFlag && b.go.Live).ToArray();
			foreach (var b in list) if (!b.destroyed && b.enabledFlag && b.go.Live) Call(b, "Update");
		}

		// Due by scaled time; fires on inactive objects too, never on destroyed ones.
		static void RunInvokes() {
			var due = invokes.Where(i => time >= i.due - Eps).OrderBy(i => i.due).ThenBy(i => i.seq).ToList();
			if (due.Count == 0) return;
			var set = new HashSet<PendingInvoke>(due);
			invokes.RemoveAll(set.Contains);
			foreach (var i in due) {
				if (i.target.destroyed) continue;
				if (!Call(i.target, i.method)) Debug.Log("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		static void RunRoutines() {
			foreach (var r in routines.ToArray()) {
				if (r.done) continue;
				if (r.owner.destroyed || !r.owner.go.Live) {
					r.done = true;
					continue;
				}
				if (frame < r.resumeFrame || time < r.resumeTime - Eps) continue;
				Step(r);
			}
		}

		// Due by real time, so they fire while timeScale is 0.
		static void RunAnimEvents() {
			var due = animEvents.Where(e => realtime >= e.due - Eps).OrderBy(e => e.due).ThenBy(e => e.seq).ToList();
			if (due.Count == 0) return;
			var set = new HashSet<AnimEvent>(due);
			animEvents.RemoveAll(set.Contains);
			foreach (var e in due) {
				GameObject go = e.animator.go;
				if (e.animator.destroyed || go is null || go.destroyed) continue;
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && HasMethod(mb, e.method)) Call(mb, e.method);
			}
		}

		static void Compact() {
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			routines.RemoveAll(r => r.done);
			invokes.RemoveAll(i => i.target.destroyed);
			animEvents.RemoveAll(e => e.animator.destroyed);
		}

		// -------- scenes

		internal static void LoadNow(string name) {
			if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered (Host.RegisterScene).");
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.rt.parentT is null && !go.isAsset && !go.dontDestroy) DestroyObject(go, true);
			holding = true;
			try {
				build();
			} finally {
				holding = false;
			}
			foreach (var b in behaviours.ToArray()) Apply(b);
			Compact();
		}

		internal static void Reset() {
			foreach (var go in objects) {
				if (go.destroyed || go.Root.isAsset) continue;
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			invokes.Clear();
			routines.Clear();
			animEvents.Clear();
			frame = 0;
			time = realtime = 0;
			deltaTime = 0;
			timeScale = 1f;
			holding = inFrame = false;
			pendingScene = null;
			Input.mousePosition = Vector3.zero;
			Screen.sleepTimeout = 0;
			PlayerPrefs.ResetCache();
			Random.ResetState();
			SA.IOSNative.StoreKit.PaymentManager.ResetForHost();
			UnityEngine.Advertisements.Advertisement.ResetForHost();
		}
	}

	// ---------------------------------------------------------------- the host (what the Unity player does)

	public static class Host {
		public static void RegisterScene(string name, Action build) { World.scenes[name] = build; }

		// Outside a frame the scene loads at once; inside one (Application.LoadLevel) at the end of that frame.
		public static void LoadScene(string name) {
			if (World.inFrame) World.pendingScene = name;
			else World.LoadNow(name);
		}

		// Takes go and its children out of the running scene and keeps them as a prefab asset.
		public static GameObject Prefab(GameObject go) {
			go.rt.parentT?.children.Remove(go.rt);
			go.rt.parentT = null;
			go.isAsset = true;
			World.Refresh(go);
			return go;
		}

		public static void Frame(float step) => World.Frame(step);

		public static void Wait(float seconds, float step = 0.02f) {
			if (step <= 0) throw new ArgumentOutOfRangeException(nameof(step));
			double end = World.realtime + seconds - 1e-6;
			while (World.realtime < end) World.Frame(step);
		}

		public static bool Click(GameObject go) => go is not null && Click(go, (Vector2)go.transform.position);

		public static bool Click(GameObject go, Vector2 screenPoint) {
			if (go is null || !go.Live) return false;
			Input.mousePosition = screenPoint;
			Camera cam = null;
			for (Transform t = go.rt; t is not null; t = t.parentT) {
				var canvas = t.go.GetComponent<Canvas>();
				if (canvas is null) continue;
				cam = canvas.worldCamera;
				break;
			}
			foreach (var c in go.components.ToArray())
				if (c is Image image && !image.destroyed && !image.IsRaycastLocationValid(screenPoint, cam)) return false;
			var button = go.GetComponent<Button>();
			if (button is not null && button.enabled) button.onClick.Invoke();
			return true;
		}

		public static IEnumerable<GameObject> Objects => World.objects.Where(o => o.InScene).ToArray();

		public static string PathOf(GameObject go) {
			var parts = new List<string>();
			for (Transform t = go.rt; t is not null; t = t.parentT) parts.Insert(0, t.go.name);
			return string.Join("/", parts);
		}

		public static void Reset() => World.Reset();
	}

	// ---------------------------------------------------------------- time, random, log, prefs, app

	public static class Time {
		public static float deltaTime => World.deltaTime;
		public static float time => (float)World.time;
		public static float realtimeSinceStartup => (float)World.realtime;
		public static float timeScale { get => World.timeScale; set => World.timeScale = value; }
	}

	public static class Random {
		static System.Random rng = new System.Random();

		// max is excluded; min when max <= min.
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

		// Both ends included.
		public static float Range(float min, float max) {
			double u = rng.Next() / (double)(int.MaxValue - 1);
			return (float)(min + u * ((double)max - min));
		}

		public static void InitState(int seed) { rng = new System.Random(seed); }
		internal static void ResetState() { rng = new System.Random(); }
	}

	public static class Debug {
		/// <summary>
		/// Writes to standard output. A null message prints an empty line here, where Unity logs
		/// "Null".
		/// </summary>
		public static void Log(object message) => Console.Out.WriteLine(message?.ToString());
	}

	// One "kind<TAB>key<TAB>value" line per entry (i = int, s = string) in PlayerPrefs.txt; rewritten on every change.
	public static class PlayerPrefs {
		static string loadedPath;
		static readonly Dictionary<string, (char kind, string value)> entries = new Dictionary<string, (char, string)>();

		static void Load() {
			// The file lives in PLAYERPREFS_DIR, or in the current directory when that variable is
			// unset. It is read again whenever that path changes. Unity keeps prefs in a
			// platform-specific store instead.
			string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") ?? Directory.GetCurrentDirectory();
			string path = Path.GetFullPath(Path.Combine(dir, "PlayerPrefs.txt"));
			if (path == loadedPath) return;
			loadedPath = path;
			entries.Clear();
			if (!File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path)) {
				string[] parts = line.Split('\t');
				if (parts.Length == 3 && parts[0].Length == 1) entries[Unescape(parts[1])] = (parts[0][0], Unescape(parts[2]));
			}
		}

		static void Write() {
			var sb = new StringBuilder();
			foreach (var kv in entries) sb.Append(kv.Value.kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.value)).Append('\n');
			Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
			File.WriteAllText(loadedPath, sb.ToString());
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string s) {
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c != '\\' || i + 1 == s.Length) {
					sb.Append(c);
					continue;
				}
				char n = s[++i];
				sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
			}
			return sb.ToString();
		}

		static void Set(string key, char kind, string value) {
			Load();
			entries[key] = (kind, value ?? "");
			Write();
		}

		public static int GetInt(string key) => GetInt(key, 0);

		// A key saved as a string gives the default.
		public static int GetInt(string key, int defaultValue) {
			Load();
			return entries.TryGetValue(key, out var e) && e.kind == 'i' && int.TryParse(e.value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));

		public static string GetString(string key) => GetString(key, "");

		public static string GetString(string key, string defaultValue) {
			Load();
			return entries.TryGetValue(key, out var e) && e.kind == 's' ? e.value : defaultValue;
		}

		public static void SetString(string key, string value) => Set(key, 's', value);

		public static bool HasKey(string key) {
			Load();
			return entries.ContainsKey(key);
		}

		public static void DeleteAll() {
			Load();
			entries.Clear();
			Write();
		}

		public static void Save() {
			Load();
			Write();
		}

		internal static void ResetCache() {
			loadedPath = null;
			entries.Clear();
		}
	}

	public static class Application {
		public static void LoadLevel(string name) => Host.LoadScene(name);
	}

	public static class Screen {
		/// <summary>
		/// Only stored; nothing sleeps or stays awake. It starts at 0, while Unity starts at
		/// SleepTimeout.SystemSetting.
		/// </summary>
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Input {
		/// <summary>
		/// Settable here, unlike Unity's read-only property. Host.Click writes the clicked point
		/// into it.
		/// </summary>
		public static Vector3 mousePosition { get; set; }
	}

	// ---------------------------------------------------------------- math

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 one => new Vector2(1f, 1f);
		public static Vector2 up => new Vector2(0f, 1f);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		/// <summary>
		/// Compares each component exactly. Unity's == also treats vectors within a tiny distance
		/// of each other as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public override bool Equals(object other) => other is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
		public override int GetHashCode() => HashCode.Combine(x, y);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0f) { }

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		/// <summary>
		/// Compares each component exactly. Unity's == also treats vectors within a tiny distance
		/// of each other as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object other) => other is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);
		public static Color red => new Color(1f, 0f, 0f, 1f);
		public static Color green => new Color(0f, 1f, 0f, 1f);

		/// <summary>
		/// Compares each channel exactly. Unity compares colors as Vector4 values, which lets tiny
		/// differences count as equal.
		/// </summary>
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);

		public override bool Equals(object other) => other is Color c && r.Equals(c.r) && g.Equals(c.g) && b.Equals(c.b) && a.Equals(c.a);
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	// ---------------------------------------------------------------- assets and components

	public class Sprite : Object {
		/// <summary>
		/// Unity has no public Sprite constructor; sprites come from assets or Sprite.Create. This
		/// one only sets the name.
		/// </summary>
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object {
		/// <summary>
		/// Unity has no public AudioClip constructor; clips come from assets or AudioClip.Create.
		/// This one only sets the name.
		/// </summary>
		public AudioClip(string name) { this.name = name; }
	}

	// Plays nothing; Play records what would have been heard.
	public class AudioSource : Behaviour {
		[NotCopied] bool playing;
		[NotCopied] AudioClip played;
		[NotCopied] int plays;

		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public float pitch { get; set; } = 1f;

		public void Play() {
			playing = true;
			played = clip;
			plays++;
		}

		/// <summary>
		/// Stays true after the first Play, because nothing ends playback here. In Unity it turns
		/// false when the clip finishes or is stopped.
		/// </summary>
		public bool isPlaying => playing;
		public AudioClip lastPlayed => played;
		public int playCount => plays;
	}

	// Animates nothing: counts triggers and, for each event set up with AddEvent, calls the named method on this
	// GameObject's MonoBehaviours after that many seconds of real time (Unity's animation events).
	public class Animator : Behaviour {
		sealed class EventDef { internal string trigger, method; internal float seconds; }

		[NotCopied] readonly Dictionary<string, int> triggers = new Dictionary<string, int>();
		[NotCopied] string last;
		List<EventDef> events = new List<EventDef>();

		public void SetTrigger(string name) {
			triggers[name] = TriggerCount(name) + 1;
			last = name;
			foreach (var e in events)
				if (e.trigger == name) World.animEvents.Add(new World.AnimEvent { animator = this, method = e.method, due = World.realtime + e.seconds, seq = ++World.serial });
		}

		public int TriggerCount(string name) => name is not null && triggers.TryGetValue(name, out int n) ? n : 0;
		public string lastTrigger => last;

		public void AddEvent(string trigger, float seconds, string method) {
			events.Add(new EventDef { trigger = trigger, seconds = seconds, method = method });
		}
	}

	public class Canvas : Behaviour {
		public Camera worldCamera { get; set; }
		public bool overrideSorting { get; set; }
		public int sortingOrder { get; set; }
	}

	// World units are screen pixels.
	public class Camera : Behaviour {
		/// <summary>
		/// Returns the point unchanged, z included. Unity projects it through the camera and takes
		/// z as the distance in front of it.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public class Renderer : Component {
		public int sortingOrder { get; set; }
	}

	public class PolygonCollider2D : Component {
		public Vector2[] points { get; set; }

		// Point-in-polygon of worldPoint - transform.position against points (even-odd rule).
		public bool OverlapPoint(Vector2 worldPoint) {
			Vector2[] pts = points;
			if (pts is null || pts.Length < 3) return false;
			// Only the position is applied. Unity also applies the collider's offset and the
			// transform's rotation and scale.
			Vector3 pos = transform.position;
			float px = worldPoint.x - pos.x, py = worldPoint.y - pos.y;
			bool inside = false;
			for (int i = 0, j = pts.Length - 1; i < pts.Length; j = i++) {
				Vector2 a = pts[i], b = pts[j];
				if ((a.y > py) != (b.y > py) && px < (b.x - a.x) * (py - a.y) / (b.y - a.y) + a.x) inside = !inside;
			}
			return inside;
		}
	}

	public static class RectTransformUtility {
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			// Ignores cam and the rect's pivot, rotation and scale, and always returns true. Unity
			// can return false when the screen ray misses the rectangle's plane.
			Vector3 p = rect.position;
			localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
			return true;
		}
	}

	// ---------------------------------------------------------------- attributes

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute {
		internal readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	// AddComponent adds the required type first when the object lacks it.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		// Listeners added while invoking wait for the next Invoke.
		public void Invoke() {
			foreach (var listener in listeners.ToArray()) listener();
		}

		public int ListenerCount => listeners.Count;

		// Instantiate gives a copied Button its own event with the same listeners.
		internal UnityEvent Copy() {
			var copy = (UnityEvent)Activator.CreateInstance(GetType(), nonPublic: true);
			copy.listeners.AddRange(listeners);
			return copy;
		}
	}
}
