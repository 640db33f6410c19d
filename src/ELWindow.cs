using UnityEngine;

/// <summary>
/// A screen or pop-up. "Open" is tested everywhere as isActiveAndEnabled, so showing and hiding
/// switch the object on and off at once.
/// </summary>
public class ELWindow<T> : ELSingleton<T> where T : MonoBehaviour
{
	/// <summary>
	/// Called by subclasses as base.Start(). Runs on the first activation, right after the first
	/// ShowWindow, so it must leave the window shown.
	/// </summary>
	public void Start()
	{
	}

	public void ShowWindow()
	{
		gameObject.SetActive(true);
	}

	public void HideWindow()
	{
		gameObject.SetActive(false);
	}
}
