// Stand-in for UnityEngine.Object (Unity cannot be had here): names, Unity's fake-null after
// Destroy, deferred Destroy, Instantiate (deep copy) and the object searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int s_NextId;

		internal readonly int m_InstanceId = ++s_NextId;
		internal bool m_Destroyed;
		internal bool m_DestroyQueued;
		private string m_Name = "";

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return m_Name;
		}

		internal virtual void SetName(string value)
		{
			m_Name = value ?? "";
		}

		public int GetInstanceID()
		{
			return m_InstanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			if (other is Object o)
			{
				return this == o;
			}
			return other == null && m_Destroyed;
		}

		public override int GetHashCode()
		{
			return m_InstanceId;
		}

		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		// ---- Instantiate ----

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)EngineCloner.Clone(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)EngineCloner.Clone(original, parent);
		}

		/// <summary>
		/// worldPositionStays is ignored; Unity places the copy relative to the parent when it is
		/// false.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)EngineCloner.Clone(original, parent);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = (T)EngineCloner.Clone(original, null);
			Transform t = EngineCloner.TransformOf(copy);
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return copy;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T copy = (T)EngineCloner.Clone(original, parent);
			Transform t = EngineCloner.TransformOf(copy);
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			return EngineCloner.Clone(original, null);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return EngineCloner.Clone(original, parent);
		}

		// ---- Destroy ----

		public static void Destroy(Object obj)
		{
			EngineScene.QueueDestroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			EngineScene.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			EngineScene.DestroyNow(obj);
		}

		/// <summary>
		/// allowDestroyingAssets is ignored; Unity refuses to destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			EngineScene.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// There is only one scene and it is never unloaded.
		}

		// ---- Searches (scene objects only; FindObjectOfType(s) skip inactive objects as Unity does) ----

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (Object o in EngineScene.FindAll(typeof(T), false))
			{
				return (T)o;
			}
			return null;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineScene.FindAll(type, false))
			{
				return o;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in EngineScene.FindAll(typeof(T), false))
			{
				list.Add((T)o);
			}
			return list.ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return new List<Object>(EngineScene.FindAll(type, false)).ToArray();
		}
	}
}
