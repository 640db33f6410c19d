// Stand-in for Unity's Instantiate copy (Unity cannot be had here): a deep copy of a GameObject
// hierarchy with its components. Game scripts get their serialized fields copied (references into
// the copied hierarchy point at the copies; serializable plain objects, lists and arrays are copied);
// engine components copy their own state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class EngineCloner
	{
		private const int MaxPlainDepth = 10;

		internal static Transform TransformOf(Object o)
		{
			if (o is GameObject go)
			{
				return go.m_Transform;
			}
			if (o is Component c)
			{
				return c.transform;
			}
			return null;
		}

		internal static Object Clone(Object original, Transform parent)
		{
			if (Object.IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original is GameObject go)
			{
				return CloneGameObject(go, parent, out _);
			}
			if (original is Component c)
			{
				CloneGameObject(c.m_GameObject, parent, out Dictionary<object, object> map);
				return (Object)map[c];
			}
			Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyAllFields(original, copy, v => v);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		private static GameObject CloneGameObject(GameObject original, Transform parent, out Dictionary<object, object> map)
		{
			map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			EngineScene.BeginLoad();
			try
			{
				GameObject root = CreateCopies(original, map, pairs);
				root.name = original.name + "(Clone)";
				Dictionary<object, object> m = map;
				Func<object, object> remap = v => Remap(v, m, 0);
				foreach (KeyValuePair<Component, Component> pair in pairs)
				{
					Component source = pair.Key;
					Component copy = pair.Value;
					if (EngineScene.IsEngineType(source.GetType()))
					{
						copy.CopyFrom(source, remap);
					}
					else
					{
						foreach (FieldInfo f in EngineScene.SerialFields(source.GetType()))
						{
							f.SetValue(copy, remap(f.GetValue(source)));
						}
					}
					if (source is Behaviour b)
					{
						((Behaviour)copy).m_Enabled = b.m_Enabled;
					}
				}
				if (parent != null)
				{
					root.m_Transform.SetParent(parent, false);
				}
				return root;
			}
			finally
			{
				EngineScene.EndLoad();
			}
		}

		private static GameObject CreateCopies(GameObject original, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject copy = new GameObject(original.name);
			copy.m_ActiveSelf = original.m_ActiveSelf;
			copy.m_IsPlaceholder = original.m_IsPlaceholder;
			copy.layer = original.layer;
			copy.tag = original.tag;
			map[original] = copy;
			map[original.m_Transform] = copy.m_Transform;
			pairs.Add(new KeyValuePair<Component, Component>(original.m_Transform, copy.m_Transform));
			foreach (Component c in original.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
				{
					continue;
				}
				Component cc = EngineScene.AttachRaw(copy, c.GetType());
				map[c] = cc;
				pairs.Add(new KeyValuePair<Component, Component>(c, cc));
			}
			foreach (Transform child in original.m_Transform.m_Children)
			{
				if (child.m_GameObject.m_Destroyed)
				{
					continue;
				}
				GameObject childCopy = CreateCopies(child.m_GameObject, map, pairs);
				childCopy.m_Transform.m_Parent = copy.m_Transform;
				copy.m_Transform.m_Children.Add(childCopy.m_Transform);
			}
			return copy;
		}

		private static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null)
			{
				return null;
			}
			if (v is Object o)
			{
				return map.TryGetValue(o, out object mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string)
			{
				return v;
			}
			if (v is UnityEventBase)
			{
				// Runtime listeners are not copied (only inspector-wired ones would be, and there are none).
				return Activator.CreateInstance(t, true);
			}
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					copy.SetValue(Remap(a.GetValue(i), map, depth), i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
				{
					copy.Add(Remap(item, map, depth));
				}
				return copy;
			}
			// Plain objects nested more than ten levels deep are not copied: the original is
			// shared by reference with the clone, whereas Unity's serializer stops at that depth
			// limit and leaves deeper levels out.
			if (depth < MaxPlainDepth && EngineScene.IsPlainSerializable(t))
			{
				object copy = t.IsValueType ? v : EngineScene.NewPlain(t);
				if (copy == null)
				{
					return v;
				}
				foreach (FieldInfo f in EngineScene.SerialFields(t))
				{
					f.SetValue(copy, Remap(f.GetValue(v), map, depth + 1));
				}
				return copy;
			}
			return v;
		}

		/// <summary>
		/// Copies every instance field an engine stand-in type declares (below Component/Behaviour,
		/// or below Object for assets); engine objects are remapped, events made fresh.
		/// </summary>
		internal static void CopyAllFields(object source, object target, Func<object, object> remap)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral)
					{
						continue;
					}
					object v = f.GetValue(source);
					if (v is UnityEventBase)
					{
						v = Activator.CreateInstance(v.GetType(), true);
					}
					else if (v is Object)
					{
						v = remap(v);
					}
					f.SetValue(target, v);
				}
			}
		}
	}
}
