// Stand-in for UnityEngine.GameObject (Unity cannot be had here): components, active flags and the
// placeholder rule (GetComponent<T>() of an engine type, or of a type named in
// EngineHost.PlaceholderComponents, adds it when absent, because no scene file sets it up).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal readonly RectTransform m_Transform;
		internal bool m_ActiveSelf = true;
		// Prefab stand-ins made by the filler live outside the scene: no lifecycle, never found.
		internal bool m_IsAsset;
		internal bool m_IsPlaceholder = true;
		internal string m_Name;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			m_Name = name ?? "";
			m_Transform = new RectTransform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			EngineScene.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		internal override string GetName()
		{
			return m_Name;
		}

		internal override void SetName(string value)
		{
			m_Name = value ?? "";
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public int layer { get; set; }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				GameObject go = this;
				while (true)
				{
					if (!go.m_ActiveSelf || go.m_Destroyed)
					{
						return false;
					}
					Transform p = go.m_Transform.m_Parent;
					if (p == null)
					{
						return !go.m_IsAsset;
					}
					go = p.m_GameObject;
				}
			}
		}

		internal bool IsInScene
		{
			get
			{
				GameObject go = this;
				while (go.m_Transform.m_Parent != null)
				{
					go = go.m_Transform.m_Parent.m_GameObject;
				}
				return !go.m_IsAsset && !m_Destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			m_ActiveSelf = value;
			EngineScene.RefreshHierarchy(this);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return EngineScene.AddComponent(this, componentType);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
				{
					return c;
				}
			}
			// Unity returns null for a missing component, but here one is created, and only while
			// m_IsPlaceholder is set and the object is not destroyed.
			if (m_IsPlaceholder && EngineScene.PlaceholderAdds(type) && !m_Destroyed)
			{
				return AddComponent(type);
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T t && !c.m_Destroyed)
				{
					list.Add(t);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			EngineScene.CollectInChildren(this, list, includeInactive, true);
			return list.Count > 0 ? list[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			EngineScene.CollectInChildren(this, list, includeInactive, false);
			return list.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			// Inactive objects are searched too here, unlike Unity, whose
			// GetComponentInParent<T>() skips components on inactive GameObjects.
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				foreach (Component c in t.m_GameObject.m_Components)
				{
					if (c is T found && !c.m_Destroyed)
					{
						return found;
					}
				}
			}
			return default(T);
		}

		// ---- messages ----

		public void SendMessage(string methodName)
		{
			EngineScene.SendMessage(this, methodName, new object[0]);
		}

		public void SendMessage(string methodName, object value)
		{
			EngineScene.SendMessage(this, methodName, new object[] { value });
		}

		// ---- search ----

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineScene.LiveObjects())
			{
				if (go.activeInHierarchy && (go.m_Name == name || EngineHost.Path(go) == name.TrimStart('/')))
				{
					return go;
				}
			}
			return null;
		}
	}
}
