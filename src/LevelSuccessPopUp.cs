/*
 * Fills and shows the level-complete popup, with separate layouts for a crossword and for every
 * other level type. It also binds the next button to GameWindow, and accepts Escape only while
 * that button is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSuccessPopUp : CommonPopUp<LevelSuccessPopUp> {
    /// <summary>
    /// Local Y of the university line; the crossword layout uses the lower 290 because its progress
    /// line is hidden.
    /// </summary>
    private static float	UNIVERSITY_TEXT_CLASSIC_POS_Y = 316f;
    private static float	UNIVERSITY_TEXT_CROSSY_POS_Y = 290f;

    public GameObject	title;
    public Text		titleText;
    public Text		universityText;
    public Text		progressText;
    public Text		scoreText;
    public CommonButton	nextButton;
    public AudioClip	soundShow;
    public AudioClip	soundPerfect;
    public Sprite	ribbonBlue;
    public Sprite 	ribbonRed;

    public LevelSuccessPopUp() {}

    public void	ShowPopUp(LevelType aLevelTypeCurrent, LevelType aLevelTypeNext, string aTitleText, string aUniversityText, string aProgressText, bool aIsPerfect, float aDelay = 0f) {
        ShowPopUp(aDelay);

        // A crossword ignores aTitleText and aProgressText, taking its title from the localized
        // crossword string instead.
        if (aLevelTypeCurrent == LevelType.Crossword) {
            title.GetComponent<Image>().sprite = ribbonRed;
            titleText.text = LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_POP_UP_CROSSY);
            universityText.transform.localPosition = new Vector3(0f, UNIVERSITY_TEXT_CROSSY_POS_Y, 0f);
            universityText.text = aUniversityText;
            progressText.gameObject.SetActive(false);
        }
        else {
            title.GetComponent<Image>().sprite = ribbonBlue;
            titleText.text = aTitleText;
            universityText.transform.localPosition = new Vector3(0f, UNIVERSITY_TEXT_CLASSIC_POS_Y, 0f);
            universityText.text = aUniversityText;
            progressText.gameObject.SetActive(true);
            progressText.text = aProgressText;
        }

        // The score reads the localized label, a space, then the current point total, as in "SCORE
        // 1200".
        scoreText.text = string.Format("{0} {1}", LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_SCORE), PointsManager.Instance.Points);
        nextButton.Enable(0f);
        // Label 300 is used when the next level is a normal level or a crossword. Any other type
        // gets 301.
        if (aLevelTypeNext == LevelType.Normal || aLevelTypeNext == LevelType.Crossword) {
            nextButton.Text = LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_POP_UP_NEXT);
        }
        else {
            nextButton.Text = LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_POP_UP_POP_QUIZ);
        }

        // The Animator needs an IsPerfect bool parameter, which lets the animation choose a
        // perfect or a normal variant.
        Animator anim = base.gameObject.GetComponent<Animator>();
        anim.SetBool("IsPerfect", aIsPerfect);
    }

    private void	Update() {
        // Escape is gated on isEnabled so it can't fire NextButton again after the button has been
        // disabled.
        if (Input.GetKeyDown(KeyCode.Escape) && nextButton.isEnabled) {
            NextButton();
        }
    }

    public void	NextButton() {
        // The button is disabled before GameWindow moves on, so a second tap or Escape does
        // nothing.
        nextButton.Disable();
        GameWindow.Instance.LevelSuccessPopUpNextButton(0f);
    }

    private void	SoundShow() {
        AudioManager.Instance.PlaySfx(soundShow);
    }

    private void	SoundPerfect() {
        AudioManager.Instance.PlaySfx(soundPerfect);
    }
}
