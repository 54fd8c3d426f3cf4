// Stand-in for the Unity engine (not Unity): objects, components and the scene hierarchy, with only
// what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void DestroyImmediate(Object obj)
		{
			var go = obj as GameObject;
			if (go != null) Host.DestroyGameObject(go);
			else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			else if (obj != null) obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original)
		{
			var go = original as GameObject;
			// This stub throws for anything but a GameObject, unlike Unity, which also
			// instantiates a Component by copying its whole GameObject.
			if (go == null) throw new ArgumentException("only GameObjects can be instantiated here");
			var copy = Clone(go, null);
			copy.name = go.name + "(Clone)";
			Host.Awake(copy);
			return copy;
		}

		static GameObject Clone(GameObject src, Transform parent)
		{
			var go = new GameObject(src.name);
			go.activeSelf = src.activeSelf;
			go.transform.localScale = src.transform.localScale;
			((RectTransform)go.transform).anchoredPosition = ((RectTransform)src.transform).anchoredPosition;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				// A shallow copy: fields still point at the source's objects, whereas Unity
				// repoints references inside the copied hierarchy to the copies.
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				go.components.Add(copy);
			}
			go.transform.SetParent(parent);
			foreach (Transform child in src.transform) Clone(child.gameObject, go.transform);
			return go;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
				.Where(c => type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)).ToList();
			var array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		internal bool asset;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }

		/// <summary>Every object here carries a RectTransform, so UI and plain objects are built alike.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Unlike Unity, this stub calls no OnEnable or OnDisable here.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!Host.building && c is MonoBehaviour mb) Host.Call(mb, "Awake");
			return c;
		}

		public static GameObject Find(string name)
		{
			return Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void SetParent(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		public Transform FindChild(string childName) { return children.FirstOrDefault(c => c.name == childName); }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
