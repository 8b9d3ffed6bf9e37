// Stand-in for Unity's UnityEngine API (the engine cannot be had here): Transform and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		internal virtual Vector3 getLocalPosition() => lp;
		internal virtual void setLocalPosition(Vector3 v) => lp = v;
		internal virtual void copyFrom(Transform o) { lp = o.lp; lr = o.lr; ls = o.ls; }

		public Vector3 localPosition { get => getLocalPosition(); set => setLocalPosition(value); }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		/// <summary>
		/// This property has a setter only in this stub, unlike Unity, which can also read
		/// localEulerAngles.
		/// </summary>
		public Vector3 localEulerAngles { set => lr = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent == null ? lr : _parent.rotation * lr;
			set => lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		internal Vector3 lossyScale => _parent == null ? ls : Vector3.Scale(_parent.lossyScale, ls);
		public Vector3 forward => rotation * Vector3.forward;

		internal Vector3 TransformPoint(Vector3 p)
		{
			p = localPosition + lr * Vector3.Scale(ls, p);
			return _parent == null ? p : _parent.TransformPoint(p);
		}
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(lr) * (p - localPosition);
			return new Vector3(div(p.x, ls.x), div(p.y, ls.y), div(p.z, ls.z));
		}
		static float div(float a, float b) => b == 0 ? 0 : a / b;
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		/// <summary>
		/// The parent is read-only here, so reparenting must go through SetParent, unlike Unity,
		/// whose parent property also has a setter.
		/// </summary>
		public Transform parent { get => _parent; }
		public int childCount => _children.Count;
		public Transform GetChild(int i) => _children[i];

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			link(p);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 s = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(div(ws.x, s.x), div(ws.y, s.y), div(ws.z, s.z));
			}
			Engine.refresh(gameObject);
		}

		internal void link(Transform p)
		{
			_parent?._children.Remove(this);
			_parent = p;
			p?._children.Add(this);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string n in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t._children) if (c.name == n) { next = c; break; }
				if ((t = next) == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < _children.Count; i++) yield return _children[i];
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition, sizeDelta = new Vector2(100, 100);

		Rect parentRect => _parent is RectTransform p ? p.rect : new Rect(0, 0, Screen.width, Screen.height);
		Vector2 anchorReference
		{
			get
			{
				Rect r = parentRect;
				Vector2 lo = r.position + Vector2.Scale(r.size, anchorMin), hi = r.position + Vector2.Scale(r.size, anchorMax);
				return lo + Vector2.Scale(hi - lo, pivot);
			}
		}

		public Rect rect
		{
			get
			{
				Vector2 s = Vector2.Scale(parentRect.size, anchorMax - anchorMin) + sizeDelta;
				return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y);
			}
		}

		public Vector2 offsetMin
		{
			get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
			set
			{
				Vector2 d = value - offsetMin;
				sizeDelta -= d;
				anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
			}
		}

		public Vector2 offsetMax
		{
			get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
			set
			{
				Vector2 d = value - offsetMax;
				sizeDelta += d;
				anchoredPosition += Vector2.Scale(d, pivot);
			}
		}

		internal override Vector3 getLocalPosition() { Vector2 p = anchorReference + anchoredPosition; return new Vector3(p.x, p.y, lp.z); }
		internal override void setLocalPosition(Vector3 v) { anchoredPosition = new Vector2(v.x, v.y) - anchorReference; lp.z = v.z; }
		internal override void copyFrom(Transform o)
		{
			base.copyFrom(o);
			if (o is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; anchoredPosition = r.anchoredPosition; sizeDelta = r.sizeDelta; }
		}
	}
}
