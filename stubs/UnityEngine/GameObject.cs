// Stand-in for the engine's GameObject and Component (not the engine itself): only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool keptOnLoad;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			Attach(rect ? typeof(RectTransform) : typeof(Transform));
			Runtime.Register(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws for a tag that is not defined in
		/// the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => activeSelfField;

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.activeSelfField)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfField)
				return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (was && !activeInHierarchy)
				Runtime.Deactivated(this);
			else if (!was && activeInHierarchy)
				Runtime.Activated(this);
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			// Every primitive gets a MeshCollider and no mesh here; Unity gives spheres a
			// SphereCollider, capsules and cylinders a CapsuleCollider, cubes a BoxCollider, and
			// assigns the primitive's mesh.
			go.AddComponent<MeshCollider>();
			return go;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (r != null && GetComponent(r) == null)
						AddComponent(r);
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(transform is RectTransform))
					ReplaceTransform();
				return transform;
			}
			Component c = Attach(type);
			if (c is MonoBehaviour b && activeInHierarchy)
				Runtime.Activate(b);
			return c;
		}

		// Adds the component without running its lifecycle.
		internal Component Attach(Type type)
		{
			if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
				throw new ArgumentException("Cannot add component of type " + type);
			var c = (Component)New(type);
			c.gameObjectField = this;
			components.Add(c);
			if (c is MonoBehaviour b)
				Runtime.Register(b);
			return c;
		}

		void ReplaceTransform()
		{
			Transform old = transform;
			var rect = new RectTransform { gameObjectField = this };
			rect.CopyLocal(old);
			components[0] = rect;
			Transform parent = old.parent;
			if (parent != null)
				parent.children[parent.children.IndexOf(old)] = rect;
			rect.parentField = parent;
			foreach (Transform child in old.children)
			{
				rect.children.Add(child);
				child.parentField = rect;
			}
			old.destroyed = true;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T t)
					list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			if (includeInactive || activeInHierarchy)
			{
				T own = GetComponent<T>();
				if (own != null)
					return own;
			}
			foreach (Transform child in transform.children)
			{
				T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null)
					return found;
			}
			return default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(includeInactive, list);
			return list.ToArray();
		}

		void Collect<T>(bool includeInactive, List<T> list)
		{
			if (includeInactive || activeInHierarchy)
				list.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children)
				child.gameObject.Collect(includeInactive, list);
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectField;

		public GameObject gameObject => gameObjectField;
		public Transform transform => gameObjectField.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get => enabledField;
			set
			{
				if (value == enabledField)
					return;
				enabledField = value;
				if (this is MonoBehaviour b)
					Runtime.EnabledChanged(b);
			}
		}
	}
}
