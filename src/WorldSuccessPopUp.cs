/// <summary>
/// Pop-up that displays the given title, university and progress strings beside the current score
/// and sets its animator's IsPerfect flag. Pressing the next button or Escape disables the button,
/// notifies the game window through WorldSuccessPopUpNextButton, then hides the pop-up.
/// </summary>
public class WorldSuccessPopUp : CommonPopUp<WorldSuccessPopUp>
{

	public UnityEngine.UI.Text titleText;
	public UnityEngine.UI.Text universityText;
	public UnityEngine.UI.Text progressText;
	public UnityEngine.UI.Text scoreText;
	public CommonButton nextButton;

	public UnityEngine.AudioClip soundShow;
	public UnityEngine.AudioClip soundPerfect;

	public void ShowPopUp(string aTitleText, string aUniversityText, string aProgressText, bool aIsPerfect, float aDelay = 0)
	{
		// Calls the base overload that takes only the delay, before any text is filled in.
		this.ShowPopUp(aDelay);

		titleText.text = aTitleText;
		universityText.text = aUniversityText;
		progressText.text = aProgressText;

		// The localized label and the points are joined by one space, so a label "Score" with 150
		// points reads "Score 150".
		scoreText.text = string.Format("{0} {1}", ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_SCORE), ELSingleton<PointsManager>.Instance.Points);
		nextButton.Enable();

		UnityEngine.Animator animator = gameObject.GetComponent<UnityEngine.Animator>();
		animator.SetBool("IsPerfect", aIsPerfect);
	}


	void Update()
	{
		if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			// Escape is checked every frame and handled exactly like a press of the next button.
			NextButton();
		}
	}

	public void NextButton()
	{
		nextButton.Disable();

		ELSingleton<GameWindow>.Instance.WorldSuccessPopUpNextButton();
		HidePopUp();
	}

	private void SoundShow()
	{
		ELSingleton<AudioManager>.Instance.PlaySfx(soundShow);
	}


	private void SoundPerfect()
	{
		ELSingleton<AudioManager>.Instance.PlaySfx(soundPerfect);
	}
}
