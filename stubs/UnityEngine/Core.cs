// Stand-in for Unity's UnityEngine API (the engine cannot be had here): Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;
		internal int id;
		public virtual string name { get => _name; set => _name = value; }

		static bool alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => alive(a) && alive(b) ? ReferenceEquals(a, b) : !alive(a) && !alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => Engine.instantiate(original, null, false, default, default);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.instantiate(original, parent, false, default, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.instantiate(original, null, true, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.instantiate(original, parent, true, position, rotation);
		public static void Destroy(Object obj) { if (obj != null) Engine.pendingDestroy.Add(obj); }
		public static Object[] FindObjectsOfType(Type type) => Engine.findAll(type);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;

		public GameObject() : this(null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name ?? "New Game Object";
			Engine.objects.Add(this);
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			Engine.attach(this, transform = rect ? new RectTransform() : new Transform());
			foreach (Type t in components) if (t != typeof(RectTransform)) AddComponent(t);
		}

		public bool activeInHierarchy => activeSelf && (transform._parent == null || transform._parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Engine.refresh(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform)) return transform is RectTransform r ? r : Engine.toRect(this);
			var c = (Component)Activator.CreateInstance(type, true);
			Engine.attach(this, c);
			if (c is MonoBehaviour s && !Engine.loading && activeInHierarchy) Engine.wake(s);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			collect(found, includeInactive);
			return found.ToArray();
		}
		void collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) if (!c.destroyed && c is T t) found.Add(t);
			foreach (Transform c in transform._children) c.gameObject.collect(found, includeInactive);
		}

		/// <summary>
		/// A name with slashes is matched whole here, while Unity reads it as a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(g => !g.destroyed && g.name == name && g.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject?.name; set => gameObject.name = value; }
		/// <summary>
		/// The tag has no setter here, unlike Unity's Component.tag, which can be assigned.
		/// </summary>
		public string tag { get => gameObject.tag; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		/// <summary>
		/// When no script has the method, nothing happens here, while Unity's default
		/// RequireReceiver option logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in gameObject.components.ToArray())
				if (c is MonoBehaviour s && !s.destroyed) Engine.message(s, methodName, value);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, on;

		/// <summary>
		/// Only the IEnumerator form exists here, while Unity can also start a coroutine by method
		/// name.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (gameObject == null || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject?.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			c.step();
			return c;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal double until;
		internal Coroutine waiter, waitingOn;

		internal bool ready => waitingOn == null && Time.frameCount >= frame && Time.now >= until;

		internal void step()
		{
			object y;
			try
			{
				if (!routine.MoveNext()) { finish(); return; }
				y = routine.Current;
			}
			catch (Exception e) { Debug.LogException(e); finish(); return; }
			frame = Time.frameCount + 1;
			until = 0;
			if (y is WaitForSeconds w) until = Time.now + w.seconds;
			else if (y is IEnumerator e) wait(owner.StartCoroutine(e));
			else if (y is Coroutine c) wait(c);
		}

		void wait(Coroutine c)
		{
			if (c == null || c.done) return;
			waitingOn = c;
			c.waiter = this;
		}

		void finish()
		{
			if (done) return;
			done = true;
			Coroutine w = waiter;
			if (w != null && !w.done && w.waitingOn == this) { w.waitingOn = null; w.step(); }
		}
	}
}
