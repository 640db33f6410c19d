// Stand-in for UnityEngine's Transform and RectTransform (Unity cannot be had here): the hierarchy,
// local and world position/rotation/scale composition, sizeDelta. Every GameObject's transform is
// a RectTransform here (the game is all UI), so GetComponent<RectTransform>() always finds it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_LocalPosition = Vector3.zero;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			// Multiplies the scales component by component and ignores rotation; Unity reads
			// lossyScale from the world matrix, so under a rotated parent with non-uniform scale
			// the two give different values.
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
			return m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
			p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(Div(p.x, m_LocalScale.x), Div(p.y, m_LocalScale.y), Div(p.z, m_LocalScale.z));
		}

		private static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		// ---- hierarchy ----

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null)
				{
					t = t.m_Parent;
				}
				return t;
			}
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_Parent))
			{
				return;
			}
			for (Transform t = p; t != null; t = t.m_Parent)
			{
				if (ReferenceEquals(t, this))
				{
					return;
				}
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			if (m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = p;
			if (p != null)
			{
				p.m_Children.Add(this);
			}
			if (worldPositionStays)
			{
				rotation = worldRotation;
				position = worldPosition;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
			}
			EngineScene.RefreshHierarchy(m_GameObject);
		}

		// Used by Scene when tearing objects down, without lifecycle calls.
		internal void Detach()
		{
			if (m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
				m_Parent = null;
			}
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		public int GetSiblingIndex()
		{
			return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null)
			{
				return;
			}
			List<Transform> list = m_Parent.m_Children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public void SetAsLastSibling()
		{
			if (m_Parent != null)
			{
				SetSiblingIndex(m_Parent.m_Children.Count);
			}
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.m_Parent)
			{
				if (ReferenceEquals(t, p))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A direct child by name, or a path "a/b". On a placeholder object a missing child is made
		/// (the scene that would hold it does not exist).
		/// </summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.m_Children)
				{
					if (c.m_GameObject.m_Name == part && !c.m_Destroyed)
					{
						found = c;
						break;
					}
				}
				if (found == null)
				{
					if (!t.m_GameObject.m_IsPlaceholder || t.m_Destroyed)
					{
						return null;
					}
					GameObject child = EngineScene.NewPlaceholder(part, t);
					found = child.m_Transform;
				}
				t = found;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			// A snapshot: the game destroys and deactivates children while iterating.
			return m_Children.ToArray().GetEnumerator();
		}

		internal override void CopyFrom(Component source, Func<object, object> remap)
		{
			Transform s = (Transform)source;
			m_LocalPosition = s.m_LocalPosition;
			m_LocalRotation = s.m_LocalRotation;
			m_LocalScale = s.m_LocalScale;
		}
	}

	public sealed class RectTransform : Transform
	{
		internal Vector2 m_SizeDelta = new Vector2(100f, 100f);

		internal RectTransform()
		{
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		/// <summary>
		/// Anchors are stored and copied but move and size nothing, so anchoredPosition is always
		/// the local position. In Unity, anchors shift anchoredPosition and stretch the rect
		/// against the parent.
		/// </summary>
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		public Rect rect
		{
			get { return new Rect(-m_SizeDelta.x * pivot.x, -m_SizeDelta.y * pivot.y, m_SizeDelta.x, m_SizeDelta.y); }
		}

		internal override void CopyFrom(Component source, Func<object, object> remap)
		{
			base.CopyFrom(source, remap);
			RectTransform s = (RectTransform)source;
			m_SizeDelta = s.m_SizeDelta;
			anchorMin = s.anchorMin;
			anchorMax = s.anchorMax;
			pivot = s.pivot;
		}
	}
}
