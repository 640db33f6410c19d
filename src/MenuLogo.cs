/*
 * Plays the logo's entrance once: the first Show triggers Show after the delay if the logo is
 * still active. Later calls jump to Idle and replay every child particle system.
 */
using UnityEngine;

public class MenuLogo : MonoBehaviour
{
	bool isShown;

	public void Show(float aDelay)
	{
		if (isShown)
		{
			Animator animator = gameObject.GetComponent<Animator>();
			animator.Play("Idle");

			PlayParticles();
		}
		else
		{
			Invoke("ShowInvoke", aDelay);
		}

		isShown = true;
	}

	private void ShowInvoke()
	{
		if (this.isActiveAndEnabled)
		{
			Animator animator = gameObject.GetComponent<Animator>();
			animator.SetTrigger("Show");
		}
	}

	private void PlayParticles()
	{
		ParticleSystem[] particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem system in particleSystems)
		{
			system.Play();
		}
	}
}
