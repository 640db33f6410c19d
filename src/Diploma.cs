/*
 * Drives the diploma icon: its Animator states, whether it responds to touch, and the popup it
 * opens. Reset returns it to the Init state with input off. Show marks the diploma as available,
 * saving settings the first time, and syncs the full flag. Enable turns input on after a delay,
 * but only if the diploma is available by then.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Diploma : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler
{
	public UnityEvent OnClick;

	public AudioClip clickSound;

	private bool isEnabled;

	public void Reset ()
	{
		// Pending delayed calls are cancelled first, so none of them can re-enable input or replay
		// an animation after the reset.
		CancelInvoke ("EnableInvoke");
		CancelInvoke ("ShowInvoke");
		CancelInvoke ("RollInvoke");
		Animator animator = gameObject.GetComponent<Animator> ();
		animator.ResetTrigger ("Show");
		animator.ResetTrigger ("Hide");
		animator.ResetTrigger ("Pop");
		animator.ResetTrigger ("Roll");
		animator.ResetTrigger ("UnRoll");
		animator.ResetTrigger ("Clicked");
		animator.ResetTrigger ("Unclicked");
		animator.SetBool ("IsFull", false);
		animator.Play ("Init");
		isEnabled = false;
	}

	public void Enable (float aDelay = 0f)
	{
		Invoke ("EnableInvoke", aDelay);
	}

	void EnableInvoke ()
	{
		if (isActiveAndEnabled && DiplomaManager.Instance.IsAvailable) {
			isEnabled = true;
		}
	}

	public void Disable ()
	{
		// Cancelling the pending enable keeps an earlier Enable(delay) from switching input back
		// on.
		CancelInvoke ("EnableInvoke");
		isEnabled = false;
	}

	public void Show (float aDelay = 0f)
	{
		if (!DiplomaManager.Instance.IsAvailable) {
			DiplomaManager.Instance.IsAvailable = true;
			ApplicationSettings.Instance.Save (false);
		}
		CheckFull ();
		Invoke ("ShowInvoke", aDelay);
	}

	void ShowInvoke ()
	{
		if (isActiveAndEnabled) {
			Animator animator = gameObject.GetComponent<Animator> ();
			// Clearing the opposite trigger stops a queued Hide from undoing this Show; Hide, Roll
			// and UnRoll follow the same pattern.
			animator.ResetTrigger ("Hide");
			animator.SetTrigger ("Show");
		}
	}

	public void Hide ()
	{
		Animator animator = gameObject.GetComponent<Animator> ();
		animator.ResetTrigger ("Show");
		animator.SetTrigger ("Hide");
	}

	public void Pop ()
	{
		Animator animator = gameObject.GetComponent<Animator> ();
		animator.SetTrigger ("Pop");
	}

	public void Roll (float aDelay = 0f)
	{
		Invoke ("RollInvoke", aDelay);
	}

	void RollInvoke ()
	{
		if (isActiveAndEnabled) {
			Animator animator = gameObject.GetComponent<Animator> ();
			animator.ResetTrigger ("UnRoll");
			animator.SetTrigger ("Roll");
		}
	}

	public void UnRoll ()
	{
		Animator animator = gameObject.GetComponent<Animator> ();
		animator.ResetTrigger ("Roll");
		animator.SetTrigger ("UnRoll");
	}

	public void Click ()
	{
		Animator animator = gameObject.GetComponent<Animator> ();
		animator.ResetTrigger ("Unclicked");
		animator.SetTrigger ("Clicked");
	}

	public void Unclick ()
	{
		Animator animator = gameObject.GetComponent<Animator> ();
		animator.ResetTrigger ("Clicked");
		animator.SetTrigger ("Unclicked");
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (isEnabled) {
			Click ();
		}
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		if (isEnabled) {
			Unclick ();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Fires OnClick whether or not input is enabled; Clicked below does its own check.
		OnClick.Invoke ();
	}

	public void Clicked ()
	{
		if (isEnabled) {
			// The popup waits 0.5 s when the diploma is full and opens at once otherwise.
			DiplomaPopUp.Instance.ShowPopUp (DiplomaManager.Instance.IsFull ? 0.5f : 0f);
			AudioManager.Instance.PlaySfx (clickSound);
			UnRoll ();
		}
	}

	public void AddWords (int aWords)
	{
		DiplomaManager.Instance.AddWords (aWords);
	}

	/// <summary>
	/// Mirrors DiplomaManager's full state into the IsFull animator flag and records the first time
	/// the diploma is seen full.
	/// </summary>
	public void CheckFull ()
	{
		Animator animator = gameObject.GetComponent<Animator> ();
		if (DiplomaManager.Instance.IsFull) {
			if (!DiplomaManager.Instance.IsFirstFull) {
				DiplomaManager.Instance.IsFirstFull = true;
			}
			animator.SetBool ("IsFull", true);
		} else {
			animator.SetBool ("IsFull", false);
		}
	}
}
