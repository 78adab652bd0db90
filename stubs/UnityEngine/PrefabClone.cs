// Stand-in for the engine's serialization as Object.Instantiate uses it: a GameObject hierarchy is
// copied object by object; each MonoBehaviour's serialized fields (public or [SerializeField], not
// [NonSerialized], static or readonly) are copied deep, engine-made components (plain holders) copy
// all their fields; references to objects inside the copied hierarchy are pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy.m_Destroyed = false;
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyTree(source, map, pairs);
			root.name = source.name + "(Clone)";
			foreach (var pair in pairs)
				CopyComponent(pair.Key, pair.Value, map);

			Transform t = root.m_Transform;
			if (parent != null)
				t.SetParentRaw(parent);
			if (setPose)
			{
				t.position = position;
				t.rotation = rotation;
			}
			else if (parent == null)
			{
				t.localPosition = source.m_Transform.position;
				t.localRotation = source.m_Transform.rotation;
			}
			Engine.Activate(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.name);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			Transform st = source.m_Transform, t = go.m_Transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component copy = Engine.CreateComponent(go, c.GetType());
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in source.m_Transform.m_Children)
				CopyTree(child.m_GameObject, map, pairs).m_Transform.SetParentRaw(t);
			return go;
		}

		static void CopyComponent(Component source, Component copy, Dictionary<Object, Object> map)
		{
			if (source is Behaviour b)
				((Behaviour)copy).m_Enabled = b.m_Enabled;
			bool serializedOnly = source is MonoBehaviour;
			foreach (FieldInfo f in Serialization.Fields(source.GetType(), serializedOnly))
			{
				object value = f.GetValue(source);
				if (serializedOnly)
				{
					if (Serialization.CopySerialized(value, f.FieldType, map, 0, out object result))
						f.SetValue(copy, result);
				}
				else
				{
					f.SetValue(copy, CopyPlain(value, map));
				}
			}
		}

		/// <summary>All fields of an engine-made holder: Object references re-pointed, arrays and lists copied.</summary>
		static object CopyPlain(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array && array.Rank == 1)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyPlain(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && Serialization.IsList(value.GetType()))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyPlain(item, map));
				return copy;
			}
			return value;
		}
	}

	/// <summary>What the engine serializes, and the deep copy that Instantiate makes of it.</summary>
	internal static class Serialization
	{
		const BindingFlags k_Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int k_MaxDepth = 7;
		static readonly Dictionary<(Type, bool), FieldInfo[]> s_Fields = new Dictionary<(Type, bool), FieldInfo[]>();

		/// <summary>
		/// The fields below the engine's own base classes, base class first: the serialized ones, or
		/// (serializedOnly false) every instance field.
		/// </summary>
		internal static FieldInfo[] Fields(Type type, bool serializedOnly)
		{
			if (s_Fields.TryGetValue((type, serializedOnly), out FieldInfo[] fields))
				return fields;
			var chain = new List<Type>();
			for (Type t = type; t != null && !IsEngineBase(t) && t != typeof(object); t = t.BaseType)
				chain.Insert(0, t);
			var list = new List<FieldInfo>();
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(k_Flags))
					if (!serializedOnly || IsSerialized(f))
						list.Add(f);
			fields = list.ToArray();
			s_Fields[(type, serializedOnly)] = fields;
			return fields;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
				return false;
			return IsSerializableType(f.FieldType, true);
		}

		internal static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		internal static Type ElementType(Type t)
		{
			return t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
		}

		/// <summary>[Serializable] classes of the game or the stand-ins (not the framework's collections).</summary>
		internal static bool IsPlainClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& t != typeof(string) && !t.IsArray && !t.IsGenericTypeDefinition
				&& t.IsDefined(typeof(SerializableAttribute), false)
				&& !(t.Namespace != null && t.Namespace.StartsWith("System"));
		}

		static bool IsSerializableType(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsValueType)
				return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
			if (allowCollection && ((t.IsArray && t.GetArrayRank() == 1) || IsList(t)))
				return IsSerializableType(ElementType(t), false);
			return IsPlainClass(t);
		}

		/// <summary>
		/// The copy the engine's serialization would give of a serialized value: null strings become
		/// "", null arrays and lists empty, null [Serializable] objects new ones. False when the value
		/// is not serialized (then the field keeps what the new object was made with).
		/// </summary>
		internal static bool CopySerialized(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = null;
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object o = value as Object;
				result = o != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
				return true;
			}
			if (type == typeof(string))
			{
				result = value ?? "";
				return true;
			}
			if (type.IsValueType)
			{
				result = value;
				return true;
			}
			Type element = ElementType(type);
			if (element != null)
			{
				if (depth > k_MaxDepth)
					return false;
				int count = value == null ? 0 : ((ICollection)value).Count;
				IList items = type.IsArray ? Array.CreateInstance(element, count) : (IList)Activator.CreateInstance(type);
				int i = 0;
				if (value != null)
				{
					foreach (object item in (IEnumerable)value)
					{
						CopySerialized(item, element, map, depth + 1, out object copy);
						if (type.IsArray)
							items[i++] = copy;
						else
							items.Add(copy);
					}
				}
				result = items;
				return true;
			}
			if (IsPlainClass(type))
			{
				if (depth > k_MaxDepth)
					return false;
				object copy = New(type);
				foreach (FieldInfo f in Fields(type, true))
					if (CopySerialized(value == null ? null : f.GetValue(value), f.FieldType, map, depth + 1, out object fv))
						f.SetValue(copy, fv);
				result = copy;
				return true;
			}
			return false;
		}

		/// <summary>A new object of a plain class (its constructor runs when it has a parameterless one).</summary>
		internal static object New(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return RuntimeHelpers.GetUninitializedObject(type);
		}
	}
}
