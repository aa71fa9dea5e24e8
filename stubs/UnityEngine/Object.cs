// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform, with Instantiate, Destroy and the activation that sends Awake.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Object {
		string objName = "";
		internal bool destroyed;

		public virtual string name { get => objName; set => objName = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = src.CloneTree(map);
			foreach (var c in map.Values)
				if (c is Component comp) comp.Remap(map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Activated();
			return original is GameObject ? copy : map[original];
		}

		public static Object Instantiate(Object original) {
			Transform t = original as Transform ?? (original as GameObject)?.transform ?? ((Component)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeField = true, keep;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] types) {
			this.name = name;
			transform = (Transform)Add(Array.IndexOf(types, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
			Engine.objects.Add(this);
			foreach (var t in types)
				if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		GameObject(bool clone) { }

		public GameObject gameObject => this;
		public bool activeSelf => activeField;
		public bool activeInHierarchy => activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (activeField == value) return;
			activeField = value;
			if (value) Activated();
		}

		// Sends Awake to the scripts that become active for the first time, as Unity does.
		internal void Activated() {
			if (Engine.loading || !activeInHierarchy) return;
			foreach (var c in components.ToArray()) c.Wake();
			foreach (var child in transform.children.ToArray()) child.gameObject.Activated();
		}

		Component Add(Type type) {
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = Add(type);
			if (!Engine.loading && activeInHierarchy) c.Wake();
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) {
			foreach (var c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		/// <summary>
		/// Compares the whole name only, unlike Unity, where a name containing '/' is followed as a
		/// path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// A tag that was never defined just finds nothing here, giving null or an empty array,
		/// unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();

		internal GameObject CloneTree(Dictionary<Object, Object> map) {
			var copy = new GameObject(true) { name = name, tag = tag, activeField = activeField };
			map[this] = copy;
			Engine.objects.Add(copy);
			foreach (var c in components) {
				var cc = c.Clone(copy);
				map[c] = cc;
				copy.components.Add(cc);
				if (c == transform) copy.transform = (Transform)cc;
			}
			foreach (var child in transform.children) {
				var cg = child.gameObject.CloneTree(map);
				cg.transform.parentField = copy.transform;
				copy.transform.children.Add(cg.transform);
			}
			return copy;
		}

		internal void MarkDestroyed() {
			if (destroyed) return;
			destroyed = true;
			foreach (var c in components) c.destroyed = true;
			foreach (var child in transform.children) child.gameObject.MarkDestroyed();
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();

		internal bool awoken, started;

		internal void Wake() {
			if (awoken || destroyed) return;
			awoken = true;
			Engine.Send(this, "Awake");
		}

		internal virtual Component Clone(GameObject owner) {
			// MemberwiseClone copies every field, private and unserialized ones included, unlike
			// Unity's Instantiate, which copies only the serialized fields and leaves the rest at
			// their defaults.
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.awoken = c.started = false;
			return c;
		}

		// Points every reference into the original hierarchy at its copy, as Unity's Instantiate does.
		internal virtual void Remap(Dictionary<Object, Object> map) {
			for (Type t = GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(this, Copy(f.GetValue(this), map));
		}

		internal static object Copy(object v, Dictionary<Object, Object> map) {
			switch (v) {
				case Object o:
					return map.TryGetValue(o, out var c) ? c : o;
				case Array a:
					var na = (Array)a.Clone();
					for (int i = 0; i < na.Length; i++) na.SetValue(Copy(na.GetValue(i), map), i);
					return na;
				case Delegate d:
					Delegate res = null;
					foreach (var part in d.GetInvocationList())
						res = Delegate.Combine(res, part.Target is Object t && map.ContainsKey(t) ? Delegate.CreateDelegate(part.GetType(), map[t], part.Method) : part);
					return res;
				case Events.UnityEventBase e:
					return e.Copy(map);
				case IList list when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var item in list) nl.Add(Copy(item, map));
					return nl;
			}
			return v;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class YieldInstruction { }

	public class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waitFor;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component {
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentField; set => SetParent(value); }
		public Transform root => parentField == null ? this : parentField.root;
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];

		public Vector3 position {
			get => parentField == null ? localPosition : parentField.TransformPoint(localPosition);
			set => localPosition = parentField == null ? value : parentField.InverseTransformPoint(value);
		}

		public Quaternion rotation {
			get => parentField == null ? localRotation : parentField.rotation * localRotation;
			set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space relativeTo) {
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}

		public Vector3 TransformPoint(Vector3 p) {
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentField == null ? v : parentField.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 w = parentField == null ? p : parentField.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (w - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}

		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentField?.children.Remove(this);
			parentField = p;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			gameObject.Activated();
		}

		public Transform Find(string path) {
			Transform t = this;
			foreach (var part in path.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		internal override Component Clone(GameObject owner) {
			var t = (Transform)base.Clone(owner);
			t.parentField = null;
			t.children = new List<Transform>();
			return t;
		}

		internal override void Remap(Dictionary<Object, Object> map) { }
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}
