// Stand-in for Unity's UnityEngine API (the engine cannot be had here): the player loop that Unity runs, for the host to drive.
// Host notes: build the scene inside Engine.loadScene(() => { ... }); a UI object gets a RectTransform as its transform when made
// with new GameObject(name, typeof(RectTransform)) (or by AddComponent<RectTransform>(), which swaps it in); prefabs live under an
// inactive root at the origin, so they never wake; Instantiate copies the original's local transform values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<BoxCollider> colliders = new List<BoxCollider>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static bool loading;
		// Answers of the service stand-ins, which arrive in the next frame as a real service's would.
		internal static readonly List<Action> services = new List<Action>();
		static HashSet<long> touching = new HashSet<long>();
		static int nextId;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static IEnumerable<GameObject> roots => objects.Where(g => !g.destroyed && g.transform._parent == null);

		public static void loadScene(Action build)
		{
			loading = true;
			try { build(); } finally { loading = false; }
			for (int i = 0; i < scripts.Count; i++)
				if (!scripts[i].destroyed && scripts[i].gameObject.activeInHierarchy) wake(scripts[i]);
			foreach (MonoBehaviour s in scripts.ToArray())
				if (s.on) message(s, "OnApplicationPause", false);
		}

		/// <summary>
		/// Only Update is sent here, while Unity also sends FixedUpdate and LateUpdate, so a script
		/// that relies on those gets no calls.
		/// </summary>
		public static void frame(float deltaTime)
		{
			Time.advance(deltaTime);
			int n = scripts.Count;
			for (int i = 0; i < scripts.Count; i++) start(scripts[i]);
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour s = scripts[i];
				if (!s.on || !has(s, "Update")) continue;
				start(s);
				message(s, "Update");
			}
			n = coroutines.Count;
			for (int i = 0; i < n; i++)
				if (!coroutines[i].done && coroutines[i].ready) coroutines[i].step();
			coroutines.RemoveAll(c => c.done);
			Action[] answers = services.ToArray();
			services.Clear();
			foreach (Action a in answers)
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			collide();
			destroyPending();
		}

		public static void quit()
		{
			foreach (MonoBehaviour s in scripts.ToArray())
				if (s.awoken && !s.destroyed) message(s, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static void start(MonoBehaviour s)
		{
			if (s.started || !s.on) return;
			s.started = true;
			message(s, "Start");
		}

		internal static void attach(GameObject g, Component c)
		{
			c.gameObject = g;
			c.id = ++nextId;
			g.components.Add(c);
			if (c is MonoBehaviour s) scripts.Add(s);
			else if (c is BoxCollider b) colliders.Add(b);
			else if (c is Camera cam) cameras.Add(cam);
		}

		internal static void wake(MonoBehaviour s)
		{
			if (!s.awoken) { s.awoken = true; message(s, "Awake"); }
			if (!s.on && s.isActiveAndEnabled && !s.destroyed) { s.on = true; message(s, "OnEnable"); }
		}

		internal static void refresh(GameObject g)
		{
			if (loading) return;
			Transform p = g.transform._parent;
			apply(g, p == null || p.gameObject.activeInHierarchy);
		}

		static void apply(GameObject g, bool parentActive)
		{
			bool act = parentActive && g.activeSelf;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour s && !s.destroyed)
				{
					if (act) wake(s);
					else { s.on = false; stopCoroutines(s); }
				}
			List<Transform> ch = g.transform._children;
			for (int i = 0; i < ch.Count; i++) apply(ch[i].gameObject, act);
		}

		internal static void stopCoroutines(MonoBehaviour s)
		{
			foreach (Coroutine c in coroutines) if (c.owner == s) c.done = true;
		}

		static readonly Dictionary<(Type, string), (MethodInfo, bool)> methods = new Dictionary<(Type, string), (MethodInfo, bool)>();
		static (MethodInfo m, bool arg) method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			MethodInfo m = null;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = (m, m != null && m.GetParameters().Length == 1);
		}

		internal static bool has(MonoBehaviour s, string name) => method(s.GetType(), name).m != null;

		internal static void message(MonoBehaviour s, string name, object arg = null)
		{
			var (m, withArg) = method(s.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(s, BindingFlags.DoNotWrapExceptions, null, withArg ? new[] { arg } : null, null);
				if (r is IEnumerator e) s.StartCoroutine(e);
			}
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static RectTransform toRect(GameObject g)
		{
			Transform old = g.transform;
			var r = new RectTransform { gameObject = g, id = ++nextId, _parent = old._parent };
			r.copyFrom(old);
			r.localPosition = old.lp;
			if (old._parent != null) old._parent._children[old._parent._children.IndexOf(old)] = r;
			foreach (Transform c in old._children) { c._parent = r; r._children.Add(c); }
			g.components[g.components.IndexOf(old)] = r;
			old.destroyed = true;
			return (RectTransform)(g.transform = r);
		}

		internal static Object[] findAll(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject g in objects)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}

		internal static T instantiate<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) throw new ArgumentException("Instantiate: the original is null or not a GameObject or Component");
			var map = new Dictionary<Object, Object>();
			var comps = new List<Component>();
			GameObject g = copyTree(src, map, comps);
			foreach (Component c in comps) copyFields(c, (Component)map[c], map);
			g.name = src.name + "(Clone)";
			g.transform.link(parent);
			if (place) { g.transform.position = position; g.transform.rotation = rotation; }
			refresh(g);
			return (T)map[original];
		}

		static GameObject copyTree(GameObject src, Dictionary<Object, Object> map, List<Component> comps)
		{
			var g = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
			g.tag = src.tag;
			g.activeSelf = src.activeSelf;
			g.transform.copyFrom(src.transform);
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Type t = c.GetType();
				var n = (Component)(t.GetConstructor(All & ~BindingFlags.DeclaredOnly, Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t));
				attach(g, n);
				map[c] = n;
				comps.Add(c);
			}
			foreach (Transform child in src.transform._children) copyTree(child.gameObject, map, comps).transform.link(g.transform);
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		/// <summary>
		/// Every instance field is copied, private ones included, and plain objects other than
		/// arrays and lists stay shared with the original, while Unity's Instantiate copies only
		/// serialized fields and gives serializable classes their own copies.
		/// </summary>
		static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Type type = from.GetType();
			if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
			{
				var list = new List<FieldInfo>();
				for (Type t = type; t != typeof(Component); t = t.BaseType)
					if (t != typeof(MonoBehaviour)) list.AddRange(t.GetFields(All));
				fieldCache[type] = fields = list.ToArray();
			}
			foreach (FieldInfo f in fields) f.SetValue(to, remap(f.GetValue(from), map));
		}

		static object remap(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o: return map.TryGetValue(o, out Object c) ? c : o;
				// A UnityEvent field becomes a new empty event here, while Unity's Instantiate
				// carries the original's persistent listeners over.
				case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType());
				case Array a:
					Array b = (Array)a.Clone();
					if (b is Object[] ob) for (int i = 0; i < ob.Length; i++) ob[i] = (Object)remap(ob[i], map);
					return b;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var n = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) n.Add(x is Object xo ? remap(xo, map) : x);
					return n;
				default: return v;
			}
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent to scripts removed here, though Unity sends both, and
		/// a Transform in the list is skipped silently where Unity logs an error.
		/// </summary>
		static void destroyPending()
		{
			if (pendingDestroy.Count == 0) return;
			Object[] list = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object o in list)
			{
				if (o.destroyed) continue;
				if (o is GameObject g)
				{
					apply(g, false);
					kill(g);
					g.transform.link(null);
				}
				else if (o is Component c && !(c is Transform))
				{
					if (c is MonoBehaviour s) { s.on = false; stopCoroutines(s); }
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
			}
			objects.RemoveAll(x => x.destroyed);
			scripts.RemoveAll(x => x.destroyed);
			colliders.RemoveAll(x => x.destroyed);
			cameras.RemoveAll(x => x.destroyed);
		}

		static void kill(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform t in g.transform._children) kill(t.gameObject);
		}

		/// <summary>
		/// Only boxes whose bounds begin to overlap this frame are reported, as OnCollisionEnter,
		/// while Unity also needs a Rigidbody on one side and sends OnCollisionStay,
		/// OnCollisionExit and trigger messages, none of which are sent here.
		/// </summary>
		static void collide()
		{
			// Objects destroyed this frame are gone before the next physics step, as in Unity.
			var dying = new HashSet<Object>(pendingDestroy);
			var live = new List<(BoxCollider c, Bounds b, bool r)>();
			foreach (BoxCollider c in colliders)
				if (!c.destroyed && c.gameObject.activeInHierarchy && !doomed(c.transform, dying))
					live.Add((c, c.bounds, c.gameObject.components.Any(x => x is MonoBehaviour s && has(s, "OnCollisionEnter"))));
			live.Sort((a, b) => a.b.min.x.CompareTo(b.b.min.x));
			var now = new HashSet<long>();
			var begun = new List<(BoxCollider, BoxCollider)>();
			const float e = 1e-4f;
			for (int i = 0; i < live.Count; i++)
			{
				Vector3 lo = live[i].b.min, hi = live[i].b.max;
				for (int j = i + 1; j < live.Count && live[j].b.min.x < hi.x - e; j++)
				{
					if (!live[i].r && !live[j].r) continue;
					Vector3 lo2 = live[j].b.min, hi2 = live[j].b.max;
					if (lo2.y >= hi.y - e || lo.y >= hi2.y - e || lo2.z >= hi.z - e || lo.z >= hi2.z - e || lo.x >= hi2.x - e) continue;
					BoxCollider a = live[i].c, b = live[j].c;
					long key = (long)Math.Min(a.id, b.id) << 32 | (uint)Math.Max(a.id, b.id);
					now.Add(key);
					if (!touching.Contains(key)) begun.Add((a, b));
				}
			}
			touching = now;
			foreach ((BoxCollider a, BoxCollider b) in begun)
			{
				hit(a, b);
				hit(b, a);
			}
		}

		static bool doomed(Transform t, HashSet<Object> dying) => t != null && (dying.Contains(t.gameObject) || doomed(t.parent, dying));

		static void hit(BoxCollider self, BoxCollider other)
		{
			if (self.destroyed || other.destroyed) return;
			var col = new Collision(other);
			foreach (Component c in self.gameObject.components.ToArray())
				if (c is MonoBehaviour s && s.on) message(s, "OnCollisionEnter", col);
		}
	}
}
