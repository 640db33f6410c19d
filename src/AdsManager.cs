using System.Collections.Generic;
using UnityEngine;

public class AdsManager: ELSingleton<AdsManager>
{
    private enum InterstitialAdType
    {
        Play,
        Next,
    }

    private enum RewardedVideoAdType
    {
        Hint,
        DailyBonus,
        Coins,
    }

    public string ironSourceIOSAppKey;
    public string ironSourceAndroidAppKey;

    private bool isTurnedOn;
    private bool isPlayAvailable;

    private int dailyBonusAttempts;

    private string dateNow;
    private string dateInterstitialAdAtPlayLast;
    private string dateRewardedVideoAtHintLast;
    private string dateRewardedVideoAtCoinsLast;

    private bool isRewardedVideoAdLoaded;
    private bool isRewardedVideoAdClosed;
    private bool isRewardedVideoAdRewarded;
    private AdsManager.RewardedVideoAdType rewardedVideoAdType;

    private bool isInterstitialAdLoaded;
    private AdsManager.InterstitialAdType interstitialAdType;

    private bool isOfferWallLoaded;

    public bool IsTurnedOn
    {
        get
        {
            return this.isTurnedOn;
        }

        set
        {
            this.isTurnedOn = value;
        }
    }

    public int DailyBonusAttempts
    {

        set
        {
            this.dailyBonusAttempts = value;
        }
    }

    public string DateInterstitialAdAtPlayLast
    {
        get
        {
            return this.dateInterstitialAdAtPlayLast;
        }

        set
        {
            this.dateInterstitialAdAtPlayLast = value;
        }
    }

    public string DateRewardedVideoAtHintLast
    {
        get
        {
            return this.dateRewardedVideoAtHintLast;
        }

        set
        {
            this.dateRewardedVideoAtHintLast = value;
        }
    }

    public string DateRewardedVideoAtCoinsLast
    {
        get
        {
            return this.dateRewardedVideoAtCoinsLast;
        }

        set
        {
            this.dateRewardedVideoAtCoinsLast = value;
        }
    }

    // Unity Methods

    private void RewardedVideoAdOpenedEvent()
    {
    }

    private void RewardedVideoAdClosedEvent()
    {
        if (this.rewardedVideoAdType == AdsManager.RewardedVideoAdType.Hint)
        {
            this.isRewardedVideoAdClosed = true;

            if (this.isRewardedVideoAdRewarded)
            {
                ELSingleton<GameWindow>.Instance.HintRewardedVideoButtonExecute(1);
            }

            ELSingleton<AudioManager>.Instance.ResumeMusic();
        }
        else if (this.rewardedVideoAdType == AdsManager.RewardedVideoAdType.DailyBonus)
        {
            this.isRewardedVideoAdClosed = true;

            if (this.isRewardedVideoAdRewarded)
            {
                ELSingleton<GameWindow>.Instance.RestartRewardedVideoButtonExecute(1);
            }

            ELSingleton<AudioManager>.Instance.ResumeMusic();
        }
        else if (this.rewardedVideoAdType == AdsManager.RewardedVideoAdType.Coins)
        {
            this.isRewardedVideoAdClosed = true;

            if (this.isRewardedVideoAdRewarded)
            {
                ELSingleton<GameWindow>.Instance.CoinsRewardedVideoButtonExecute(1);
            }

            ELSingleton<AudioManager>.Instance.ResumeMusic();
        }
    }

    private void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        this.isRewardedVideoAdLoaded = available;
    }

    private void RewardedVideoAdStartedEvent()
    {
    }

    private void RewardedVideoAdEndedEvent()
    {
        // AppsFlyer
        ELSingleton<AnalyticsManager>.Instance.AppsFlyerEvent("ad_watched");
        Dictionary<string, string> keyToValue = new Dictionary<string, string>();
        keyToValue.Add("af_adrev_ad_type", "rewarded video");
        ELSingleton<AnalyticsManager>.Instance.AppsFlyerEvent("af_ad_view", keyToValue);
    }

    private void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        if (this.rewardedVideoAdType == AdsManager.RewardedVideoAdType.Hint)
        {
            this.isRewardedVideoAdRewarded = true;

            if (isRewardedVideoAdClosed)
            {
                ELSingleton<GameWindow>.Instance.HintRewardedVideoButtonExecute();
            }
        }
        else if (this.rewardedVideoAdType == AdsManager.RewardedVideoAdType.DailyBonus)
        {
            this.isRewardedVideoAdRewarded = true;

            if (isRewardedVideoAdClosed)
            {
                ELSingleton<GameWindow>.Instance.RestartRewardedVideoButtonExecute();
            }
        }
        else if (this.rewardedVideoAdType == AdsManager.RewardedVideoAdType.Coins)
        {
            this.isRewardedVideoAdRewarded = true;

            if (isRewardedVideoAdClosed)
            {
                ELSingleton<GameWindow>.Instance.CoinsRewardedVideoButtonExecute();
            }
        }
    }

    private void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        if (this.rewardedVideoAdType == AdsManager.RewardedVideoAdType.Hint)
        {
            ELSingleton<AudioManager>.Instance.ResumeMusic();
        }
        else if (this.rewardedVideoAdType == AdsManager.RewardedVideoAdType.DailyBonus)
        {
            ELSingleton<AudioManager>.Instance.ResumeMusic();
        }
        else if (this.rewardedVideoAdType == AdsManager.RewardedVideoAdType.Coins)
        {
            ELSingleton<AudioManager>.Instance.ResumeMusic();
        }
    }

    private void RewardedVideoAdClickedEvent(IronSourcePlacement placement)
    {
        Dictionary<string, string> keyToValue = new Dictionary<string, string>();
        keyToValue.Add("af_adrev_ad_type", "rewarded video");
        ELSingleton<AnalyticsManager>.Instance.AppsFlyerEvent("af_ad_click", keyToValue);
    }

    private void InterstitialAdLoadFailedEvent(IronSourceError error)
    {
    }

    private void InterstitialAdShowSucceededEvent()
    {
        // AppsFlyer
        ELSingleton<AnalyticsManager>.Instance.AppsFlyerEvent("ad_watched");
        Dictionary<string, string> keyToValue = new Dictionary<string, string>();
        keyToValue.Add("af_adrev_ad_type", "interstitial");
        ELSingleton<AnalyticsManager>.Instance.AppsFlyerEvent("af_ad_view", keyToValue);
    }

    private void InterstitialAdShowFailedEvent(IronSourceError error)
    {
        if (this.interstitialAdType == AdsManager.InterstitialAdType.Play)
        {
            ELSingleton<MenuWindow>.Instance.PlayButtonExecute();
        }
        else if (this.interstitialAdType == AdsManager.InterstitialAdType.Next)
        {
            ELSingleton<AudioManager>.Instance.ResumeMusic();
            ELSingleton<GameWindow>.Instance.LevelSuccessPopUpNextButtonExecute(false);
        }
    }

    private void InterstitialAdClickedEvent()
    {
        Dictionary<string, string> keyToValue = new Dictionary<string, string>();
        keyToValue.Add("af_adrev_ad_type", "interstitial");
        ELSingleton<AnalyticsManager>.Instance.AppsFlyerEvent("af_ad_click", keyToValue);
    }

    private void InterstitialAdClosedEvent()
    {
        if (this.interstitialAdType == AdsManager.InterstitialAdType.Play)
        {
            ELSingleton<MenuWindow>.Instance.PlayButtonExecute();
        }
        else if (this.interstitialAdType == AdsManager.InterstitialAdType.Next)
        {
            ELSingleton<AudioManager>.Instance.ResumeMusic();
            ELSingleton<GameWindow>.Instance.LevelSuccessPopUpNextButtonExecute(true);
        }
    }

    private void InterstitialAdReadyEvent()
    {
        this.isInterstitialAdLoaded = true;
    }

    private void InterstitialAdOpenedEvent()
    {
    }

    private void OfferwallAvailableEvent(bool canShowOfferwall)
    {
        this.isOfferWallLoaded = canShowOfferwall;
    }

    private void OfferwallOpenedEvent()
    {
    }

    private void OfferwallShowFailedEvent(IronSourceError error)
    {
        ELSingleton<AudioManager>.Instance.ResumeMusic();
    }

    private void OfferwallAdCreditedEvent(Dictionary<string, object> dict)
    {
        if (dict != null)
        {
            object creditsObj = dict["credits"];

            if (creditsObj != null)
            {
                int creditsValue = 0;
                bool isParseSuccess = int.TryParse(creditsObj.ToString(), out creditsValue);

                if (isParseSuccess && creditsValue > 0)
                {
                    ELSingleton<CoinsManager>.Instance.AddCoins(creditsValue);

                    if (ELSingleton<MenuWindow>.Instance.isActiveAndEnabled)
                    {
                        ELSingleton<MenuWindow>.Instance.coinText.AddCoins((creditsValue > 50) ? (creditsValue - 50) : 0);
                        ELSingleton<MenuWindow>.Instance.coinsPod.ReleaseCoinsRadial((creditsValue > 50) ? 50 : creditsValue, ELSingleton<MenuWindow>.Instance.transform.position, ELSingleton<MenuWindow>.Instance.coinTarget.transform.position, 1, 1.2f, 1.2f, false, 0.0f);
                    }

                    if (ELSingleton<GameWindow>.Instance.isActiveAndEnabled)
                    {
                        ELSingleton<GameWindow>.Instance.scoreButton.AddCoins((creditsValue > 50) ? (creditsValue - 50) : 0);
                        ELSingleton<GameWindow>.Instance.coinPod.ReleaseCoinsRadial((creditsValue > 50) ? 50 : creditsValue, ELSingleton<GameWindow>.Instance.transform.position, ELSingleton<GameWindow>.Instance.scoreButton.coinTarget.transform.position, 1, 1.2f, 1.2f, false, 0.0f);
                    }

                    if (ELSingleton<ConferenceWindow>.Instance.isActiveAndEnabled)
                    {
                        ELSingleton<ConferenceWindow>.Instance.coinText.AddCoins((creditsValue > 50) ? (creditsValue - 50) : 0);
                        ELSingleton<ConferenceWindow>.Instance.coinsPod.ReleaseCoinsRadial((creditsValue > 50) ? 50 : creditsValue, ELSingleton<ConferenceWindow>.Instance.transform.position, ELSingleton<ConferenceWindow>.Instance.coinTarget.transform.position, 1, 1.2f, 1.2f, false, 0.0f);
                    }

                    if (ELSingleton<LevelWindow>.Instance.isActiveAndEnabled)
                    {
                        ELSingleton<LevelWindow>.Instance.coinText.AddCoins((creditsValue > 50) ? (creditsValue - 50) : 0);
                        ELSingleton<LevelWindow>.Instance.coinsPod.ReleaseCoinsRadial((creditsValue > 50) ? 50 : creditsValue, ELSingleton<LevelWindow>.Instance.transform.position, ELSingleton<LevelWindow>.Instance.coinTarget.transform.position, 1, 1.2f, 1.2f, false, 0.0f);
                    }

                    ELSingleton<MessagePopUp>.Instance.ShowPopUp(ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_MENU_OFFER_WALL_COMPLETED));
                }
            }
        }
    }

    private void GetOfferwallCreditsFailedEvent(IronSourceError error)
    {
    }

    private void OfferwallClosedEvent()
    {
        ELSingleton<AudioManager>.Instance.ResumeMusic();
    }

    private void OnApplicationPause(bool isPaused)
    {
        IronSource.Agent.onApplicationPause(isPaused);
    }

    private void OnEnable()
    {
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
    }

    // Awake
    private void Awake()
    {
        this.isTurnedOn = true;
        this.isPlayAvailable = true;

        this.dailyBonusAttempts = 0;

        this.dateNow = System.DateTime.Now.ToString("yyyy/MM/dd");
        this.dateInterstitialAdAtPlayLast = string.Empty;
        this.dateRewardedVideoAtHintLast = string.Empty;
        this.dateRewardedVideoAtCoinsLast = string.Empty;

        this.isRewardedVideoAdLoaded = false;
        this.isRewardedVideoAdClosed = false;
        this.isRewardedVideoAdRewarded = false;
        this.rewardedVideoAdType = AdsManager.RewardedVideoAdType.Hint;

        this.isInterstitialAdLoaded = false;
        this.interstitialAdType = AdsManager.InterstitialAdType.Play;

        this.isOfferWallLoaded = false;
    }

    // Use this for initialization
    void Start()
    {
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onRewardedVideoAdClickedEvent += RewardedVideoAdClickedEvent;

        IronSourceConfig.Instance.setClientSideCallbacks(true);

        IronSource.Agent.shouldTrackNetworkState(true);

#if UNITY_ANDROID
        IronSource.Agent.init(this.ironSourceAndroidAppKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);
#elif UNITY_IPHONE
		IronSource.Agent.init(this.ironSourceIOSAppKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);
#endif

        IronSource.Agent.loadInterstitial();

        if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debug)
        {
            IronSource.Agent.validateIntegration();
        }
    }

    // Methods

    public bool ShowRewardedVideoAdAtHint(int aWorldIndex, int aPackIndex, int aLevelIndex, bool aIsExecute = false)
    {
        int worldIndex = ELSingleton<ApplicationLiveXmlSettings>.Instance.rewardedVideoHintConfig.world - 1;
        int packIndex = ELSingleton<ApplicationLiveXmlSettings>.Instance.rewardedVideoHintConfig.pack - 1;
        int levelIndex = ELSingleton<ApplicationLiveXmlSettings>.Instance.rewardedVideoHintConfig.level - 1;

        if (this.isRewardedVideoAdLoaded && !string.Equals(this.dateNow, this.dateRewardedVideoAtHintLast))
        {
            if (aWorldIndex > worldIndex ||
                (aWorldIndex == worldIndex && aPackIndex > packIndex) ||
                (aWorldIndex == worldIndex && aPackIndex == packIndex && aLevelIndex >= levelIndex))
            {
                if (aIsExecute)
                {
                    this.dateRewardedVideoAtHintLast = this.dateNow;

                    this.isRewardedVideoAdClosed = false;
                    this.isRewardedVideoAdRewarded = false;
                    this.rewardedVideoAdType = AdsManager.RewardedVideoAdType.Hint;

                    ELSingleton<AudioManager>.Instance.PauseMusic();

                    IronSource.Agent.showRewardedVideo();

                    ELSingleton<ApplicationSettings>.Instance.Save(false);
                }

                return true;
            }
        }

        return false;
    }

    public bool ShowRewardedVideoAdAtDailyBonus(bool aIsExecute = false)
    {
        int attempts = ELSingleton<ApplicationLiveXmlSettings>.Instance.rewardedVideoDailyBonusConfig.attempts;

        if (this.isRewardedVideoAdLoaded && this.dailyBonusAttempts < attempts)
        {
            if (aIsExecute)
            {
                this.isRewardedVideoAdClosed = false;
                this.isRewardedVideoAdRewarded = false;
                this.rewardedVideoAdType = AdsManager.RewardedVideoAdType.DailyBonus;

                ELSingleton<AudioManager>.Instance.PauseMusic();

                IronSource.Agent.showRewardedVideo();

                this.dailyBonusAttempts += 1;
            }

            return true;
        }

        return false;
    }

    public bool ShowRewardedVideoAdAtCoins(bool aIsExecute)
    {
        if (this.isRewardedVideoAdLoaded && !string.Equals(this.dateNow, this.dateRewardedVideoAtCoinsLast))
        {
            if (aIsExecute)
            {
                this.dateRewardedVideoAtCoinsLast = this.dateNow;

                this.isRewardedVideoAdClosed = false;
                this.isRewardedVideoAdRewarded = false;
                this.rewardedVideoAdType = AdsManager.RewardedVideoAdType.Coins;

                ELSingleton<AudioManager>.Instance.PauseMusic();

                IronSource.Agent.showRewardedVideo();

                ELSingleton<ApplicationSettings>.Instance.Save(false);
            }

            return true;
        }

        return false;
    }

    public void CheckInterstitalAd()
    {
        if (this.isTurnedOn && !this.isInterstitialAdLoaded)
        {
            IronSource.Agent.loadInterstitial();
        }
    }

    public bool ShowInterstitialAdAtPlay(int aWorldIndex, int aPackIndex, int aLevelIndex)
    {
        int worldIndex = ELSingleton<ApplicationLiveXmlSettings>.Instance.adsPlayConfig.world - 1;
        int packIndex = ELSingleton<ApplicationLiveXmlSettings>.Instance.adsPlayConfig.pack - 1;
        int levelIndex = ELSingleton<ApplicationLiveXmlSettings>.Instance.adsPlayConfig.level - 1;

        if (this.isTurnedOn && this.isPlayAvailable && this.isInterstitialAdLoaded &&
            !string.Equals(this.dateNow, this.dateInterstitialAdAtPlayLast))
        {
            if (aWorldIndex > worldIndex ||
                (aWorldIndex == worldIndex && aPackIndex > packIndex) ||
                (aWorldIndex == worldIndex && aPackIndex == packIndex && aLevelIndex >= levelIndex))
            {
                this.isPlayAvailable = false;

                this.dateInterstitialAdAtPlayLast = this.dateNow;
                this.interstitialAdType = AdsManager.InterstitialAdType.Play;

                this.isInterstitialAdLoaded = false;

                ELSingleton<AudioManager>.Instance.PauseMusic();

                IronSource.Agent.showInterstitial();

                ELSingleton<ApplicationSettings>.Instance.Save(false);

                return true;
            }
        }

        this.isPlayAvailable = false;

        return false;
    }

    public bool ShowInterstitialAdAtNext(LevelType aType, int aWorldIndex, int aPackIndex, int aLevelIndex)
    {
        bool isTrigger = false;

        for (int i = 0; i < ELSingleton<ApplicationLiveXmlSettings>.Instance.adsNextConfig.trigger.Count; i++)
        {
            ApplicationLiveXmlSettings.AdsNextType currentAdsNextType = ELSingleton<ApplicationLiveXmlSettings>.Instance.adsNextConfig.trigger[i].type;
            int worldIndex = ELSingleton<ApplicationLiveXmlSettings>.Instance.adsNextConfig.trigger[i].world;
            int packIndex = ELSingleton<ApplicationLiveXmlSettings>.Instance.adsNextConfig.trigger[i].pack;
            int levelIndex = ELSingleton<ApplicationLiveXmlSettings>.Instance.adsNextConfig.trigger[i].level;

            if ((aType == LevelType.Normal && currentAdsNextType == ApplicationLiveXmlSettings.AdsNextType.Classic) ||
                (aType == LevelType.Crossword && currentAdsNextType == ApplicationLiveXmlSettings.AdsNextType.Crossy) ||
                ((aType == LevelType.Normal || aType == LevelType.Crossword) && currentAdsNextType == ApplicationLiveXmlSettings.AdsNextType.All))
            {
                if (worldIndex == -1 || worldIndex - 1 == aWorldIndex)
                {
                    if (packIndex == -1 || packIndex - 1 == aPackIndex)
                    {
                        if (levelIndex == -1 || levelIndex - 1 == aLevelIndex)
                        {
                            isTrigger = true;

                            break;
                        }
                    }
                }
            }
        }

        if (this.isTurnedOn && this.isInterstitialAdLoaded && isTrigger)
        {
            this.interstitialAdType = AdsManager.InterstitialAdType.Next;

            this.isInterstitialAdLoaded = false;

            ELSingleton<AudioManager>.Instance.PauseMusic();

            IronSource.Agent.showInterstitial();

            return true;
        }

        return false;
    }

    public void CheckOfferWallCoins()
    {
    }

    public bool ShowOfferWallAtShop(bool aIsExecute)
    {
        if (this.isOfferWallLoaded)
        {
            if (aIsExecute)
            {
                ELSingleton<AudioManager>.Instance.PauseMusic();

                IronSource.Agent.showOfferwall();
            }

            return true;
        }

        return false;
    }

    public void TurnOff()
    {
        this.isTurnedOn = false;

        ELSingleton<ApplicationSettings>.Instance.Save(false);
    }
}
