// Stand-in for the engine's Object (not the engine itself): only what the game's scripts call.
// Destroy is deferred to the end of the frame; a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;

		internal readonly int id = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value ?? ""; }

		/// <summary>
		/// This stub gives the short type name, as in "Cube (GameObject)", while Unity gives the
		/// full name, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => $"{name} ({GetType().Name})";
		public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
		public override int GetHashCode() => id;

		// A destroyed object equals null; two live or destroyed objects are equal only when the same.
		public static bool operator ==(Object a, Object b)
			=> a is null ? b is null || b.destroyed : b is null ? a.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

		public static void Destroy(Object obj) => Runtime.QueueDestroy(obj);
		public static void DestroyImmediate(Object obj) => Runtime.DestroyNow(obj);

		/// <summary>
		/// For a child object, this stub marks the root of its hierarchy as kept. Unity applies
		/// DontDestroyOnLoad only to root GameObjects, or to components on them, and otherwise logs
		/// a warning.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object Instantiate(Object original) => Clone(original, null);
		public static Object Instantiate(Object original, Transform parent) => Clone(original, parent);
		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

		// Copies the whole hierarchy of a GameObject (or of a component's GameObject) with every
		// component and its fields; references into the copied hierarchy are remapped to the copy.
		static Object Clone(Object original, Transform parent)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)New(original.GetType());
				map[original] = copy;
				CopyFields(original, copy, original.GetType(), typeof(Object), map);
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var pairs = new List<(Component from, Component to)>();
			GameObject root = CloneTree(source, map, pairs);
			root.name = source.name + "(Clone)";
			foreach (var (from, to) in pairs)
			{
				CopyFields(from, to, from.GetType(), StopType(from), map);
				if (from is Behaviour b)
					((Behaviour)to).enabledField = b.enabledField;
			}

			// Under a parent the copy keeps the original's local position, rotation and scale.
			root.transform.LinkParent(parent);
			Runtime.Activated(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(source.name, source.transform is RectTransform);
			go.tag = source.tag;
			go.activeSelfField = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.CopyLocal(source.transform);
			for (int i = 1; i < source.components.Count; i++)
			{
				Component from = source.components[i];
				Component to = go.Attach(from.GetType());
				map[from] = to;
				pairs.Add((from, to));
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, map, pairs).transform.LinkParent(go.transform);
			return go;
		}

		static Type StopType(Component c)
			=> c is MonoBehaviour ? typeof(MonoBehaviour) : c is Behaviour ? typeof(Behaviour) : typeof(Component);

		internal static object New(Type type)
			=> type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);

		// Fields the engine would not copy (readonly, [NonSerialized], events and delegates, dictionaries
		// and sets) keep the copy's own initial value.
		static void CopyFields(object from, object to, Type type, Type stop, Dictionary<object, object> map)
		{
			for (; type != null && type != stop && type != typeof(object); type = type.BaseType)
			{
				// Private fields are copied here whether or not they carry [SerializeField], and
				// so are the backing fields of auto-properties. Unity's Instantiate copies only
				// serialized fields, so in Unity such a private field keeps the clone's initial
				// value.
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(ft))
						continue;
					if (ft.IsGenericType && ft.Namespace == "System.Collections.Generic" && ft.GetGenericTypeDefinition() != typeof(List<>))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v is ValueType || v is Delegate)
				return v;
			if (map.TryGetValue(v, out object done))
				return done;
			if (v is Object)
				return v;
			Type type = v.GetType();
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(type);
				map[v] = copy;
				foreach (object item in (IList)v)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			string ns = type.Namespace ?? "";
			if ((type.IsDefined(typeof(SerializableAttribute), false) && !ns.StartsWith("System")) || ns.StartsWith("UnityEngine") || ns.StartsWith("TMPro"))
			{
				object copy = New(type);
				map[v] = copy;
				CopyFields(v, copy, type, typeof(object), map);
				return copy;
			}
			return v;
		}
	}
}
