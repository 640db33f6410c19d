/*
 * Marker for one world. SetState chooses one of three animator states (Show, Showed or Hided) and
 * plays it through a zero-delay Invoke. StartParticles bursts one particle from each assigned
 * particle system.
 */
using UnityEngine;

public class WorldItem : MonoBehaviour
{
    public Animator wordItemAnimator;
    public ParticleSystem ringParticle;
    public ParticleSystem starParticle;

    public void StartParticles()
    {
        // Each system is optional and skipped when unassigned; Emit(1) gives an immediate particle
        // before Play starts normal emission.
        if (ringParticle) {
            ringParticle.Emit(1);
            ringParticle.Play();
        }
        if (starParticle) {
            starParticle.Emit(1);
            starParticle.Play();
        }
    }

    public void SetState(bool aActive, bool aShowAnimation)
    {
        // Active with animation plays Show, active without it jumps to Showed, and inactive plays
        // Hided; the methods are called by name.
        if (aActive)
        {
            if (aShowAnimation)
            {
                Invoke("ShowInvoke", 0.0f);
            }
            else
            {
                Invoke("ShowedInvoke", 0.0f);
            }
        }
        else
        {
            Invoke("HidedInvoke", 0.0f);
        }
    }

    private void HidedInvoke()
    {
        wordItemAnimator.Play("Hided");
    }

    private void ShowInvoke()
    {
        wordItemAnimator.Play("Show");
    }

    private void ShowedInvoke()
    {
        wordItemAnimator.Play("Showed");
    }
}
