// A stand-in of the Unity engine: Object with Unity's fake null, Instantiate (a deep clone of a hierarchy) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal bool dontDestroyOnLoad;
		[NonSerialized] string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

		/// <summary>
		/// This is a hash code that two live objects may share; Unity's instance IDs are unique
		/// while the objects exist.
		/// </summary>
		public int GetInstanceID() { return RuntimeHelpers.GetHashCode(this); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
		public override int GetHashCode() { return GetInstanceID(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// ---- Instantiate -------------------------------------------------------------------------------

		public static Object Instantiate(Object original) { return Clone(original, null, false, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, false, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, true, position, rotation); }
		public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null, null); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, false, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, true, position, rotation); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null, null); }

		static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject ? (GameObject)original : original is Component ? ((Component)original).gameObject : null;
			if (source == null)
			{
				// Objects outside a hierarchy get a shallow MemberwiseClone that shares reference
				// fields; Unity copies their serialized fields deeply.
				Object copy = (Object)CloneMethod.Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CreateShells(source, map);
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			clone.name = source.name + "(Clone)";
			Transform t = clone.transform;
			if (parent != null)
			{
				t.SetParentSilently(parent);
				if (worldStays && !position.HasValue)
				{
					t.position = source.transform.position;
					t.rotation = source.transform.rotation;
				}
			}
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;
			if (clone.activeInHierarchy) StandInHost.Activate(clone);
			return original is GameObject ? clone : (Object)map[original];
		}

		static GameObject CreateShells(GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name, true);
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActiveSilently(source.activeSelf);
			map[source] = go;
			foreach (Component c in source.components)
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CreateShells(child.gameObject, map);
				childCopy.transform.SetParentSilently(go.transform);
			}
			return go;
		}

		static readonly MethodInfo CloneMethod = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		// The fields Unity serializes: public or [SerializeField], not [NonSerialized], static, readonly or delegates.
		// The stand-in's own types keep all their fields but the [NonSerialized] ones.
		internal static List<FieldInfo> SerializedFields(Type type)
		{
			List<FieldInfo> list;
			if (fieldCache.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType) || (f.FieldType.IsArray && f.FieldType.GetArrayRank() > 1)) continue;
					bool engine = t.Assembly == typeof(Object).Assembly;
					if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
				}
			}
			fieldCache[type] = list;
			return list;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				f.SetValue(to, CloneValue(f.GetValue(from), map, 0));
			}
		}

		static object CloneValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null) return null;
			if (value is Object)
			{
				object mapped;
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || value is decimal) return value;
			if (value is Array)
			{
				var a = (Array)value;
				var copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (object o in (IList)value) list.Add(CloneValue(o, map, depth + 1));
				return list;
			}
			if (value is Events.UnityEventBase)
			{
				var copy = (Events.UnityEventBase)Activator.CreateInstance(type);
				copy.CopyPersistentFrom((Events.UnityEventBase)value, d => Repoint(d, map));
				return copy;
			}
			if (type.IsValueType) return value;
			// Past ten levels the original instance is shared; Unity instead stops serializing at
			// that depth limit.
			if (type.IsDefined(typeof(SerializableAttribute), false) && depth < 10)
			{
				object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
				foreach (FieldInfo f in SerializedFields(type)) f.SetValue(copy, CloneValue(f.GetValue(value), map, depth + 1));
				return copy;
			}
			return value;
		}

		// A listener whose target lies inside the cloned hierarchy is pointed at the clone's counterpart.
		static Delegate Repoint(Delegate d, Dictionary<object, object> map)
		{
			object target = d.Target;
			if (target == null) return d;
			object mapped;
			if (map.TryGetValue(target, out mapped)) return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
			return d;
		}

		// ---- Destroy and finding ----------------------------------------------------------------------

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject || obj is Component) StandInHost.QueueDestroy(obj, t);
			else obj.destroyed = true;
		}
		/// <summary>
		/// Any object is flagged here; Unity honours this only for root GameObjects and their
		/// components and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target)) return;
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go != null) go.dontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in StandInHost.ActiveObjects())
			{
				if (type == typeof(GameObject)) return go;
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}
		/// <summary>
		/// Only components are gathered, so T as GameObject gives an empty array; Unity returns the
		/// active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (GameObject go in StandInHost.ActiveObjects())
			{
				foreach (Component c in go.components)
				{
					if (c is T) list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}
	}

}
