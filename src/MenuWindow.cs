/*
 * Main menu window. On each show it refreshes which buttons are visible from several managers,
 * loads the Facebook avatar when logged in, updates the quest badge and staggers the buttons'
 * entry animations. Play, cross and the debug stage button set cross mode on the level settings
 * and pass the top level to the ads manager. Only when that call returns false do they continue
 * themselves, into the next level, a thank-you popup or the conference menu. The buttons array is
 * addressed by fixed index: 1 follows Facebook login, 3 the rate-us state, 5 pop quiz, 9 debug and
 * 10 quests.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Facebook.Unity;

public class MenuWindow : ELWindow<MenuWindow>
{
    public Animator mainAnimator;

    public CommonCoinPod coinsPod;
    public ScoreButton coinText;
    public GameObject	coinTarget;

    public Image avatarImage;
    /// <summary>
    /// Caches the downloaded avatar so later shows reuse it instead of downloading it again.
    /// </summary>
    private Texture avatarTexture;
    public GameObject avatarObject;

    public CommonButton[] buttons;

    public MenuLogo logo;

    public GameObject	cwCoinsIcon;
    public Text			cwCoinsText;
    public GameObject   cwButton;

    public ParticleSystem questButtonParticles;

    /// <summary>
    /// True from Start until the first LateUpdate, so only a ShowWindow in that first frame gets
    /// the extra 3.5-second delays.
    /// </summary>
    private bool isFirstRun;
    /// <summary>
    /// Arms Escape: set by one qualifying press and cleared by Start and every ShowWindow.
    /// </summary>
    private bool isDoubleClick;
    private bool isModeClassic;

    public bool IsModeClassic
    {
        get
        {
            return isModeClassic;
        }

        set
        {
            isModeClassic = value;
        }
    }

    /// <summary>
    /// Calls the base Start first. On iPhone X devices it then shifts every button and the avatar
    /// down once by IPHONEX_BUTTON_OFFSET_Y, 60 units.
    /// </summary>
    public void Start()
    {
        base.Start();
        if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.isIPhoneXDevice)
        {
            foreach (CommonButton b in buttons)
            {
                b.transform.localPosition = new Vector3(b.transform.localPosition.x, b.transform.localPosition.y - IPHONEX_BUTTON_OFFSET_Y, b.transform.localPosition.z);
            }
            avatarObject.transform.localPosition = new Vector3(avatarObject.transform.localPosition.x, avatarObject.transform.localPosition.y - IPHONEX_BUTTON_OFFSET_Y, avatarObject.transform.localPosition.z);
        }
        isFirstRun = true;
        isDoubleClick = false;
        isModeClassic = true;
	}

    private static float IPHONEX_BUTTON_OFFSET_Y = 60.0f;
        
	private void Update()
    {
        // escape pressed
        if (Input.GetKeyDown(KeyCode.Escape) && 
            !ELSingleton<ShopPopUp>.Instance.isActiveAndEnabled &&
            !ELSingleton<SettingsPopUp>.Instance.isActiveAndEnabled &&
            !ELSingleton<RateItPopUp>.Instance.isActiveAndEnabled &&
            !ELSingleton<SharePopUp>.Instance.isActiveAndEnabled &&
            !ELSingleton<MessagePopUp>.Instance.isActiveAndEnabled &&
            !ELSingleton<HowToPlayPopUp>.Instance.isActiveAndEnabled &&
            !ELSingleton<QuestPopUp>.Instance.isActiveAndEnabled)
        {
            // The first qualifying press only arms isDoubleClick and the next one quits. Nothing
            // clears the flag over time, so two presses any time apart quit unless ShowWindow ran
            // in between. Presses while any listed popup is open are ignored entirely.
            if (isDoubleClick)
            {
                // exiting application
                Application.Quit();
            }
            isDoubleClick = true;
        }
    }

    private void LateUpdate()
    {
        isFirstRun = false;
    }
    
	public void ShowWindow()
    {
        base.ShowWindow();

        UpdateCWButton();
        
        // Fixed indices: 5 shows only while a pop quiz is available, 1 only while not logged in to
        // Facebook, and 9 only in debug deployments.
        buttons[5].gameObject.SetActive(ELSingleton<PopQuizManager>.Instance.isAvailable);    
        buttons[1].gameObject.SetActive(!(FB.IsInitialized && FB.IsLoggedIn) );    
        buttons[9].gameObject.SetActive(ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debug);        
        
        FBAvatarUpdate();        

        RateUsUpdate();

        // The quest badge refreshes 1.2 seconds after the show, or 4.7 seconds in the first-run
        // frame.
        QuestButtonUpdate(1.2f + (isFirstRun ? 3.5f : 0.0f));
        // Buttons enter 0.1 seconds apart in array order: on a first run button 0 starts at 3.5,
        // button 1 at 3.6; otherwise at 0, 0.1, 0.2 and so on.
        float aDelay = isFirstRun ? 3.5f : 0.0f;
        foreach (CommonButton b in buttons)
        {
            b.Reset();
            b.Show(aDelay);
            aDelay += 0.1f;
        }
        coinText.Reset();

        logo.Show(0.5f);

        // Reopening the menu disarms a pending Escape, so the next press does not quit.
        isDoubleClick = false;
    }

    public void FBAvatarUpdate(bool disconnect = false)
    {
        // Hidden first; the avatar shows again only when logged in, not disconnecting, and a
        // texture is cached or arrives from GetTexture.
        avatarObject.SetActive(false);
        if (FB.IsInitialized && FB.IsLoggedIn && !disconnect)
        {
            if (avatarTexture == null)
            {
                // Each call made while no texture is cached starts a new download coroutine, and
                // the avatar stays hidden until it finishes.
                StartCoroutine(GetTexture());
            }
            else
            {
                avatarObject.SetActive(true);
            }
        }
    }
            
    IEnumerator GetTexture()
    {		        
        // Requests a 200 by 200 square profile picture of the current access token's user from the
        // Facebook Graph API, passing the token string for authorisation.
        UnityWebRequest www = UnityWebRequestTexture.GetTexture("https://graph.facebook.com/" + AccessToken.CurrentAccessToken.UserId + 
                                                                "/picture?type=square" +
                                                                "&width=200" +
                                                                "&height=200" +
                                                                "&access_token=" + AccessToken.CurrentAccessToken.TokenString);
		
        yield return www.SendWebRequest();

        // On failure the error is only logged and the avatar stays hidden; avatarTexture stays
        // null, so a later FBAvatarUpdate downloads again.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {
            avatarTexture = ((DownloadHandlerTexture)www.downloadHandler).texture;
            // The sprite covers the whole texture with a centred pivot and overrides the image's
            // own sprite.
            avatarImage.overrideSprite = Sprite.Create(avatarTexture as Texture2D, new Rect(0, 0, avatarTexture.width, avatarTexture.height), new Vector2(0.5f, 0.5f));
            avatarObject.SetActive(true);
        }
        // Disposed on both paths, after the texture has been read.
        www.Dispose();
    }

    public void FBUpdate(bool disconnect = false)
    {
        // On disconnect button 1 is forced visible and replays its entry animation without
        // consulting the FB state; otherwise it follows the login state as in ShowWindow.
        if (disconnect)
        {
            buttons[1].gameObject.SetActive(true);
            buttons[1].Reset();
            buttons[1].Show();
        }
        else
        {
            buttons[1].gameObject.SetActive(!(FB.IsInitialized && FB.IsLoggedIn));
        }
        FBAvatarUpdate(disconnect);
    }

    public void RateUsUpdate()
    {
        // Refreshes only while the menu is active; ShowWindow calls it again on every show.
        if (isActiveAndEnabled)
        {
            buttons[3].gameObject.SetActive(!ELSingleton<RateUsManager>.Instance.consumed);
        }
    }

    public void PopQuizUpdate()
    {
        if (isActiveAndEnabled)
        {
            buttons[5].gameObject.SetActive(ELSingleton<PopQuizManager>.Instance.isAvailable);
            buttons[5].Reset();
            // The pop quiz button re-enters after 0.5 seconds, or 4.0 in the first-run frame.
            buttons[5].Show(0.5f + (isFirstRun ? 3.5f : 0.0f));
        }
    }

    public void QuestButtonUpdate(float aDelay = 0.0f)
    {
        // Unity looks the method up by name, so renaming QuestButtonUpdateInvoke breaks this call.
        Invoke("QuestButtonUpdateInvoke", aDelay);
    }

    private void QuestButtonUpdateInvoke()
    {
        // With ready quests button 10 shows their count and the particles play; with none the text
        // is emptied and the particles are stopped and cleared.
        if (ELSingleton<QuestManager>.Instance.GetActiveAndReadyCount() > 0)
        {
            buttons[10].Text = ELSingleton<QuestManager>.Instance.GetActiveAndReadyCount().ToString();
            questButtonParticles.Play();
        }
        else
        {
            buttons[10].Text = "";
            questButtonParticles.Stop();
            questButtonParticles.Clear();
        }
    }

    public void SettingButton()
    {
        ELSingleton<SettingsPopUp>.Instance.ShowPopUp();
    }

        public void ShopButton()
        {
            ELSingleton<ShopPopUp>.Instance.ShowPopUp();
        }

        public void RateButton()
    {
        ELSingleton<RateItPopUp>.Instance.ShowPopUp();
    }

        public void ShareButton()
        {
            ELSingleton<SharePopUp>.Instance.ShowPopUp();
        }

        public void PlayButton()
    {
        // Play forces classic mode before the ad check, so PlayButtonExecute takes the classic
        // branch.
        ELSingleton<ApplicationLevelsSettings>.Instance.SetCrossMode(false);
        LevelInfo aLevelInfo = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetTopLevel();
        if (!ELSingleton<AdsManager>.Instance.ShowInterstitialAdAtPlay(aLevelInfo.currentWorld, aLevelInfo.currentLevelPack, aLevelInfo.currentLevel))
        {
            PlayButtonExecute();
        }	        
    }

    public void CrossButton()
    {
        // Acts only when the static CrossyButton state is ACTIVE or ACTIVE_NEW; any other state
        // ignores the tap.
        if (CrossyButton.state == CrossyButtonState.ACTIVE || CrossyButton.state == CrossyButtonState.ACTIVE_NEW)
        {
            ELSingleton<ApplicationLevelsSettings>.Instance.SetCrossMode(true);
            LevelInfo aLevelInfo = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetTopLevel();
            if (!ELSingleton<AdsManager>.Instance.ShowInterstitialAdAtPlay(aLevelInfo.currentWorld, aLevelInfo.currentLevelPack, aLevelInfo.currentLevel))
            {
                PlayButtonExecute();
            }
        }
    }

    public void CrossButtonStage()
    {
        // Debug-only path: the same ad check as CrossButton, but when no ad is shown it goes
        // straight to the conference menu instead of the next level.
        if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debug)
        {
            ELSingleton<ApplicationLevelsSettings>.Instance.SetCrossMode(true);
            LevelInfo aLevelInfo = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetTopLevel();
            if (!ELSingleton<AdsManager>.Instance.ShowInterstitialAdAtPlay(aLevelInfo.currentWorld, aLevelInfo.currentLevelPack, aLevelInfo.currentLevel))
            {                
                ELSingleton<ApplicationController>.Instance.ShowConferenceMenuAfterMenu();
            }
        }
    }

    public void PlayButtonExecute()
    {
        // In cross mode, running out of levels shows the thank-you popup; in classic mode it opens
        // the conference menu. IsModeClassic ends false only when a cross-mode level actually
        // starts.
        if (ELSingleton<ApplicationLevelsSettings>.Instance.IsCrossMode())
        {
            if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.SetNextLevelInWorlds()) {
                ELSingleton<ApplicationController>.Instance.ShowGameAfterMenu();
                IsModeClassic = false;
            }
            else
            {
                ELSingleton<ThankYouPopUp>.Instance.ShowPopUp();
                IsModeClassic = true;
            }            
        }
        else
        {
            // just playing the game as usual
            if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.SetNextLevelInWorlds())
            {                
                ELSingleton<ApplicationController>.Instance.ShowGameAfterMenu();
                IsModeClassic = true;
            }
            else
            {                
                ELSingleton<ApplicationController>.Instance.ShowConferenceMenuAfterMenu();
                IsModeClassic = true;
            }
        }

        // Settings are saved after every branch, including the thank-you case.
        ELSingleton<ApplicationSettings>.Instance.Save();
    }

    public void PopQuizButton()
    {
        ELSingleton<ApplicationLevelsSettings>.Instance.SetCrossMode(false);
        // Order matters: the daily level is built into the level set before the pop quiz level is
        // selected and the game shown; the quiz is consumed last.
        ELSingleton<ApplicationLevelsSettings>.Instance.SetupDailyLevel(ELSingleton<ApplicationLevelsSettings>.Instance.levelSet);
        ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.SetCurrentLevel(LevelSet.popQuizLevel);
        ELSingleton<ApplicationController>.Instance.ShowGameAfterMenu();
        ELSingleton<PopQuizManager>.Instance.Consume();
    }

    public void FBButton()
    {
        ELSingleton<FBPopUp>.Instance.ShowPopUp();
    }

    public void UpdateCWButton()
    {
        // The button follows IsActive, while the coin icon and the "+price" text show only until
        // the slot is consumed.
        cwButton.SetActive(ELSingleton<CrossPromotionManager>.Instance.IsActive(CrossPromotionSlot.CROSS_PROMOTION_SLOT_MENU));        
        cwCoinsIcon.SetActive(!ELSingleton<CrossPromotionManager>.Instance.IsConsumed(CrossPromotionSlot.CROSS_PROMOTION_SLOT_MENU));
        cwCoinsText.text = "+" + ELSingleton<CrossPromotionManager>.Instance.GetPrice(CrossPromotionSlot.CROSS_PROMOTION_SLOT_MENU).ToString();
        cwCoinsText.gameObject.SetActive(!ELSingleton<CrossPromotionManager>.Instance.IsConsumed(CrossPromotionSlot.CROSS_PROMOTION_SLOT_MENU));
    }

    public void CWButton()
    {
        // Refreshing right after consuming makes the icon and text reflect the new consumed state
        // at once.
        ELSingleton<CrossPromotionManager>.Instance.ConsumeAction(CrossPromotionSlot.CROSS_PROMOTION_SLOT_MENU);
        UpdateCWButton();
    }

    public void QuestButton()
    {
        ELSingleton<QuestPopUp>.Instance.ShowPopUp();
    }
}
