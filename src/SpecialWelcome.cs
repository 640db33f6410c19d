/*
 * Fills and animates a welcome panel for the two special level types. SetType toggles the title
 * and icon for the type, sets the localized message and coin text, and fills each word row from
 * the coinConfig special value. Show and Hide set Animator triggers after a delay, and Reset
 * cancels both pending calls and returns to Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialWelcome : MonoBehaviour {

	public GameObject[] title;
	public GameObject[] icon;

	public Text[] wordText0;
	public Text[] wordText1;
	public Text[] wordText2;
	public Text[] coinText;

	public Text message;

	public void Reset()
	{
		// Cancelling and resetting happen only while the panel is active and enabled; otherwise
		// Reset does nothing.
		if(this.isActiveAndEnabled)
		{
			CancelInvoke("ShowInvoke");
			CancelInvoke("HideInvoke");

			var animator = this.gameObject.GetComponent<Animator>();

			animator.ResetTrigger("Show");
			animator.ResetTrigger("Hide");
			animator.Play("Init");
		}
	}

    public void SetType(LevelType aType)
    {
    	if (aType == LevelType.SpecialVersion1)
    	{
    		// The length checks let panels with fewer objects skip the toggle instead of throwing
    		// on a missing element.
    		if(this.title.Length > 1)
    		{
    			this.title[0].SetActive(true);
    			this.title[1].SetActive(false);
    		}
    		if(this.icon.Length > 1)
    		{
    			this.icon[0].SetActive(true);
    			this.icon[1].SetActive(false);
    		}
    		this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_DAILY_BONUS_MESSAGE);
    		if(this.coinText.Length > 0)
    		{
    			// The amount is the special coin value times 18, e.g. 5 becomes 90, followed by
    			// the localized coin label.
    			this.coinText[0].text = string.Format("{0} {1}", ELSingleton<ApplicationLiveXmlSettings>.Instance.coinConfig.special * 18, ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_DAILY_BONUS_COIN_TEXT));
    		}
    	}
    	else if (aType == LevelType.SpecialVersion2)
    	{
    		if(this.title.Length > 1)
    		{
    			this.title[0].SetActive(false);
    			this.title[1].SetActive(true);
    		}
    		if(this.icon.Length > 1)
    		{
    			this.icon[0].SetActive(false);
    			this.icon[1].SetActive(true);
    		}
    		this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_POP_QUIZ_MESSAGE);
    		if(this.coinText.Length > 1)
    		{
    			// A special value of 1 or less takes the singular label, anything larger the
    			// plural.
    			this.coinText[1].text = string.Format("{0} {1}", ELSingleton<ApplicationLiveXmlSettings>.Instance.coinConfig.special, ELSingleton<ApplicationLiveXmlSettings>.Instance.coinConfig.special <= 1 ? ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_POP_QUIZ_COIN_SINGULAR_TEXT) : ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_POP_QUIZ_COIN_PLURAL_TEXT));
    		}
    	}
    	// Row i puts i+3 between the two localized strings, so the first row shows 3; wordText1
    	// uses the same offset for coins, e.g. row 0 with special 5 gives 15.
    	for (int i = 0; i < this.wordText0.Length; i++)
    	{
    		this.wordText0[i].text = string.Format("{0} {1} {2}", ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_SPECIAL_LEVEL_WORD_TEXT_0), i+3, ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_SPECIAL_LEVEL_WORD_TEXT_1));
    	}
    	for (int i = 0; i < this.wordText1.Length; i++)
    	{
    		this.wordText1[i].text = ((i+3) * ELSingleton<ApplicationLiveXmlSettings>.Instance.coinConfig.special).ToString();
    	}
    	for (int i = 0; i < this.wordText2.Length; i++)
    	{
    		this.wordText2[i].text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_SPECIAL_LEVEL_WORD_TEXT_2);
    	}
    }

	public void Show(float aDelay = 0)
	{
		Invoke("ShowInvoke", aDelay);
	}

	private void ShowInvoke()
	{
		// The delayed trigger is dropped if the panel was disabled in the meantime.
		if(this.isActiveAndEnabled)
		{
			var animator = this.gameObject.GetComponent<Animator>();

			animator.SetTrigger("Show");
		}
	}

	public void Hide(float aDelay = 0)
	{
		Invoke("HideInvoke", aDelay);
	}

	private void HideInvoke()
	{
		if(this.isActiveAndEnabled)
		{
			var animator = this.gameObject.GetComponent<Animator>();

			animator.SetTrigger("Hide");
		}
	}
}
