/*
 * Drives one row of the quest list. Set copies a QuestManager.Quest into the row's sprites, texts,
 * progress bar and buttons. AwardButton either claims the reward and starts the Animator's "Claim"
 * trigger, or closes the quest popup and sends the player to whatever advances that quest.
 * AnimationSwitchRound shows the next round number only while the quest is flagged isRoundUpdate,
 * and AnimationSwitchEnded re-enables the button and redraws the row. Every handler reads the
 * quest stored by Set, so Set has to run before any of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestItem : MonoBehaviour {
    /// <summary>
    /// This is a static field, so changing it changes the value for every QuestItem.
    /// </summary>
    public static float LEVEL_ITEM_HEIGHT = 171f;
    
    public Sprite barActiveSprite, barInactiveSprite;
    public Sprite[] nameSprite;
    
    public Sprite mainButtonPlaySprite, mainButtonClaimSprite; 

    public Material descriptionActiveMaterial, descriptionInactiveMaterial;
    
    public Image barImage, nameImage;
    public CommonRayPod rayPod;

    public Image coinsImage;
    public Text coinsText, awardText;
    
    public Text descriptionText;
    public Image progressBarImage;
    public Image progressFillImage;
    public Text progressText;
    
    public Text extraText;
    
	public Text roundNameText;
	public Text roundNumberText;
	
	public CommonButton mainButton;
    public CommonButton increaseStageButton;
	
	/// <summary>
	/// Stays null until Set runs; only AnimationSwitchRound checks it for null.
	/// </summary>
	private QuestManager.Quest quest;

    public QuestManager.Quest Quest {
        get {
            return quest;
        }
    }
	
	/// <summary>
	/// Clears any Claim trigger left over from a previous claim before replaying Init, so that
	/// trigger cannot fire on the reused row.
	/// </summary>
	public void Reset() {
		Animator animator = gameObject.GetComponent<Animator>();
        animator.ResetTrigger("Claim");
		animator.Play("Init");
	}
	
	public void Set(QuestManager.Quest aQuest) {		
		quest = aQuest;
	
		if (aQuest.isReady) {
			barImage.sprite = barActiveSprite;
		} else {
			barImage.sprite = barInactiveSprite;
		}
		
		// The modulo wraps quest types past the sprite count; for example, type 7 with 5 sprites
		// picks sprite 2.
		nameImage.sprite = nameSprite[(int)aQuest.type % nameSprite.Length];
		
        if (aQuest.isReady) {
            if (!rayPod.isActiveAndEnabled) {
                rayPod.gameObject.SetActive(true);
            }
        } else {
            rayPod.gameObject.SetActive(false);
        }

        coinsText.text = QuestManager.Instance.GetConfigCoins(aQuest.type).ToString();
        awardText.text = LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_QUEST_MENU_AWARD);

        if (aQuest.isReady) {
			descriptionText.material = descriptionActiveMaterial;
		} else {
			descriptionText.material = descriptionInactiveMaterial;
		}
		
		// The text key is the base description constant plus the quest type number, and the goal
		// fills the format placeholder.
		descriptionText.text = string.Format(LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_QUEST_DESCRIPTION + (int) aQuest.type), aQuest.goal);

		progressBarImage.gameObject.SetActive(true);
		progressFillImage.gameObject.SetActive(true);
		// A goal of zero or less shows an empty bar instead of dividing by zero; for example,
		// value 3 with goal 12 fills 0.25.
		progressFillImage.fillAmount = quest.goal <= 0 ? 0f : quest.value * 1f / quest.goal;
		
		progressText.gameObject.SetActive(true);
		progressText.text = aQuest.value + "/" + aQuest.goal;
		
		roundNameText.text = LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_QUEST_MENU_ROUND);
        
        // The expiry date is shown only for an unfinished HighTwentyFives quest.
        if (!aQuest.isReady && aQuest.type == QuestManager.QuestType.HighTwentyFives) {
            extraText.text = string.Format(LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_QUEST_MENU_EXPIRES), QuestManager.Instance.HighTwentyFivesDateEnd);
        } else {
            extraText.text = string.Empty;
        }
		
		// While a round change is pending, the old number stays until AnimationSwitchRound writes
		// it. The round shown is awarded + 1, so awarded 2 shows round 3.
		if (!aQuest.isRoundUpdate) {
			roundNumberText.text = (aQuest.awarded + 1).ToString();
		}

        // A ready quest gets the Claim sprite. Crossroads with an UNACTIVE Crossy button hides the
        // button, and every other case gets the Play sprite.
        if (aQuest.isReady) {
			mainButton.gameObject.SetActive(true);
			mainButton.Show(0f, !mainButton.isActiveAndEnabled);
			mainButton.button.GetComponent<Image>().sprite = mainButtonClaimSprite;
		} else if (aQuest.type == QuestManager.QuestType.Crossroads && CrossyButton.state == CrossyButtonState.UNACTIVE) {
            mainButton.gameObject.SetActive(false);
        } else {
            mainButton.gameObject.SetActive(true);
            mainButton.Show(0f, !mainButton.isActiveAndEnabled);
            mainButton.button.GetComponent<Image>().sprite = mainButtonPlaySprite;
        }
        
        // Dims the name and description to 40% opacity while Crossroads is unavailable, and
        // gives them full opacity otherwise.
        float alpha = (aQuest.type == QuestManager.QuestType.Crossroads && CrossyButton.state == CrossyButtonState.UNACTIVE) ? 0.4f : 1f;
        Color color = nameImage.color;
        color.a = alpha;
        nameImage.color = color;
        color = descriptionText.color;
        color.a = alpha;
        descriptionText.color = color;

        if (ApplicationSettings.Instance.deploymentSettings.debug) {
            increaseStageButton.Show(0f, !increaseStageButton.isActiveAndEnabled);
            // The step is goal / 6 in integer division, with a minimum of 1: goal 30 gives 5, goal
            // 10 gives 1. The lines after it list the quest's raw fields.
            increaseStageButton.Text = "Stage +" + ((aQuest.goal / 6) > 1 ? aQuest.goal / 6 : 1) + "\n" + aQuest.type + "\n\nv:" + aQuest.value + "\ng:" + aQuest.goal + "\na:" + aQuest.awarded + "\nir:" + aQuest.isReady + "\nia:" + aQuest.isActive + "\nip:" + aQuest.isPriority + "\nin:" + aQuest.isNotified;
            increaseStageButton.gameObject.SetActive(true);
        } else {
            increaseStageButton.gameObject.SetActive(false);
        }
	}

    public void AwardButton() {
        // Takes the claim branch when QuestManager.Award returns true; otherwise it routes the
        // player onward.
        if (QuestManager.Instance.Award(quest.type)) {
            int coins = QuestManager.Instance.GetConfigCoins(quest.type);
            if (coins > 0) {
                CoinsManager.Instance.AddCoins(coins);
                // CoinsManager gets the full amount. At most 50 coins fly to the counter, and the
                // rest goes straight to the counter text; for example, 120 coins adds 70 at once
                // and flies 50.
                MenuWindow.Instance.coinText.AddCoins(coins > 50 ? coins - 50 : 0);
                MenuWindow.Instance.coinsPod.ReleaseCoinsRadial(coins > 50 ? 50 : coins, gameObject.transform.position, MenuWindow.Instance.coinTarget.transform.position, 1.0f, 1.2f, 1.2f, true, 0f);
            }
            // The button stays disabled until AnimationSwitchEnded enables it again.
            mainButton.Disable();
            Animator animator = gameObject.GetComponent<Animator>();
            animator.SetTrigger("Claim");
        } else {
            QuestPopUp.Instance.HidePopUp(0f);
            
            // Checked in order: the FB popup, the rating popup, Crossroads while the Crossy button
            // is active, then TheGraduate to play. Any other quest goes to play in classic mode
            // and to the cross button otherwise.
            if (quest.type == QuestManager.QuestType.SocialButterfly) {
                FBPopUp.Instance.ShowPopUp(0.5f);
            } else if (quest.type == QuestManager.QuestType.GoodVibes) {
                RateItPopUp.Instance.ShowPopUp(0.5f);
            } else if (quest.type == QuestManager.QuestType.Crossroads && (CrossyButton.state == CrossyButtonState.ACTIVE || CrossyButton.state == CrossyButtonState.ACTIVE_NEW)) {
                MenuWindow.Instance.CrossButton();
            } else if (quest.type == QuestManager.QuestType.TheGraduate) {
                MenuWindow.Instance.PlayButton();
            } else if (MenuWindow.Instance.IsModeClassic) {
                MenuWindow.Instance.PlayButton();
            } else {
                MenuWindow.Instance.CrossButton();
            }
        }

        // Runs after both branches, so the popup rebuilds even when it was just hidden.
        QuestPopUp.Instance.Setup();
    }

    public void IncreaseStageButton() {
        // Uses the same step as the debug label, then redraws the row with the new values.
        QuestManager.Instance.Increase(quest.type, ((quest.goal / 6) > 1 ? quest.goal / 6 : 1));
        Set(quest);
    }

    public void AnimationSwitchRound() {
		// Writes the new round number only once per change, because the flag is cleared right
		// after.
		if (quest != null && quest.isRoundUpdate) {
			roundNumberText.text = (quest.awarded + 1).ToString();
		}
		
		if (quest != null) {
			quest.isRoundUpdate = false;
		}
	}
	
    public void AnimationSwitchEnded() {
		mainButton.Enable(0f);
		// Redraws the row after the claim animation, so the bar, texts and button sprite show the
		// quest's current state.
		Set(quest);
	}
}
