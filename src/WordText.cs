using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The word preview above the letter wheel: shows the letters being swiped, then plays the
/// feedback for the judged word (Valid, Invalid, Repeat, Diploma), whose clip clears the label.
/// </summary>
public class WordText : MonoBehaviour
{
	public Text text;
	public Image background;
	public Sprite[] backgroundSprite;

	private bool isShown;

	public string Text
	{
		set
		{
			this.text.text = value;
			// Comes back from any feedback or reset state as soon as a word is being shown.
			if (!this.isShown)
			{
				this.isShown = true;
				Animator animator = base.gameObject.GetComponent<Animator>();
				this.ResetTriggers(animator);
				animator.Play("Show");
			}
		}
	}

	public void Reset()
	{
		this.text.text = string.Empty;
		this.isShown = false;
		Animator animator = base.gameObject.GetComponent<Animator>();
		this.ResetTriggers(animator);
		animator.Play("Init");
	}

	public void Init()
	{
		this.Reset();
	}

	public void Valid()
	{
		this.Feedback("Valid");
	}

	public void Invalid()
	{
		this.Feedback("Invalid");
	}

	public void Repeat()
	{
		this.Feedback("Repeat");
	}

	public void Diploma()
	{
		this.Feedback("Diploma");
	}

	public void SetConference(int aConferenceIndex)
	{
		if (this.backgroundSprite.Length > 0)
		{
			this.background.sprite = this.backgroundSprite[System.Math.Abs(aConferenceIndex) % this.backgroundSprite.Length];
		}
	}

	public void SetSpecial(bool aIsSpecial)
	{
		base.gameObject.GetComponent<Animator>().SetBool("IsSpecial", aIsSpecial);
	}

	private void Feedback(string aTrigger)
	{
		// The feedback clip ends with the label hidden, so the next word shows it again.
		this.isShown = false;
		Animator animator = base.gameObject.GetComponent<Animator>();
		this.ResetTriggers(animator);
		animator.SetTrigger(aTrigger);
	}

	private void ResetTriggers(Animator aAnimator)
	{
		aAnimator.ResetTrigger("Valid");
		aAnimator.ResetTrigger("Invalid");
		aAnimator.ResetTrigger("Repeat");
		aAnimator.ResetTrigger("Diploma");
	}
}
