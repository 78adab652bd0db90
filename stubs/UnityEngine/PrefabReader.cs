// Stand-in for the engine's prefab deserialization: builds a prefab asset (a GameObject hierarchy
// that is not live: no messages, not found by Find/FindObjectOfType) from a plain-text description.
//
// Format of a prefab file (<resources>/<path>.prefab; a bundle holds several, see AssetBundle.cs):
//   - Indentation is by tabs, one per level. Empty lines and lines starting with '#' are skipped.
//   - The first line, not indented, is the root object. One tab under an object:
//       +Type                                  a component on that object: full type name
//                                              (Namespace.Class; nested Outer.Inner) or simple name of
//                                              a component type in any loaded assembly (a simple name
//                                              shared by several types needs the full name);
//                                              "+Transform" gives the object's own Transform
//       Name [active=false] [tag=T] [layer=N]  a child object (options optional; spaces allowed in Name)
//   - One tab under a component:
//       field = value                          a field (any visibility) or settable property; "a.b = v"
//                                              sets b inside the [Serializable] object (or struct) in a
//   - Values, read by the type of the field:
//       number, true/false, enum name (flags "A|B"), string (the rest of the line, may be empty);
//       structs (Vector2/3/4, Color, Rect, Quaternion...): numbers "1,2,3" or "(1,2,3)", given to the
//         struct's constructor taking that many floats;
//       &path    a child by path from the prefab root ("&." is the root itself): the GameObject, its
//                Transform, or the component of the field's type on it (added if missing);
//       @path    another prefab (Resources path) for a GameObject/component field, or a blank art
//                placeholder (Texture, Material, Font, AudioClip...) for an art field;
//       null     the reference stays null (it is not filled, see below);
//       [N]      an array or List of N elements, each filled as an unset field would be; [] is empty;
//       [a, b]   an array or List of elements written as above ("[5,]" is the one number 5); put
//                elements holding commas in parentheses: [(1,2), (3,4)].
//       &path:Method  an event entry (e.g. an element of a List<EventDelegate>): the value's type is
//                made by its (MonoBehaviour, string) constructor from the first component on path that
//                has a parameterless Method, and the name: onClickEvents_ = [&.:OnClick_Ok].
//   - When the prefab is built, serialized fields (public or [SerializeField]) left unset are filled
//     as the engine's deserialization leaves them: strings "", arrays and Lists empty, [Serializable]
//     objects new; and every unset GameObject, Transform or (non-abstract) component reference gets
//     a blank child object named after the field ("field[i]" for [N] elements) carrying that
//     component. The blank children's own references are filled the same way, down to 2 levels of
//     blank children; below that they stay null.
//   Example (tabs):
//     SU_POPUP_OK
//     	+UISystem.uPopupOK
//     		titleLabel_ = &Panel/Title
//     		count_ = 3
//     		mode_ = Campaign
//     		itemPrefab_ = @UI/Item/ShopItem
//     		slots_ = [&Panel, &.]
//     	Panel active=false
//     		+UIPanel
//     			depth = 10
//     		Title
//     			+UILabel
//     				text = Hello
//     	Btn_OK
//     		+UISystem.Btn_NGUIEvent
//     			onClickEvents_ = [&.:OnClick_Ok]
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	internal static class PrefabReader
	{
		const int k_BlankLevels = 2;
		const BindingFlags k_Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal sealed class Node
		{
			public string Name;
			public bool Active = true;
			public string Tag;
			public int Layer;
			public int Line;
			public readonly List<ComponentNode> Components = new List<ComponentNode>();
			public readonly List<Node> Children = new List<Node>();
		}

		internal sealed class ComponentNode
		{
			public string Type;
			public int Line;
			public readonly List<(string Field, string Value, int Line)> Fields = new List<(string, string, int)>();
		}

		sealed class Frame
		{
			public int Indent;
			public Node Object;
			public ComponentNode Component;
		}

		#region Parsing

		/// <summary>Parses lines [start, end) of a file; null when they hold no object.</summary>
		internal static Node Parse(IList<string> lines, int start, int end, string source)
		{
			Node root = null;
			var stack = new List<Frame>();
			for (int n = start; n < end; n++)
			{
				string raw = lines[n].TrimEnd('\r', '\n');
				string trimmed = raw.Trim();
				if (trimmed.Length == 0 || trimmed.StartsWith("#"))
					continue;
				int indent = 0;
				while (indent < raw.Length && raw[indent] == '\t')
					indent++;
				if (indent < raw.Length && raw[indent] == ' ')
					throw Error(source, n, "indent with tabs, not spaces");
				string text = raw.Substring(indent).TrimEnd();
				if (root == null)
				{
					if (indent != 0)
						throw Error(source, n, "the root object must not be indented");
					root = ParseObject(text, n);
					stack.Add(new Frame { Indent = 0, Object = root });
					continue;
				}
				while (stack.Count > 0 && stack[stack.Count - 1].Indent >= indent)
					stack.RemoveAt(stack.Count - 1);
				if (stack.Count == 0)
					throw Error(source, n, "only one root object per prefab");
				Frame top = stack[stack.Count - 1];
				if (indent != top.Indent + 1)
					throw Error(source, n, "indented too deep");
				if (top.Component != null)
				{
					int eq = text.IndexOf('=');
					if (eq <= 0)
						throw Error(source, n, "expected 'field = value'");
					string value = text.Substring(eq + 1);
					if (value.StartsWith(" "))
						value = value.Substring(1);
					top.Component.Fields.Add((text.Substring(0, eq).Trim(), value, n));
				}
				else if (text.StartsWith("+"))
				{
					var comp = new ComponentNode { Type = text.Substring(1).Trim(), Line = n };
					top.Object.Components.Add(comp);
					stack.Add(new Frame { Indent = indent, Component = comp });
				}
				else
				{
					Node child = ParseObject(text, n);
					top.Object.Children.Add(child);
					stack.Add(new Frame { Indent = indent, Object = child });
				}
			}
			return root;
		}

		static Node ParseObject(string text, int line)
		{
			var node = new Node { Line = line };
			List<string> words = new List<string>(text.Split(' '));
			while (words.Count > 1)
			{
				string last = words[words.Count - 1];
				if (last.StartsWith("active="))
					node.Active = bool.Parse(last.Substring(7));
				else if (last.StartsWith("tag="))
					node.Tag = last.Substring(4);
				else if (last.StartsWith("layer="))
					node.Layer = int.Parse(last.Substring(6), CultureInfo.InvariantCulture);
				else if (last.Length > 0)
					break;
				words.RemoveAt(words.Count - 1);
			}
			node.Name = string.Join(" ", words);
			return node;
		}

		static FormatException Error(string source, int line, string message)
		{
			return new FormatException(source + ":" + (line + 1) + ": " + message);
		}

		#endregion

		#region Building

		sealed class Build
		{
			public string Source;
			public GameObject Root;
			public readonly Dictionary<GameObject, int> Levels = new Dictionary<GameObject, int>();
			public readonly HashSet<(object, string)> SetToNull = new HashSet<(object, string)>(new TargetComparer());
		}

		sealed class TargetComparer : IEqualityComparer<(object, string)>
		{
			public bool Equals((object, string) a, (object, string) b)
			{
				return ReferenceEquals(a.Item1, b.Item1) && a.Item2 == b.Item2;
			}

			public int GetHashCode((object, string) k)
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(k.Item1) ^ k.Item2.GetHashCode();
			}
		}

		/// <summary>
		/// Builds the prefab asset. registered is called with the root before fields are read, so a
		/// prefab that refers to itself (through @path) gets this same root.
		/// </summary>
		internal static GameObject BuildPrefab(Node rootNode, string source, Action<GameObject> registered)
		{
			var build = new Build { Source = source };
			var made = new List<KeyValuePair<ComponentNode, Component>>();
			build.Root = MakeObject(rootNode, null, build, made);
			registered?.Invoke(build.Root);
			foreach (var pair in made)
				foreach (var field in pair.Key.Fields)
					Assign(pair.Value, field.Field, field.Value, field.Line, build);
			var fileObjects = new List<GameObject>(build.Levels.Keys);
			foreach (GameObject go in fileObjects)
				if (build.Levels[go] == 0)
					FillObject(go, 0, build);
			return build.Root;
		}

		static GameObject MakeObject(Node node, Transform parent, Build build, List<KeyValuePair<ComponentNode, Component>> made)
		{
			var go = new GameObject(node.Name, true);
			go.m_ActiveSelf = node.Active;
			if (node.Tag != null)
				go.tag = node.Tag;
			go.layer = node.Layer;
			go.m_Transform.SetParentRaw(parent);
			build.Levels[go] = 0;
			foreach (ComponentNode cn in node.Components)
			{
				Type type = TypeByName(cn.Type);
				if (type == null || !typeof(Component).IsAssignableFrom(type))
					throw Error(build.Source, cn.Line, "unknown component type '" + cn.Type + "' (a simple name shared by several types needs the full name)");
				Component c = type == typeof(Transform) ? go.m_Transform : go.GetComponent(type) ?? Engine.AddComponent(go, type, false);
				if (c == null)
					throw Error(build.Source, cn.Line, "cannot add component '" + cn.Type + "'");
				made.Add(new KeyValuePair<ComponentNode, Component>(cn, c));
			}
			foreach (Node child in node.Children)
				MakeObject(child, go.m_Transform, build, made);
			return go;
		}

		static void Assign(Component component, string path, string raw, int line, Build build)
		{
			try
			{
				string[] names = path.Split('.');
				SetPath(component, names, 0, raw, build, component.m_GameObject);
			}
			catch (FormatException e) when (!e.Message.StartsWith(build.Source + ":"))
			{
				throw Error(build.Source, line, e.Message);
			}
			catch (Exception e) when (e is ArgumentException || e is InvalidCastException || e is OverflowException || e is MissingMemberException)
			{
				throw Error(build.Source, line, path + ": " + e.Message);
			}
		}

		/// <summary>Sets names[i..] on target (boxed structs are changed in place and set back by the caller).</summary>
		static void SetPath(object target, string[] names, int i, string raw, Build build, GameObject owner)
		{
			Type type = target.GetType();
			MemberInfo member = Member(type, names[i]);
			if (member == null)
				throw new MissingMemberException(type.Name + " has no field or settable property '" + names[i] + "'");
			Type memberType = member is FieldInfo fi ? fi.FieldType : ((PropertyInfo)member).PropertyType;
			object value;
			if (i == names.Length - 1)
			{
				value = ParseValue(raw, memberType, names[i], build, owner);
				if (value == null)
					build.SetToNull.Add((target, names[i]));
			}
			else
			{
				value = Get(member, target) ?? (memberType.IsValueType ? Activator.CreateInstance(memberType) : Serialization.New(memberType));
				SetPath(value, names, i + 1, raw, build, owner);
			}
			Set(member, target, value);
		}

		static MemberInfo Member(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, k_Members | BindingFlags.DeclaredOnly);
				if (f != null && !f.IsInitOnly)
					return f;
				PropertyInfo p = t.GetProperty(name, k_Members | BindingFlags.DeclaredOnly);
				if (p != null && p.GetSetMethod(true) != null && p.GetIndexParameters().Length == 0)
					return p;
			}
			return null;
		}

		static object Get(MemberInfo m, object target)
		{
			return m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
		}

		static void Set(MemberInfo m, object target, object value)
		{
			if (m is FieldInfo f)
				f.SetValue(target, value);
			else
				((PropertyInfo)m).SetValue(target, value);
		}

		static object ParseValue(string raw, Type type, string fieldName, Build build, GameObject owner)
		{
			string text = raw.Trim();
			if (type == typeof(string))
				return raw;
			if (text == "null" && !type.IsValueType)
				return null;
			Type element = Serialization.ElementType(type);
			if (element != null)
				return ParseList(text, type, element, fieldName, build, owner);
			if (text.StartsWith("&") && text.IndexOf(':') > 0 && !typeof(Object).IsAssignableFrom(type))
				return ParseCall(text, type, build);
			if (typeof(Object).IsAssignableFrom(type))
				return ParseReference(text, type, build);
			if (type == typeof(bool))
				return bool.Parse(text);
			if (type.IsEnum)
				return Enum.Parse(type, text.Replace('|', ','), true);
			if (type.IsPrimitive || type == typeof(decimal))
				return System.Convert.ChangeType(text.TrimEnd('f', 'F'), type, CultureInfo.InvariantCulture);
			if (type.IsValueType)
				return ParseStruct(text, type);
			throw new FormatException("cannot read a value of type " + type.Name + " for '" + fieldName + "'");
		}

		static object ParseStruct(string text, Type type)
		{
			if (text.StartsWith("(") && text.EndsWith(")"))
				text = text.Substring(1, text.Length - 2);
			string[] parts = text.Split(',');
			foreach (ConstructorInfo ctor in type.GetConstructors())
			{
				ParameterInfo[] ps = ctor.GetParameters();
				if (ps.Length != parts.Length || Array.Exists(ps, p => p.ParameterType != typeof(float)))
					continue;
				object[] args = new object[parts.Length];
				for (int i = 0; i < parts.Length; i++)
					args[i] = float.Parse(parts[i].Trim().TrimEnd('f', 'F'), CultureInfo.InvariantCulture);
				return ctor.Invoke(args);
			}
			throw new FormatException(type.Name + " has no constructor taking " + parts.Length + " numbers");
		}

		static object ParseReference(string text, Type type, Build build)
		{
			if (text.StartsWith("&"))
			{
				string path = text.Substring(1).Trim();
				Transform t = path == "." || path.Length == 0 ? build.Root.m_Transform : build.Root.m_Transform.Find(path.StartsWith("./") ? path.Substring(2) : path);
				if (t == null)
					throw new FormatException("no object at path '" + path + "' in the prefab");
				return ToReference(t.m_GameObject, type);
			}
			if (text.StartsWith("@"))
			{
				string path = text.Substring(1).Trim();
				Object o = Resources.Load(path, type);
				if (o == null)
					throw new FormatException("no asset '" + path + "' of type " + type.Name + " in Resources");
				return o;
			}
			throw new FormatException("a reference is written &path, @path or null");
		}

		/// <summary>
		/// &path:Method: an object made by the type's (MonoBehaviour, string) constructor from the first
		/// component on path that has a parameterless Method, and the method's name (an event entry).
		/// </summary>
		static object ParseCall(string text, Type type, Build build)
		{
			int colon = text.LastIndexOf(':');
			string method = text.Substring(colon + 1).Trim();
			ConstructorInfo ctor = type.GetConstructor(k_Members, null, new[] { typeof(MonoBehaviour), typeof(string) }, null);
			if (ctor == null)
				throw new FormatException(type.Name + " is not written &path:Method (no constructor taking a MonoBehaviour and a method name)");
			GameObject go = (GameObject)ParseReference(text.Substring(0, colon), typeof(GameObject), build);
			foreach (Component c in go.m_Components)
			{
				if (!(c is MonoBehaviour))
					continue;
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.GetMethod(method, k_Members | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
						return ctor.Invoke(new object[] { c, method });
			}
			throw new FormatException(go.name + " has no component with a method " + method + "()");
		}

		/// <summary>The GameObject, its Transform, or its component of the type (added when missing).</summary>
		static Object ToReference(GameObject go, Type type)
		{
			if (type.IsAssignableFrom(typeof(GameObject)))
				return go;
			if (type == typeof(Transform))
				return go.m_Transform;
			Component c = go.GetComponent(type);
			if (c == null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				c = Engine.AddComponent(go, type, false);
			if (c == null)
				throw new FormatException(go.name + " has no " + type.Name);
			return c;
		}

		static object ParseList(string text, Type type, Type element, string fieldName, Build build, GameObject owner)
		{
			if (!text.StartsWith("[") || !text.EndsWith("]"))
				throw new FormatException("a list is written [N] or [a, b, ...]");
			string inner = text.Substring(1, text.Length - 2).Trim();
			var items = new List<object>();
			if (int.TryParse(inner, NumberStyles.Integer, CultureInfo.InvariantCulture, out int count))
			{
				for (int i = 0; i < count; i++)
					items.Add(Unset(element, fieldName + "[" + i + "]", owner, build.Levels[owner] + 1, build));
			}
			else
			{
				foreach (string part in SplitTop(inner))
					if (part.Trim().Length > 0)
						items.Add(ParseValue(part.Trim(), element, fieldName, build, owner));
			}
			IList list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < items.Count; i++)
			{
				if (type.IsArray)
					list[i] = items[i];
				else
					list.Add(items[i]);
			}
			return list;
		}

		static List<string> SplitTop(string text)
		{
			var parts = new List<string>();
			int depth = 0, start = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '(')
					depth++;
				else if (text[i] == ')')
					depth--;
				else if (text[i] == ',' && depth == 0)
				{
					parts.Add(text.Substring(start, i - start));
					start = i + 1;
				}
			}
			parts.Add(text.Substring(start));
			return parts;
		}

		#endregion

		#region Filling unset fields

		/// <summary>The value an unset field of that type gets; level is that of a blank child made for it.</summary>
		static object Unset(Type type, string name, GameObject owner, int level, Build build)
		{
			if (type == typeof(string))
				return "";
			if (type.IsValueType)
				return Activator.CreateInstance(type);
			if (typeof(Object).IsAssignableFrom(type))
				return level <= k_BlankLevels ? Blank(type, name, owner, level, build) : null;
			Type element = Serialization.ElementType(type);
			if (element != null)
				return type.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(type);
			if (Serialization.IsPlainClass(type))
			{
				object o = Serialization.New(type);
				FillFields(o, owner, level - 1, build, 0);
				return o;
			}
			return null;
		}

		/// <summary>A blank child named after the field, carrying the field's component type.</summary>
		static Object Blank(Type type, string name, GameObject owner, int level, Build build)
		{
			bool isComponent = typeof(Component).IsAssignableFrom(type);
			if (type != typeof(GameObject) && !isComponent)
				return null;
			if (isComponent && type != typeof(Transform) && (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)))
				return null;
			var go = new GameObject(name, true);
			go.m_Transform.SetParentRaw(owner.m_Transform);
			build.Levels[go] = level;
			Object result = go;
			if (type == typeof(Transform))
				result = go.m_Transform;
			else if (isComponent)
				result = Engine.AddComponent(go, type, false);
			FillObject(go, level, build);
			return result;
		}

		static void FillObject(GameObject go, int level, Build build)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (!(c is Transform))
					FillFields(c, go, level, build, 0);
		}

		/// <summary>Fills the unset serialized fields of a component or [Serializable] object on owner.</summary>
		static void FillFields(object target, GameObject owner, int level, Build build, int depth)
		{
			if (depth > 7)
				return;
			foreach (FieldInfo f in Serialization.Fields(target.GetType(), true))
			{
				object value = f.GetValue(target);
				if (value == null && !build.SetToNull.Contains((target, f.Name)))
				{
					value = Unset(f.FieldType, f.Name, owner, level + 1, build);
					if (value != null)
						f.SetValue(target, value);
				}
				else if (Serialization.IsPlainClass(f.FieldType))
				{
					FillFields(value, owner, level, build, depth + 1);
				}
			}
		}

		#endregion

		#region Types

		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		static int s_AssemblyCount;

		/// <summary>A component type by full name (nested types with '.' or '+') or simple name, in any loaded assembly.</summary>
		internal static Type TypeByName(string name)
		{
			Type found = LookupType(name);
			if (found == null && !s_LoadedReferences)
			{
				s_LoadedReferences = true;
				Assembly entry = Assembly.GetEntryAssembly();
				if (entry != null)
				{
					foreach (AssemblyName reference in entry.GetReferencedAssemblies())
					{
						try
						{
							Assembly.Load(reference);
						}
						catch (Exception)
						{
						}
					}
				}
				found = LookupType(name);
			}
			return found;
		}

		static bool s_LoadedReferences;

		static Type LookupType(string name)
		{
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (assemblies.Length != s_AssemblyCount)
			{
				s_Types.Clear();
				var ambiguous = new HashSet<string>();
				foreach (Assembly a in assemblies)
				{
					string an = a.GetName().Name;
					if (an.StartsWith("System") || an.StartsWith("Microsoft") || an == "netstandard" || an == "mscorlib")
						continue;
					Type[] types;
					try
					{
						types = a.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = Array.FindAll(e.Types, t => t != null);
					}
					foreach (Type t in types)
					{
						if (t.FullName == null || t.IsGenericTypeDefinition || !typeof(Component).IsAssignableFrom(t))
							continue;
						s_Types[t.FullName] = t;
						s_Types[t.FullName.Replace('+', '.')] = t;
						if (s_Types.TryGetValue("?" + t.Name, out Type other) && other != t)
							ambiguous.Add(t.Name);
						s_Types["?" + t.Name] = t;
					}
				}
				foreach (string a in ambiguous)
					s_Types.Remove("?" + a);
				s_AssemblyCount = assemblies.Length;
			}
			if (s_Types.TryGetValue(name, out Type found) || s_Types.TryGetValue("?" + name, out found))
				return found;
			return null;
		}

		#endregion
	}
}
