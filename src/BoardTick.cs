/*
 * Animates one tick mark of a special level's progress row through Show and Pass triggers, each
 * after an optional delay, and plays its pass sound through the shared audio manager.
 */
using UnityEngine;

public class BoardTick : MonoBehaviour
{
	public AudioClip soundPass;

	public void Show (float aDelay = 0f)
	{
		Invoke ("ShowInvoke", aDelay);
	}

	void ShowInvoke ()
	{
		if (isActiveAndEnabled) {
			Animator animator = gameObject.GetComponent<Animator> ();
			animator.SetTrigger ("Show");
		}
	}

	public void Pass (float aDelay = 0f)
	{
		Invoke ("PassInvoke", aDelay);
	}

	void PassInvoke ()
	{
		if (isActiveAndEnabled) {
			Animator animator = gameObject.GetComponent<Animator> ();
			animator.SetTrigger ("Pass");
		}
	}

	void PassSound ()
	{
		AudioManager.Instance.PlaySfx (soundPass);
	}
}
