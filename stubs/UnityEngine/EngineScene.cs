// Stand-in for the Unity player's scene runtime (Unity cannot be had here): the object registry,
// the lifecycle messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) called
// by reflection on the most-derived method only, Invoke by name, coroutines, deferred Destroy,
// SendMessage, and the filler that makes blank placeholders for the scene content that would come
// from scene files (see ARCHITECTURE.md, "The stand-in engine").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Calls each registered object's lifecycle methods by reflection and moves time forward one
	/// fixed step per Frame call, however long that frame really took, unlike Unity, where frame
	/// time follows the real clock. Only Awake, OnEnable, OnDisable, Start, Update, LateUpdate and
	/// OnDestroy are ever looked up, so FixedUpdate, OnGUI and the other engine messages that Unity
	/// sends never run here.
	/// </summary>
	internal static class EngineScene
	{
		// Blank elements made for a null array of engine objects; enough for every fixed slot the
		// game reads (the highest is MenuWindow.buttons[9]).
		internal const int PlaceholderArrayLength = 16;
		// How deep the filler nests placeholder components inside each other.
		private const int MaxFillDepth = 6;
		private const int MaxPlainDepth = 7;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> s_Frameables = new List<MonoBehaviour>();
		private static readonly List<Component> s_PendingWake = new List<Component>();
		private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly List<DestroyEntry> s_DestroyQueue = new List<DestroyEntry>();
		private static Stack<Type> s_FillChain = new Stack<Type>();
		private static int s_LoadDepth;
		private static int s_InvokeSeq;
		internal static bool s_InFrame;

		private sealed class InvokeEntry
		{
			public MonoBehaviour target;
			public string name;
			public double due;
			public float repeat;
			public int frame;
			public int seq;
			public bool cancelled;
		}

		private sealed class DestroyEntry
		{
			public Object obj;
			public double due;
		}

		// ------------------------------------------------------------------ type data (cached)

		private sealed class TypeData
		{
			public MethodInfo Awake;
			public MethodInfo OnEnable;
			public MethodInfo OnDisable;
			public MethodInfo Start;
			public MethodInfo Update;
			public MethodInfo LateUpdate;
			public MethodInfo OnDestroy;
			public bool Frameable;
			public bool IsEngineType;
			public FieldInfo[] SerialFields;
		}

		private static readonly Dictionary<Type, TypeData> s_Types = new Dictionary<Type, TypeData>();
		private static readonly Dictionary<(Type, string), MethodInfo> s_Parameterless = new Dictionary<(Type, string), MethodInfo>();
		private static readonly Dictionary<Type, bool> s_Serializable = new Dictionary<Type, bool>();

		private static TypeData Data(Type t)
		{
			if (!s_Types.TryGetValue(t, out TypeData d))
			{
				d = new TypeData();
				d.IsEngineType = IsEngineType(t);
				// Behaviours in UnityEngine namespaces get no lifecycle methods at all in this
				// stub, so none of their Awake, OnEnable or Update code runs, whereas in Unity the
				// built-in components do their own work each frame.
				if (typeof(MonoBehaviour).IsAssignableFrom(t) && !d.IsEngineType)
				{
					d.Awake = FindParameterless(t, "Awake");
					d.OnEnable = FindParameterless(t, "OnEnable");
					d.OnDisable = FindParameterless(t, "OnDisable");
					d.Start = FindParameterless(t, "Start");
					d.Update = FindParameterless(t, "Update");
					d.LateUpdate = FindParameterless(t, "LateUpdate");
					d.OnDestroy = FindParameterless(t, "OnDestroy");
					d.Frameable = d.Start != null || d.Update != null || d.LateUpdate != null;
				}
				d.SerialFields = ComputeSerialFields(t);
				s_Types[t] = d;
			}
			return d;
		}

		internal static bool IsEngineType(Type t)
		{
			return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine.", StringComparison.Ordinal));
		}

		/// <summary>
		/// The most-derived parameterless method of that name, any visibility (Unity's message and
		/// Invoke lookup).
		/// </summary>
		internal static MethodInfo FindParameterless(Type type, string name)
		{
			if (s_Parameterless.TryGetValue((type, name), out MethodInfo cached))
			{
				return cached;
			}
			MethodInfo found = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
					{
						found = m;
						break;
					}
				}
			}
			s_Parameterless[(type, name)] = found;
			return found;
		}

		private static FieldInfo[] ComputeSerialFields(Type type)
		{
			List<FieldInfo> list = new List<FieldInfo>();
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				chain.Insert(0, t);
			}
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
#pragma warning disable SYSLIB0050 // [NonSerialized] is still how Unity scripts mark fields to skip
					if (f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0)
#pragma warning restore SYSLIB0050
					{
						continue;
					}
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
					{
						continue;
					}
					if (!IsSerializableType(f.FieldType, true))
					{
						continue;
					}
					list.Add(f);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// The field types Unity's serializer keeps.
		/// </summary>
		internal static bool IsSerializableType(Type t, bool allowContainer)
		{
			if (s_Serializable.TryGetValue(t, out bool known) && allowContainer)
			{
				return known;
			}
			bool result;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
			{
				result = true;
			}
			else if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t))
			{
				result = true;
			}
			else if (t.IsArray)
			{
				result = allowContainer && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
			}
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				result = allowContainer && IsSerializableType(t.GetGenericArguments()[0], false);
			}
			else if (t.Assembly == typeof(object).Assembly || t.IsPointer || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || t.ContainsGenericParameters)
			{
				result = false;
			}
			else if (t.IsValueType && IsEngineType(t))
			{
				result = true;
			}
			else
			{
				result = t.IsDefined(typeof(SerializableAttribute), false);
			}
			if (allowContainer)
			{
				s_Serializable[t] = result;
			}
			return result;
		}

		internal static FieldInfo[] SerialFields(Type t)
		{
			return Data(t).SerialFields;
		}

		internal static bool IsPlainSerializable(Type t)
		{
			return !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(UnityEventBase).IsAssignableFrom(t) && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				&& !IsEngineType(t) && IsSerializableType(t, true);
		}

		// ------------------------------------------------------------------ registry

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			for (int i = 0; i < s_Objects.Count; i++)
			{
				GameObject go = s_Objects[i];
				if (!go.m_Destroyed && go.IsInScene)
				{
					yield return go;
				}
			}
		}

		internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
		{
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in LiveObjects())
				{
					if (includeInactive || go.activeInHierarchy)
					{
						yield return go;
					}
				}
				yield break;
			}
			if (!typeof(Component).IsAssignableFrom(type) && !type.IsInterface && type != typeof(Object))
			{
				yield break;
			}
			foreach (GameObject go in LiveObjects())
			{
				if (!includeInactive && !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
					{
						yield return c;
					}
				}
			}
		}

		internal static void CollectInChildren<T>(GameObject go, List<T> list, bool includeInactive, bool firstOnly)
		{
			if (!includeInactive && !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.m_Components)
			{
				if (c is T t && !c.m_Destroyed)
				{
					list.Add(t);
					if (firstOnly)
					{
						return;
					}
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				CollectInChildren(child.m_GameObject, list, includeInactive, firstOnly);
				if (firstOnly && list.Count > 0)
				{
					return;
				}
			}
		}

		private static void CollectTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				CollectTree(child.m_GameObject, list);
			}
		}

		// ------------------------------------------------------------------ components and lifecycle

		internal static void BeginLoad()
		{
			s_LoadDepth++;
		}

		internal static void EndLoad()
		{
			s_LoadDepth--;
			if (s_LoadDepth == 0)
			{
				FlushWake();
			}
		}

		private static void FlushWake()
		{
			while (s_PendingWake.Count > 0)
			{
				Component[] pending = s_PendingWake.ToArray();
				s_PendingWake.Clear();
				foreach (Component c in pending)
				{
					if (c is MonoBehaviour mb)
					{
						mb.m_PendingWake = false;
						RefreshBehaviour(mb);
					}
				}
			}
		}

		/// <summary>
		/// Makes the component and attaches it, with no filling and no messages.
		/// </summary>
		internal static Component AttachRaw(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour mb)
			{
				mb.m_AddedFrame = s_InFrame ? Time.s_FrameCount : -1;
				if (Data(type).Frameable)
				{
					s_Frameables.Add(mb);
				}
				mb.m_PendingWake = true;
				s_PendingWake.Add(mb);
			}
			return c;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go.m_Destroyed)
			{
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				return go.m_Transform;
			}
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
			{
				Debug.LogError("AddComponent asking for invalid type " + type);
				return null;
			}
			BeginLoad();
			Component c;
			try
			{
				c = AttachRaw(go, type);
				// Unlike Unity, where AddComponent leaves a new script's object-reference fields
				// null, this fills every null serialized field of a game type with a blank
				// placeholder. A null GameObject or component field gets a new child object, and a
				// null array of engine objects gets PlaceholderArrayLength blank elements.
				if (!Data(type).IsEngineType)
				{
					s_FillChain.Push(type);
					try
					{
						FillFields(c, type, go, 0);
					}
					finally
					{
						s_FillChain.Pop();
					}
				}
			}
			finally
			{
				EndLoad();
			}
			return c;
		}

		internal static bool PlaceholderAdds(Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
			{
				return false;
			}
			if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
			{
				return false;
			}
			return IsEngineType(type) || EngineHost.PlaceholderComponents.Contains(type.Name);
		}

		internal static void RefreshHierarchy(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(root, tree);
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is MonoBehaviour mb)
					{
						RefreshBehaviour(mb);
					}
				}
			}
		}

		/// <summary>
		/// Brings a behaviour's messages in line with its state: Awake on the first activation of its
		/// object, OnEnable/OnDisable when "active and enabled" changes; coroutines stop when the
		/// object goes inactive.
		/// </summary>
		internal static void RefreshBehaviour(MonoBehaviour mb)
		{
			if (mb.m_Destroyed || (mb.m_PendingWake && s_LoadDepth > 0))
			{
				return;
			}
			TypeData d = Data(mb.GetType());
			bool active = mb.m_GameObject.activeInHierarchy;
			if (active && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, d.Awake);
				if (mb.m_Destroyed)
				{
					return;
				}
				active = mb.m_GameObject.activeInHierarchy;
			}
			bool should = active && mb.m_Enabled && mb.m_Awoken;
			if (should && !mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = true;
				Call(mb, d.OnEnable);
			}
			else if (!should && mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Call(mb, d.OnDisable);
			}
			if (!mb.m_GameObject.activeInHierarchy)
			{
				StopAllCoroutines(mb);
			}
		}

		internal static void Call(MonoBehaviour mb, MethodInfo m)
		{
			if (m == null)
			{
				return;
			}
			try
			{
				object result = m.Invoke(mb, null);
				if (result is IEnumerator routine)
				{
					StartCoroutine(mb, routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		internal static void Report(Exception e)
		{
			EngineHost.s_Exceptions.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		// ------------------------------------------------------------------ frame

		internal static void Frame()
		{
			s_InFrame = true;
			int frame = Time.s_FrameCount;
			Input.s_Down.Clear();
			Input.s_Down.UnionWith(Input.s_Pending);
			Input.s_Pending.Clear();
			try
			{
				MonoBehaviour[] list = s_Frameables.ToArray();
				foreach (MonoBehaviour mb in list)
				{
					if (!mb.m_Started && mb.m_Awoken && !mb.m_Destroyed && mb.m_AddedFrame != frame && mb.isActiveAndEnabled)
					{
						mb.m_Started = true;
						Call(mb, Data(mb.GetType()).Start);
					}
				}
				foreach (MonoBehaviour mb in list)
				{
					if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled)
					{
						Call(mb, Data(mb.GetType()).Update);
					}
				}
				RunInvokes(frame);
				RunCoroutines(frame);
				foreach (MonoBehaviour mb in list)
				{
					if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled)
					{
						Call(mb, Data(mb.GetType()).LateUpdate);
					}
				}
				ProcessDestroys();
			}
			finally
			{
				Input.s_Down.Clear();
				Time.s_Time += EngineHost.FrameTime * Time.s_TimeScale;
				Time.s_UnscaledTime += EngineHost.FrameTime;
				Time.s_FrameCount++;
				s_InFrame = false;
			}
		}

		// ------------------------------------------------------------------ Invoke

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			if (mb.m_Destroyed)
			{
				return;
			}
			s_Invokes.Add(new InvokeEntry
			{
				target = mb,
				name = name,
				due = Time.s_Time + Math.Max(0f, time),
				repeat = repeat,
				frame = s_InFrame ? Time.s_FrameCount : -1,
				seq = ++s_InvokeSeq
			});
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			for (int i = s_Invokes.Count - 1; i >= 0; i--)
			{
				InvokeEntry e = s_Invokes[i];
				if (ReferenceEquals(e.target, mb) && (name == null || e.name == name))
				{
					e.cancelled = true;
					s_Invokes.RemoveAt(i);
				}
			}
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			foreach (InvokeEntry e in s_Invokes)
			{
				if (!e.cancelled && ReferenceEquals(e.target, mb) && (name == null || e.name == name))
				{
					return true;
				}
			}
			return false;
		}

		private static void RunInvokes(int frame)
		{
			double now = Time.s_Time + 1e-6;
			List<InvokeEntry> due = new List<InvokeEntry>();
			foreach (InvokeEntry e in s_Invokes)
			{
				if (!e.cancelled && e.frame != frame && e.due <= now)
				{
					due.Add(e);
				}
			}
			if (due.Count == 0)
			{
				return;
			}
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.seq.CompareTo(b.seq));
			foreach (InvokeEntry e in due)
			{
				if (e.cancelled)
				{
					continue;
				}
				if (e.target.m_Destroyed)
				{
					e.cancelled = true;
					s_Invokes.Remove(e);
					continue;
				}
				if (e.repeat < 0f)
				{
					e.cancelled = true;
					s_Invokes.Remove(e);
				}
				else
				{
					e.due += Math.Max(e.repeat, 1e-4f);
					e.frame = frame;
				}
				MethodInfo m = FindParameterless(e.target.GetType(), e.name);
				if (m == null)
				{
					Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.name + " couldn't be called.");
					continue;
				}
				Call(e.target, m);
			}
		}

		// ------------------------------------------------------------------ coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = mb;
			co.m_Routine = routine;
			co.m_Stack.Push(routine);
			if (mb.m_Coroutines == null)
			{
				mb.m_Coroutines = new List<Coroutine>();
			}
			mb.m_Coroutines.Add(co);
			s_Coroutines.Add(co);
			Step(co);
			return co;
		}

		private static void Finish(Coroutine co)
		{
			if (co.m_Done)
			{
				return;
			}
			co.m_Done = true;
			s_Coroutines.Remove(co);
			if (co.m_Owner.m_Coroutines != null)
			{
				co.m_Owner.m_Coroutines.Remove(co);
			}
		}

		private static void Step(Coroutine co)
		{
			co.m_LastStepFrame = s_InFrame ? Time.s_FrameCount : -1;
			co.m_Wait = null;
			while (!co.m_Done)
			{
				if (co.m_Stack.Count == 0)
				{
					Finish(co);
					return;
				}
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					Finish(co);
					return;
				}
				if (co.m_Done)
				{
					return;
				}
				if (!moved)
				{
					co.m_Stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds ws)
				{
					co.m_WaitUntil = Time.s_Time + ws.m_Seconds;
					co.m_Wait = ws;
					return;
				}
				if (y is WWW || y is CustomYieldInstruction || y is AsyncOperation || y is Coroutine || y == null || y is YieldInstruction)
				{
					co.m_Wait = y;
					return;
				}
				if (y is IEnumerator nested)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				co.m_Wait = null;
				return;
			}
		}

		private static bool Ready(Coroutine co)
		{
			object w = co.m_Wait;
			int timeout = EngineSettings.HttpTimeoutSeconds * 1000 + 2000;
			if (w == null)
			{
				return true;
			}
			if (w is WaitForSeconds)
			{
				return Time.s_Time + 1e-6 >= co.m_WaitUntil;
			}
			if (w is WWW www)
			{
				www.WaitForCompletion(timeout);
				return www.isDone;
			}
			if (w is CustomYieldInstruction cy)
			{
				return !cy.keepWaiting;
			}
			if (w is AsyncOperation op)
			{
				op.WaitForCompletion(timeout);
				return op.isDone;
			}
			if (w is Coroutine other)
			{
				return other.m_Done;
			}
			return true;
		}

		private static void RunCoroutines(int frame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done)
				{
					continue;
				}
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy)
				{
					Finish(co);
					continue;
				}
				if (co.m_LastStepFrame == frame)
				{
					continue;
				}
				if (Ready(co))
				{
					Step(co);
				}
			}
		}

		internal static void StopCoroutine(MonoBehaviour mb, Coroutine co, IEnumerator routine)
		{
			if (mb.m_Coroutines == null)
			{
				return;
			}
			foreach (Coroutine c in mb.m_Coroutines.ToArray())
			{
				if ((co != null && ReferenceEquals(c, co)) || (routine != null && ReferenceEquals(c.m_Routine, routine)))
				{
					Finish(c);
				}
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour mb)
		{
			if (mb.m_Coroutines == null || mb.m_Coroutines.Count == 0)
			{
				return;
			}
			foreach (Coroutine c in mb.m_Coroutines.ToArray())
			{
				Finish(c);
			}
		}

		// ------------------------------------------------------------------ Destroy

		internal static void QueueDestroy(Object obj, float t)
		{
			if (Object.IsNull(obj))
			{
				return;
			}
			obj.m_DestroyQueued = true;
			s_DestroyQueue.Add(new DestroyEntry { obj = obj, due = Time.s_Time + Math.Max(0f, t) });
		}

		private static void ProcessDestroys()
		{
			if (s_DestroyQueue.Count > 0)
			{
				double now = Time.s_Time + 1e-6;
				List<DestroyEntry> due = s_DestroyQueue.FindAll(e => e.due <= now);
				s_DestroyQueue.RemoveAll(e => e.due <= now);
				foreach (DestroyEntry e in due)
				{
					DestroyNow(e.obj);
				}
			}
			s_Objects.RemoveAll(go => go.m_Destroyed);
			s_Frameables.RemoveAll(mb => mb.m_Destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
			{
				return;
			}
			if (obj is GameObject go)
			{
				List<GameObject> tree = new List<GameObject>();
				CollectTree(go, tree);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						if (c is MonoBehaviour mb && mb.m_OnEnableCalled && !mb.m_Destroyed)
						{
							mb.m_OnEnableCalled = false;
							Call(mb, Data(mb.GetType()).OnDisable);
						}
					}
				}
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						DestroyComponentState(c);
					}
					g.m_Destroyed = true;
				}
				go.m_Transform.Detach();
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			if (obj is Component comp)
			{
				if (comp is MonoBehaviour mb && mb.m_OnEnableCalled)
				{
					mb.m_OnEnableCalled = false;
					Call(mb, Data(mb.GetType()).OnDisable);
				}
				DestroyComponentState(comp);
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		private static void DestroyComponentState(Component c)
		{
			if (c.m_Destroyed)
			{
				return;
			}
			if (c is MonoBehaviour mb)
			{
				if (mb.m_Awoken)
				{
					Call(mb, Data(mb.GetType()).OnDestroy);
				}
				CancelInvoke(mb, null);
				StopAllCoroutines(mb);
			}
			c.m_Destroyed = true;
		}

		// ------------------------------------------------------------------ SendMessage

		private static MethodInfo FindSendMethod(Type type, string name, object[] args)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				MethodInfo best = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.ContainsGenericParameters)
					{
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					int required = 0;
					foreach (ParameterInfo p in ps)
					{
						if (!p.HasDefaultValue && !p.IsOptional)
						{
							required++;
						}
					}
					if (args.Length < required || args.Length > ps.Length)
					{
						continue;
					}
					if (best == null || ps.Length == args.Length)
					{
						best = m;
					}
				}
				if (best != null)
				{
					return best;
				}
			}
			return null;
		}

		private static object[] BindArgs(MethodInfo m, object[] args)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] result = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				Type pt = ps[i].ParameterType;
				if (i >= args.Length)
				{
					result[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : Type.Missing;
					continue;
				}
				object a = args[i];
				if (a == null || pt.IsInstanceOfType(a))
				{
					result[i] = a;
				}
				else if (pt.IsEnum)
				{
					result[i] = a is string s ? Enum.Parse(pt, s, true) : Enum.ToObject(pt, a);
				}
				else
				{
					result[i] = Convert.ChangeType(a, pt, CultureInfo.InvariantCulture);
				}
			}
			return result;
		}

		/// <summary>
		/// Unity's SendMessage: every component of the object that has the method gets it.
		/// </summary>
		internal static bool SendMessage(GameObject go, string method, object[] args)
		{
			// Returns false when no component has the method, where Unity's SendMessage logs an
			// error under its default RequireReceiver option. It also binds several arguments and
			// fills missing ones from their defaults, while Unity's SendMessage passes at most one
			// value.
			bool sent = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed || !(c is MonoBehaviour))
				{
					continue;
				}
				MethodInfo m = FindSendMethod(c.GetType(), method, args);
				if (m == null)
				{
					continue;
				}
				sent = true;
				try
				{
					object result = m.Invoke(c, BindArgs(m, args));
					if (result is IEnumerator routine)
					{
						StartCoroutine((MonoBehaviour)c, routine);
					}
				}
				catch (TargetInvocationException e)
				{
					Report(e.InnerException ?? e);
				}
				catch (Exception e)
				{
					Report(e);
				}
			}
			return sent;
		}

		// ------------------------------------------------------------------ placeholders (filler)

		internal static GameObject NewPlaceholder(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.m_IsPlaceholder = true;
			if (parent != null)
			{
				BeginLoad();
				try
				{
					go.m_Transform.SetParent(parent, false);
				}
				finally
				{
					EndLoad();
				}
			}
			return go;
		}

		internal static GameObject NewAsset(string name)
		{
			GameObject go = new GameObject(name);
			go.m_IsAsset = true;
			go.m_IsPlaceholder = true;
			return go;
		}

		internal static Object NewBlankAsset(Type t, string name)
		{
			if (t.IsAbstract || t == typeof(Object) || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
			{
				return null;
			}
			try
			{
				Object o = (Object)Activator.CreateInstance(t, true);
				o.name = name;
				return o;
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static bool IsGenericBase(Type type, string definitionName)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition().Name == definitionName)
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsPrefabName(string name)
		{
			return name.EndsWith("Prefab", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Fills a game object's serialized fields the way loading its scene would have: strings "",
		/// lists empty, serializable plain classes and structs made and filled, engine objects made
		/// blank (components on new child objects), null arrays of engine objects given blank
		/// elements.
		/// </summary>
		private static void FillFields(object target, Type type, GameObject owner, int plainDepth)
		{
			foreach (FieldInfo f in SerialFields(type))
			{
				Type ft = f.FieldType;
				if (ft.IsPrimitive || ft.IsEnum)
				{
					continue;
				}
				object v = f.GetValue(target);
				if (ft == typeof(string))
				{
					if (v == null)
					{
						f.SetValue(target, "");
					}
				}
				else if (typeof(Object).IsAssignableFrom(ft))
				{
					if (v == null)
					{
						Object p = MakePlaceholder(ft, f.Name, owner);
						if (p != null)
						{
							f.SetValue(target, p);
						}
					}
				}
				else if (typeof(UnityEventBase).IsAssignableFrom(ft))
				{
					if (v == null && !ft.IsAbstract)
					{
						f.SetValue(target, Activator.CreateInstance(ft, true));
					}
				}
				else if (ft.IsArray)
				{
					Type elem = ft.GetElementType();
					bool engineObjects = typeof(Object).IsAssignableFrom(elem);
					if (!engineObjects && elem != typeof(Color))
					{
						continue;
					}
					Array arr = v as Array;
					if (arr == null)
					{
						arr = Array.CreateInstance(elem, PlaceholderArrayLength);
					}
					if (engineObjects)
					{
						for (int i = 0; i < arr.Length; i++)
						{
							if (arr.GetValue(i) == null)
							{
								string elementName = IsPrefabName(f.Name) ? f.Name : f.Name + i;
								arr.SetValue(MakePlaceholder(elem, elementName, owner), i);
							}
						}
					}
					f.SetValue(target, arr);
				}
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
				{
					if (v == null)
					{
						f.SetValue(target, Activator.CreateInstance(ft));
					}
				}
				else if (IsPlainSerializable(ft))
				{
					if (plainDepth >= MaxPlainDepth)
					{
						continue;
					}
					if (v == null)
					{
						v = NewPlain(ft);
						if (v == null)
						{
							continue;
						}
					}
					FillFields(v, ft, owner, plainDepth + 1);
					f.SetValue(target, v);
				}
			}
		}

		internal static object NewPlain(Type t)
		{
			try
			{
				return Activator.CreateInstance(t, true);
			}
			catch (Exception)
			{
				try
				{
					return RuntimeHelpers.GetUninitializedObject(t);
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		private static Object MakePlaceholder(Type t, string name, GameObject owner)
		{
			bool prefab = IsPrefabName(name);
			if (t == typeof(GameObject))
			{
				return prefab ? NewAsset(name) : NewPlaceholder(name, owner.m_Transform);
			}
			if (!typeof(Component).IsAssignableFrom(t))
			{
				return NewBlankAsset(t, name);
			}
			if (t.IsAbstract || t.IsInterface || t.ContainsGenericParameters || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
			{
				return null;
			}
			if (!prefab && IsGenericBase(t, "ELSingleton`1"))
			{
				// The scene's one instance, as the game's singleton base finds or makes it.
				Stack<Type> saved = s_FillChain;
				s_FillChain = new Stack<Type>();
				try
				{
					return (Object)t.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
				}
				finally
				{
					s_FillChain = saved;
				}
			}
			if (s_FillChain.Contains(t) || s_FillChain.Count >= MaxFillDepth)
			{
				return null;
			}
			GameObject go = prefab ? NewAsset(name) : NewPlaceholder(name, owner.m_Transform);
			if (typeof(Transform).IsAssignableFrom(t))
			{
				return go.m_Transform;
			}
			return go.AddComponent(t);
		}

		// ------------------------------------------------------------------ reset

		internal static void Clear()
		{
			// Marks everything destroyed without calling OnDisable or OnDestroy and without
			// stopping coroutines through their owners, unlike Unity unloading a scene, which
			// calls OnDisable and OnDestroy on its active behaviours.
			foreach (GameObject go in s_Objects)
			{
				foreach (Component c in go.m_Components)
				{
					c.m_Destroyed = true;
				}
				go.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_Frameables.Clear();
			s_PendingWake.Clear();
			foreach (InvokeEntry e in s_Invokes)
			{
				e.cancelled = true;
			}
			s_Invokes.Clear();
			foreach (Coroutine co in s_Coroutines)
			{
				co.m_Done = true;
			}
			s_Coroutines.Clear();
			s_DestroyQueue.Clear();
			s_FillChain = new Stack<Type>();
			s_LoadDepth = 0;
			s_InFrame = false;
		}
	}
}
