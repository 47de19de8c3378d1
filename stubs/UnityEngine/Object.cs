// Stand-in for the Unity engine (old 4.x API): objects, game objects, components and transforms.
// Only the members the game's scripts, the stand-ins and the host call; no editor, no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Runtime.removals.Add(obj); }
		public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).keep = true; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (original as Component)?.gameObject ?? (GameObject)original;
			var twins = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(twins, null);
			// Fields pointing inside the original point at their twins in the copy.
			foreach (Object o in twins.Values)
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(o) is Object target && twins.TryGetValue(target, out Object twin))
							f.SetValue(o, twin);
			copy.name = source.name + "(Clone)";
			// The rotation argument is ignored, unlike Unity, which applies it to the copy.
			copy.transform.position = position;
			Runtime.Awake(copy);
			return original is Component ? twins[original] : copy;
		}

		internal Object Copy() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Runtime.objects.Add(this);
		}
		GameObject() { }

		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes; no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake is called on the new component, unlike Unity, which runs Awake inside
			// AddComponent on an active object.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public static GameObject Find(string name) { return Runtime.objects.Find(o => o.name == name && o.activeInHierarchy); }
		/// <summary>
		/// A tag that is not defined just matches nothing and gives null, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Runtime.objects.Find(o => o.tag == tag && o.activeInHierarchy); }

		internal GameObject CloneTree(Dictionary<Object, Object> twins, Transform parent)
		{
			var copy = (GameObject)Copy();
			copy.keep = false;
			twins[this] = copy;
			copy.components = new List<Component>();
			foreach (Component c in components)
			{
				Component cc = (Component)c.Copy();
				cc.gameObject = copy;
				cc.Reset();
				copy.components.Add(cc);
				twins[c] = cc;
			}
			copy.transform = (Transform)twins[transform];
			copy.transform.parent = parent;
			Runtime.objects.Add(copy);
			foreach (Transform child in transform.children)
				child.gameObject.CloneTree(twins, copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		internal virtual void Reset() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void Reset() { awoken = started = false; }

		// By name, private methods too, in game time; the calls end with the object.
		public void Invoke(string methodName, float time) { Runtime.timers.Add(new Runtime.Timer(this, methodName, Runtime.time + time, 0)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.timers.Add(new Runtime.Timer(this, methodName, Runtime.time + time, repeatRate)); }
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal override void Reset() { children = new List<Transform>(); }

		// World position: the parent's position plus localPosition (no rotation).
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			// The local position is kept, so the world position shifts to the new parent, unlike
			// Unity, where setting parent keeps the world position.
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}
}
