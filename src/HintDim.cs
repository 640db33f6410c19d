/*
 * Dims the screen around a hint target and brightens it again. Dim activates the overlay, shows
 * the exit button and raises the sorting of the menu button plus the board or stump chosen by hint
 * type. Bright hides the button and plays the Bright animation, and BrightEnded deactivates the
 * overlay and clears all three sorting overrides.
 */
using UnityEngine;

public class HintDim : MonoBehaviour {

	public GameObject boardText;
	public GameObject stumpText;

	public CommonButton exitButton;

	public void Reset()
	{
		this.gameObject.SetActive(false);

		this.exitButton.Reset();

		var animator = this.gameObject.GetComponent<Animator>();
		animator.Play("Init");
	}

	public void Dim(HintManager.HintType aHintType)
	{
		this.gameObject.SetActive(true);

		this.exitButton.Enable(0);
		this.exitButton.Show(0.3f, true);

		var animator = this.gameObject.GetComponent<Animator>();
		animator.Play("Dim");
    	ELSingleton<GameWindow>.Instance.menuButton.GetComponent<Canvas>().overrideSorting = true;

		// Choice and Reveal both show the stump text, but Choice raises the board while Reveal
		// raises the stump; every other type shows the board text and raises the board.
		if(aHintType == HintManager.HintType.Choice)
		{
			this.boardText.SetActive(false);
			this.stumpText.SetActive(true);

			ELSingleton<GameWindow>.Instance.board.OverrideSorting(true);
		}
		else if(aHintType == HintManager.HintType.Reveal)
		{
			this.boardText.SetActive(false);
			this.stumpText.SetActive(true);

			ELSingleton<GameWindow>.Instance.stump.OverrideSorting(true);
		}
		else
		{
			this.boardText.SetActive(true);
			this.stumpText.SetActive(false);

			ELSingleton<GameWindow>.Instance.board.OverrideSorting(true);
		}
	}

	public void Bright()
	{
		this.exitButton.Disable();
		this.exitButton.Hide(0);

		var animator = this.gameObject.GetComponent<Animator>();
		animator.Play("Bright");
	}

	private void BrightEnded()
	{
		this.gameObject.SetActive(false);

    	ELSingleton<GameWindow>.Instance.menuButton.GetComponent<Canvas>().overrideSorting = false;

		ELSingleton<GameWindow>.Instance.board.OverrideSorting(false);
		ELSingleton<GameWindow>.Instance.stump.OverrideSorting(false);
	}

	public void ExitButton()
	{
		this.exitButton.Disable();

		ELSingleton<GameWindow>.Instance.HintTypeReset();
	}
}
