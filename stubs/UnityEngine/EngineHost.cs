// Stand-in for the Unity player loop (Unity cannot be had here): the player's side of the stand-in
// engine, used by the example and the tests: run frames in fixed simulated steps, find objects, send
// messages by name (a clip's event or a scene button), pointer events, keys, pause and quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1f / 30f;

		internal static readonly List<Exception> s_Exceptions = new List<Exception>();
		private static GameObject s_Pressed;

		/// <summary>
		/// Set by Application.Quit().
		/// </summary>
		public static bool QuitRequested { get; set; }

		/// <summary>
		/// Game component types (by class name) that GetComponent<T>() adds to an object when absent,
		/// as engine types are: the scene would have put them there.
		/// </summary>
		public static readonly HashSet<string> PlaceholderComponents = new HashSet<string> { "CommonButton" };

		/// <summary>
		/// Exceptions thrown by game code inside messages, Invokes, coroutines and Send since Reset
		/// (each is also printed, and the frame goes on, as in Unity).
		/// </summary>
		public static IReadOnlyList<Exception> Exceptions
		{
			get { return s_Exceptions; }
		}

		/// <summary>
		/// Destroys every object at once (no callbacks), clears invokes, coroutines and input, puts
		/// Time back to 0, reseeds Random and reloads the settings.
		/// </summary>
		public static void Reset()
		{
			EngineScene.Clear();
			Input.s_Pending.Clear();
			Input.s_Down.Clear();
			Time.Reset();
			Random.InitState(0);
			PlayerPrefs.Reset();
			EngineSettings.Load();
			QuitRequested = false;
			s_Pressed = null;
			s_Exceptions.Clear();
		}

		/// <summary>
		/// One frame: Start as due, Update, due Invokes and coroutines, LateUpdate, deferred
		/// Destroys; then Time advances by FrameTime (scaled by timeScale).
		/// </summary>
		public static void Frame()
		{
			EngineSettings.EnsureLoaded();
			EngineScene.Frame();
		}

		/// <summary>
		/// Frames until that much (unscaled) simulated time has passed.
		/// </summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		/// <summary>
		/// Frames until the condition holds (checked before each frame and at the end); false if
		/// maxSeconds of simulated time pass first.
		/// </summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			int frames = (int)Math.Ceiling(maxSeconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++)
			{
				if (condition())
				{
					return true;
				}
				Frame();
			}
			return condition();
		}

		/// <summary>
		/// Live scene objects, in creation order.
		/// </summary>
		public static IEnumerable<GameObject> Objects
		{
			get { return new List<GameObject>(EngineScene.LiveObjects()); }
		}

		public static string Path(GameObject go)
		{
			StringBuilder sb = new StringBuilder(go.name);
			for (Transform t = go.m_Transform.m_Parent; t != null; t = t.m_Parent)
			{
				sb.Insert(0, t.m_GameObject.name + "/");
			}
			return sb.ToString();
		}

		/// <summary>
		/// A live object: by hierarchy path suffix ("Stump/Letter0") or name, else by the type name of
		/// one of its components; active ones first, then the earliest made. A name ending in "#N"
		/// is the N-th (from 0) active object of that name or path, in scene order.
		/// </summary>
		public static GameObject Find(string name)
		{
			int hash = name.LastIndexOf('#');
			int index;
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index))
			{
				string named = name.Substring(0, hash);
				return EngineScene.LiveObjects().Where(go => go.m_Transform.m_Parent == null)
					.SelectMany(go => go.GetComponentsInChildren<Transform>()).Select(t => t.m_GameObject)
					.Where(go => IsNamed(go, named)).ElementAtOrDefault(index);
			}
			GameObject first = null;
			foreach (GameObject go in EngineScene.LiveObjects())
			{
				if (IsNamed(go, name))
				{
					if (go.activeInHierarchy)
					{
						return go;
					}
					first = first ?? go;
				}
			}
			if (first != null)
			{
				return first;
			}
			foreach (GameObject go in EngineScene.LiveObjects())
			{
				foreach (Component c in go.m_Components)
				{
					if (!c.m_Destroyed && (c.GetType().Name == name || c.GetType().FullName == name))
					{
						if (go.activeInHierarchy)
						{
							return go;
						}
						first = first ?? go;
					}
				}
			}
			return first;
		}

		private static bool IsNamed(GameObject go, string name)
		{
			return go.name == name || (name.IndexOf('/') >= 0 && (Path(go) == name || Path(go).EndsWith("/" + name, StringComparison.Ordinal)));
		}

		/// <summary>
		/// Unity's SendMessage to Find(target): calls the method (any visibility, most-derived,
		/// missing arguments from their defaults, strings converted to the parameter types) on every
		/// component that has it. False if the object or the method is not found.
		/// </summary>
		public static bool Send(string target, string method, params object[] args)
		{
			GameObject go = Find(target);
			if (go == null)
			{
				return false;
			}
			return EngineScene.SendMessage(go, method, args ?? new object[0]);
		}

		private static bool Execute<T>(GameObject go, Action<T, PointerEventData> action) where T : class, IEventSystemHandler
		{
			if (Object.IsNull(go) || !go.activeInHierarchy)
			{
				return false;
			}
			PointerEventData data = new PointerEventData(null);
			data.pointerPress = s_Pressed;
			data.pointerEnter = go;
			for (Transform t = go.m_Transform; t != null; t = t.m_Parent)
			{
				bool found = false;
				foreach (Component c in t.m_GameObject.m_Components.ToArray())
				{
					if (c is T handler && !c.m_Destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled))
					{
						found = true;
						try
						{
							action(handler, data);
						}
						catch (Exception e)
						{
							EngineScene.Report(e);
						}
					}
				}
				if (found)
				{
					return true;
				}
			}
			return false;
		}

		public static void PointerDown(GameObject go)
		{
			s_Pressed = go;
			Execute<IPointerDownHandler>(go, (h, d) => h.OnPointerDown(d));
		}

		public static void PointerEnter(GameObject go)
		{
			Execute<IPointerEnterHandler>(go, (h, d) => h.OnPointerEnter(d));
			if (s_Pressed != null)
			{
				Execute<IDragHandler>(s_Pressed, (h, d) => h.OnDrag(d));
			}
		}

		public static void PointerExit(GameObject go)
		{
			Execute<IPointerExitHandler>(go, (h, d) => h.OnPointerExit(d));
		}

		public static void PointerUp(GameObject go)
		{
			Execute<IPointerUpHandler>(go, (h, d) => h.OnPointerUp(d));
			s_Pressed = null;
		}

		public static void PointerClick(GameObject go)
		{
			Execute<IPointerClickHandler>(go, (h, d) => h.OnPointerClick(d));
		}

		/// <summary>
		/// Input.GetKeyDown(key) is true during the next Frame.
		/// </summary>
		public static void KeyDown(KeyCode key)
		{
			Input.s_Pending.Add(key);
		}

		/// <summary>
		/// OnApplicationPause(paused) to every component on an active object.
		/// </summary>
		public static void Pause(bool paused)
		{
			Broadcast("OnApplicationPause", new object[] { paused });
		}

		/// <summary>
		/// OnApplicationQuit to every component on an active object.
		/// </summary>
		public static void Quit()
		{
			Broadcast("OnApplicationQuit", new object[0]);
		}

		private static void Broadcast(string method, object[] args)
		{
			foreach (GameObject go in Objects)
			{
				if (go.activeInHierarchy)
				{
					EngineScene.SendMessage(go, method, args);
				}
			}
		}
	}
}
