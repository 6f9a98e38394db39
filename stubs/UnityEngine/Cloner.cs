// Stand-in for the Unity engine's Instantiate: copies a whole GameObject with its children and
// components, copying the fields that Unity serializes (public ones and [SerializeField] ones) and
// pointing references into the copied hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Instantiate(Object original)
		{
			// Only a GameObject or a Component can be copied here: any other Object, such as a
			// Material, fails this cast, while Unity's Instantiate copies those too.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			Player.Defer(true);
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToArray()) CopyFields(pair.Key, pair.Value, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
			}
			finally { Player.Defer(false); }
			// When this runs inside a level build, which Player.LoadLevel defers, Awake and
			// OnEnable of the copy wait until the build ends; Unity calls them during Instantiate
			// itself.
			if (!Player.Deferring) Player.AwakeNew(Player.Tree(copy));
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			map[source] = copy;
			foreach (Component c in source.components.Where(c => !c.destroyed))
			{
				Component cc = copy.Attach(c.GetType());
				if (cc is Transform) copy.transform = (Transform)cc;
				map[c] = cc;
			}
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Transform child in source.transform) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.IsInterface || f.FieldType == typeof(object)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f)) continue;
					object value;
					if (CopyValue(f.GetValue(source), f.FieldType, map, out value)) f.SetValue(target, value);
				}
		}

		/// <summary>False for values that Unity does not serialize; those keep the new object's own.</summary>
		static bool CopyValue(object value, Type type, Dictionary<Object, Object> map, out object copy)
		{
			copy = value;
			if (value == null || value is string || type.IsValueType && !type.IsGenericType) return true;
			Object unityObject = value as Object;
			if (unityObject != null)
			{
				Object mapped;
				if (map.TryGetValue(unityObject, out mapped)) copy = mapped;
				return true;
			}
			if (value is Array)
			{
				Array array = (Array)value;
				Type element = type.GetElementType();
				Array result = Array.CreateInstance(element, array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					object item;
					if (CopyValue(array.GetValue(i), element, map, out item)) result.SetValue(item, i);
				}
				copy = result;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				IList result = (IList)Activator.CreateInstance(type);
				foreach (object o in (IList)value)
				{
					object item;
					if (CopyValue(o, element, map, out item)) result.Add(item);
				}
				copy = result;
				return true;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false))
			{
				copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return true;
			}
			return false;
		}
	}
}
