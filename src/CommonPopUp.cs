using UnityEngine;

/// <summary>
/// A window with Show and Hide clips. The window is shown at once and the Show clip starts after
/// the delay; the Hide clip ends by calling HidePopUpAction, which hides the window.
/// </summary>
public class CommonPopUp<T> : ELWindow<T> where T : MonoBehaviour
{
	public void ShowPopUp(float aDelay = 0f)
	{
		ShowWindow();
		Invoke("ShowPopUpInvoke", aDelay);
	}

	protected void ShowPopUpInvoke()
	{
		// The pop-up may have been closed during the delay.
		if (isActiveAndEnabled)
		{
			Animator anim = gameObject.GetComponent<Animator>();

			// Clearing the opposite trigger stops a pending Hide from firing right after Show.
			anim.ResetTrigger("Hide");
			anim.SetTrigger("Show");
		}
	}

	public void HidePopUp(float aDelay = 0f)
	{
		if (isActiveAndEnabled)
		{
			Invoke("HidePopUpInvoke", aDelay);
		}
	}

	protected void HidePopUpInvoke()
	{
		if (isActiveAndEnabled)
		{
			Animator anim = gameObject.GetComponent<Animator>();

			anim.ResetTrigger("Show");
			anim.SetTrigger("Hide");
		}
	}

	/// <summary>
	/// Reached by name from the last frame of the Hide clip.
	/// </summary>
	public void HidePopUpAction()
	{
		HideWindow();
	}

	/// <summary>
	/// Closes at once, with no Hide clip; pending Show and Hide calls are dropped.
	/// </summary>
	public void CancelPopUp()
	{
		CancelInvoke("ShowPopUpInvoke");
		CancelInvoke("HidePopUpInvoke");

		HideWindow();
	}
}
