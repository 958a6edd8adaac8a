// A plain stand-in for the Unity engine, not Unity itself: objects, components and the
// transform hierarchy, with only the members that the game's scripts, the example and the
// tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		static bool Dead (Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			return Dead (a) ? Dead (b) : !Dead (b) && ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return o is Object other && this == other;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Only a GameObject can be copied here, where Unity also accepts a component and clones
		/// its object.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			GameObject copy = ((GameObject)original).Copy ();
			copy.Wake ();
			return copy;
		}

		/// <summary>
		/// Takes effect at once, so the object compares equal to null straight away; Unity destroys
		/// it at the end of the frame.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o is GameObject go) {
				go.Remove ();
			} else {
				o.destroyed = true;
				((Component)o).gameObject.components.Remove ((Component)o);
			}
		}

		/// <summary>
		/// Only a GameObject is accepted here; Unity also takes a component and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad (Object o)
		{
			((GameObject)o).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public string tag = "Untagged";

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Host.objects.Add (this);
			Add (components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ());
			foreach (Type t in components.Where (t => t != typeof (RectTransform)))
				Add ((Component)Activator.CreateInstance (t));
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Transform transform {
			get { return (Transform)components [0]; }
		}

		/// <summary>
		/// Unlike Unity, turning an object off calls no OnDisable.
		/// </summary>
		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (value)
				Wake ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)Add (new T ());
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> ()
		{
			return transform.GetComponentInChildren<T> ();
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Host.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}

		Component Add (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			if (c is Behaviour b && activeInHierarchy)
				b.Wake ();
			return c;
		}

		// Awake where it never ran, then OnEnable, on every behaviour that is now active.
		internal void Wake ()
		{
			if (!activeInHierarchy)
				return;
			foreach (Behaviour b in components.OfType<Behaviour> ().ToArray ())
				if (!b.destroyed)
					b.Wake ();
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Wake ();
		}

		internal GameObject Copy ()
		{
			GameObject copy = (GameObject)MemberwiseClone ();
			copy.kept = false;
			copy.components = components.Select (c => c.CopyTo (copy)).ToList ();
			copy.transform.children = new List<Transform> ();
			copy.transform.SetParent (null, false);
			Host.objects.Add (copy);
			foreach (Transform child in transform.children)
				child.gameObject.Copy ().transform.SetParent (copy.transform, false);
			return copy;
		}

		internal void Remove ()
		{
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Remove ();
			transform.SetParent (null, false);
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			Host.objects.Remove (this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<T> () != null)
					return t.GetComponent<T> ();
			return default (T);
		}

		public T GetComponentInChildren<T> ()
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Inactive children are included here; Unity's version without an argument skips them.
		/// </summary>
		public T[] GetComponentsInChildren<T> ()
		{
			return Tree (transform).SelectMany (t => t.gameObject.components.OfType<T> ()).ToArray ();
		}

		static IEnumerable<Transform> Tree (Transform t)
		{
			return new[] { t }.Concat (t.children.SelectMany (Tree));
		}

		internal virtual Component CopyTo (GameObject go)
		{
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = go;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it calls neither OnEnable nor OnDisable, as Unity would.
		/// </summary>
		public bool enabled = true;
		internal bool awoken, started;

		internal void Wake ()
		{
			if (!awoken) {
				awoken = true;
				Host.Call (this, "Awake");
			}
			if (enabled && !destroyed)
				Host.Call (this, "OnEnable");
		}

		internal override Component CopyTo (GameObject go)
		{
			Behaviour copy = (Behaviour)base.CopyTo (go);
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Host.StartCoroutine (this, routine);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		Vector3 angles;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value); }
		}

		public Transform root {
			get { return parent == null ? this : parent.root; }
		}

		// Without rotation or scale, a position is the parent's position plus the local one.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3 (Wrap (value.x), Wrap (value.y), Wrap (value.z)); }
		}

		public Quaternion rotation {
			get { return new Quaternion { eulerAngles = angles }; }
		}

		public void SetParent (Transform p, bool worldPositionStays = true)
		{
			Vector3 world = position;
			if ((object)parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = p;
			if ((object)p != null)
				p.children.Add (this);
			if (worldPositionStays)
				position = world;
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void SetSiblingIndex (int index)
		{
			parent.children.Remove (this);
			parent.children.Insert (Math.Min (index, parent.children.Count), this);
		}

		public void Translate (float x, float y, float z)
		{
			localPosition = localPosition + new Vector3 (x, y, z);
		}

		static float Wrap (float angle)
		{
			float a = angle % 360;
			a = a < 0 ? a + 360 : a;
			return a >= 360 ? 0 : a;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);

		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}

		public Rect rect {
			get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; }
		}
	}
}
