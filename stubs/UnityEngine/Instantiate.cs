// Stand-in for the engine's (Unity's) serializer: the defaults it gives a new component's public
// fields, and Instantiate, which clones an object with its children and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		private const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// A null public array, List<T> or string on a new component becomes an empty one.
		internal static void SerializerDefaults(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.IsInitOnly || f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent = null)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject clone;
			try
			{
				clone = CloneTree(source, parent, map);
				foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			finally { building = wasBuilding; }
			clone.name = source.name + "(Clone)";
			// With a parent and no position or rotation given, the clone takes the source's world
			// position and rotation; Unity does so only when instantiating in world space, and by
			// default keeps the local values under the new parent.
			clone.transform.position = position ?? source.transform.position;
			clone.transform.rotation = rotation ?? source.transform.rotation;
			if (!building)
			{
				List<GameObject> tree = new List<GameObject>();
				clone.transform.Collect(tree);
				foreach (GameObject g in tree)
					if (g.activeInHierarchy) Activate(g);
			}
			return original is Component ? map[original] : clone;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (!source.activeSelf) copy.SetActive(false);
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			if (parent != null) ct.SetParent(parent, false);
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			for (int i = 1; i < source.components.Count; i++)
			{
				Component sc = source.components[i];
				Component cc = (Component)Activator.CreateInstance(sc.GetType(), true);
				cc.go = copy;
				copy.components.Add(cc);
				map[sc] = cc;
			}
			foreach (Transform child in st.children) CloneTree(child.gameObject, ct, map);
			return copy;
		}

		// The engine's own components copy all their state; a script copies what is serialized:
		// public fields and those marked [SerializeField].
		private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(AllFields | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!engineType && f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		// References into the original's hierarchy point at the clone's own parts, also inside
		// arrays, lists and serializable classes.
		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || depth > 8) return value;
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
			if (value is Array)
			{
				Array a = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) list.Add(CopyValue(item, map, depth + 1));
				return list;
			}
			if (Attribute.IsDefined(t, typeof(SerializableAttribute)) && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(t, true);
				// Every instance field of a serializable class is copied here, private and
				// [NonSerialized] ones too, where Unity copies only the fields it serializes.
				foreach (FieldInfo f in t.GetFields(AllFields))
					if (!f.IsInitOnly) f.SetValue(copy, CopyValue(f.GetValue(value), map, depth + 1));
				return copy;
			}
			// Any other reference, a Dictionary for one, is shared with the original here, while
			// Unity does not serialize such a field and leaves the clone's field as its
			// initializer sets it.
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
