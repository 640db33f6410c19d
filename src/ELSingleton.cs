using UnityEngine;

/// <summary>
/// Base of every manager and window that exists once. Instance is looked up lazily, so subclasses
/// are free to declare their own private Awake, OnEnable, Start and Update.
/// </summary>
public class ELSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	/// <summary>
	/// Never null. Finds the live instance, inactive ones included (hidden windows and pop-ups are
	/// asked for isActiveAndEnabled), or creates one on a new object named after the type.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Find();
			}
			if (instance == null)
			{
				instance = Create();
			}
			return instance;
		}
	}

	private static T Find()
	{
		T[] objects = Resources.FindObjectsOfTypeAll<T>();
		foreach (T obj in objects)
		{
			if (obj != null)
			{
				return obj;
			}
		}
		return null;
	}

	/// <summary>
	/// Made as a scene holds it: awake at once; windows and pop-ups are then hidden until first
	/// shown (their Start runs then).
	/// </summary>
	private static T Create()
	{
		GameObject gameObject = new GameObject(typeof(T).Name);
		bool isWindow = IsWindow(typeof(T));
		if (isWindow)
		{
			// On the canvas, as the scene lays windows out: their scroll lists size rows by the
			// content's grandparent.
			gameObject.transform.SetParent(ELSingleton<CanvasScreenAutoFix>.Instance.transform, false);
		}
		T component = gameObject.AddComponent<T>();
		if (isWindow)
		{
			gameObject.SetActive(false);
		}
		return component;
	}

	private static bool IsWindow(System.Type type)
	{
		for (System.Type t = type; t != null; t = t.BaseType)
		{
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ELWindow<>))
			{
				return true;
			}
		}
		return false;
	}
}
