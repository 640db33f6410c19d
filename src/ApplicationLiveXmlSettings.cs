/*
 * Turns a loaded XML document into typed game settings: LoadSettingsCompleted reads fixed XPath
 * locations under /live_application through the inherited XPathed helpers and ElementCount, fills
 * public structs, and appends one list entry per repeated element. Manager setup calls for
 * purchasing, diplomas, tutorials, quests and hints are placed between the parsing steps, each
 * after particular sections are filled, so moving one earlier would run it before those sections
 * exist. The *Version helpers read the same way from a store-specific subtree chosen by
 * ApplicationSettings.shopVersion, and cross-promotion entries are loaded through them.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ApplicationLiveXmlSettings : ELXmlConfig<ApplicationLiveXmlSettings>
{
    /// <summary>
    /// Groups held as structs are changed in place through these fields; a copy of one taken
    /// elsewhere is a snapshot that does not follow later assignments here.
    /// </summary>
    public PopQuizSettings popQuizConfig;

    public RateItSettings rateItConfig;

    public ShareSettings shareConfig;    

    /// <summary>
    /// Lists start empty and LoadSettingsCompleted only appends to them and never clears them, so
    /// each call adds another full set of entries.
    /// </summary>
    public List<Iap> iaps = new List<Iap>();

    public PointsValueConfig pointsValueConfig;

    public CoinConfig coinConfig;

    public CoinsValueConfig coinsValueConfig;

    public List<DiplomaConfig> diplomaConfigs = new List<DiplomaConfig>();

    public AdsPlayConfig adsPlayConfig;

    public AdsNextConfig adsNextConfig;

    public RemoveAdsConfig removeAdsConfig;

    public RewardedVideoHintConfig rewardedVideoHintConfig;

    public RewardedVideoDailyBonusConfig rewardedVideoDailyBonusConfig;

    public RewardedVideoCoinsConfig rewardedVideoCoinsConfig;

    public UrlSettings urlConfig;

    public List<TutorialConfig> tutorialConfigs = new List<TutorialConfig>();

    public List<CoinsInLevelsConfig> coinsInLevelsConfig = new List<CoinsInLevelsConfig>();

    public List<CrossPromotionConfig> crossPromotionConfig = new List<CrossPromotionConfig>();

    public List<QuestConfig> questConfig = new List<QuestConfig>();

    public List<NotificationConfig> notificationConfigs = new List<NotificationConfig>();

    public List<HintConfig> hintConfig = new List<HintConfig>();

    /// <summary>
    /// Sections are parsed in a fixed order, and that order matters wherever a manager call or the
    /// base completion step sits between two sections.
    /// </summary>
    public override void LoadSettingsCompleted()
    {
        popQuizConfig.timeSpan = FloatXPathed("/live_application/pop_quiz/@time_span");

        rateItConfig.iosAppId = StringXPathed("/live_application/rate_it/@ios_app_id");
        rateItConfig.androidAppId = StringXPathed("/live_application/rate_it/@android_app_id");
        rateItConfig.coins = IntXPathed("/live_application/rate_it/@coins");
        rateItConfig.firstTrigger = IntXPathed("/live_application/rate_it/@first_trigger");
        rateItConfig.nextTrigger = IntXPathed("/live_application/rate_it/@next_trigger");

        shareConfig.coins = IntXPathed("/live_application/share/@coins");
        shareConfig.coinsNumber = IntXPathed("/live_application/share/@coins_num");
        shareConfig.firstTrigger = IntXPathed("/live_application/share/@first_trigger");
        shareConfig.nextTrigger = IntXPathed("/live_application/share/@next_trigger");

        // XPath positions are 1-based, hence i + 1: with a count of 3 the loop reads iap[1],
        // iap[2] and iap[3]. A count of zero leaves iaps unchanged.
        int count = ElementCount("/live_application/iap");
        for (int i = 0; i < count; i++)
        {
            Iap iap = new Iap();
            iap.icon = IntXPathed(string.Format("/live_application/iap[{0}]/@icon", i + 1));
            iap.coins = IntXPathed(string.Format("/live_application/iap[{0}]/@coins", i + 1));
            iap.inspires = IntXPathed(string.Format("/live_application/iap[{0}]/@inspire", i + 1));
            iap.choices = IntXPathed(string.Format("/live_application/iap[{0}]/@choice", i + 1));
            iap.wizards = IntXPathed(string.Format("/live_application/iap[{0}]/@wizard", i + 1));
            iap.reveals = IntXPathed(string.Format("/live_application/iap[{0}]/@reveal", i + 1));
            iap.set = IntXPathed(string.Format("/live_application/iap[{0}]/@set", i + 1));
            iap.noads = IntXPathed(string.Format("/live_application/iap[{0}]/@noads", i + 1));
            iap.saving = IntXPathed(string.Format("/live_application/iap[{0}]/@saving", i + 1));

            iap.iap = StringXPathed(string.Format("/live_application/iap[{0}]/@iap", i + 1));

            string type = StringXPathed(string.Format("/live_application/iap[{0}]/@type", i + 1));

            // Case-insensitive match against the enum names, so "removeads" or "REMOVEADS" give
            // RemoveAds; any other text leaves the field at its default, IapType.Normal, which is
            // the first enum member.
            if (string.Equals(type, IapType.Normal.ToString(), System.StringComparison.OrdinalIgnoreCase))
            {
                iap.type = IapType.Normal;
            }
            else if (string.Equals(type, IapType.RemoveAds.ToString(), System.StringComparison.OrdinalIgnoreCase))
            {
                iap.type = IapType.RemoveAds;
            }

            iaps.Add(iap);
        }

        // Called only after the loop has added every iap entry.
        IapManager.Instance.InitializePurchasing();

        // These values are written into another singleton's level sets rather than stored on this
        // object.
        ApplicationLevelsSettings.Instance.levelSetNormal.visibleIndex = IntXPathed("/live_application/conference/@visible");
        ApplicationLevelsSettings.Instance.levelSetCross.visibleIndex = IntXPathed("/live_application/conference/@visible_cross");

        pointsValueConfig.start = IntXPathed("/live_application/points_value/@start");
        pointsValueConfig.word = IntXPathed("/live_application/points_value/@word");

        coinConfig.bronze = IntXPathed("/live_application/coin/@bronze");
        coinConfig.silver = IntXPathed("/live_application/coin/@silver");
        coinConfig.gold = IntXPathed("/live_application/coin/@gold");
        coinConfig.special = IntXPathed("/live_application/coin/@special");
        
        coinsValueConfig.start = IntXPathed("/live_application/coins_value/@start");
        coinsValueConfig.pack = IntXPathed("/live_application/coins_value/@pack");
        coinsValueConfig.perfect = IntXPathed("/live_application/coins_value/@perfect");

        count = ElementCount("/live_application/diploma");
        for (int i = 0; i < count; i++)
        {
            DiplomaConfig diplomaConfig;
            diplomaConfig = new DiplomaConfig();
            diplomaConfig.words = IntXPathed(string.Format("/live_application/diploma[{0}]/@words", i + 1));
            diplomaConfig.coins = IntXPathed(string.Format("/live_application/diploma[{0}]/@coins", i + 1));
            diplomaConfigs.Add(diplomaConfig);
        }

        // Runs after diplomaConfigs is filled and before the ads, tutorial and later sections are
        // parsed.
        DiplomaManager.Instance.Check();

        adsPlayConfig.world = IntXPathed("/live_application/ads_play/@world");
        adsPlayConfig.pack = IntXPathed("/live_application/ads_play/@pack");
        adsPlayConfig.level = IntXPathed("/live_application/ads_play/@level");

        // A new list replaces any previous triggers on each call, unlike the other lists, which
        // keep growing.
        adsNextConfig.trigger = new List<AdsNextConfigTrigger>();
        count = ElementCount("/live_application/ads_next/trigger");
        for (int i = 0; i < count; i++)
        {
            AdsNextConfigTrigger adsNextConfigTrigger = new AdsNextConfigTrigger();

            string stringType = StringXPathed(string.Format("/live_application/ads_next/trigger[{0}]/@type", i + 1));

            // Case-sensitive: only the lowercase names "classic", "crossy" and "all" match;
            // "Classic" or any other text becomes AdsNextType.None.
            adsNextConfigTrigger.type = string.Equals(stringType, "classic") ? AdsNextType.Classic : string.Equals(stringType, "crossy") ? AdsNextType.Crossy : string.Equals(stringType, "all") ? AdsNextType.All : AdsNextType.None;
            adsNextConfigTrigger.world = IntXPathed(string.Format("/live_application/ads_next/trigger[{0}]/@world", i + 1));
            adsNextConfigTrigger.pack = IntXPathed(string.Format("/live_application/ads_next/trigger[{0}]/@pack", i + 1));
            adsNextConfigTrigger.level = IntXPathed(string.Format("/live_application/ads_next/trigger[{0}]/@level", i + 1));

            adsNextConfig.trigger.Add(adsNextConfigTrigger);
        }

        removeAdsConfig.adStart = IntXPathed("/live_application/remove_ads/@ad_start");
        removeAdsConfig.showLimit = IntXPathed("/live_application/remove_ads/@show_limit");
        removeAdsConfig.showFrequency = IntXPathed("/live_application/remove_ads/@show_frequency");

        rewardedVideoHintConfig.world = IntXPathed("/live_application/rewarded_video_hint/@world");
        rewardedVideoHintConfig.pack = IntXPathed("/live_application/rewarded_video_hint/@pack");
        rewardedVideoHintConfig.level = IntXPathed("/live_application/rewarded_video_hint/@level");

        rewardedVideoDailyBonusConfig.attempts = IntXPathed("/live_application/rewarded_video_daily_bonus/@attempts");

        rewardedVideoCoinsConfig.coins = IntXPathed("/live_application/rewarded_video_coins/@coins");

        urlConfig.contact = StringXPathed("/live_application/url_contact/@value");
        urlConfig.howToPlay = StringXPathed("/live_application/url_how_to_play/@value");
        urlConfig.privacyPolicy = StringXPathed("/live_application/url_privacy_policy/@value");

        count = ElementCount("/live_application/tutorial");
        for (int i = 0; i < count; i++)
        {
            TutorialConfig tutorialConfig;
            tutorialConfig = new TutorialConfig();
            string type = StringXPathed(string.Format("/live_application/tutorial[{0}]/@type", i + 1));
            // Case-sensitive match; any unlisted or misspelled name becomes TutorialType.None
            // rather than failing.
            tutorialConfig.type = string.Equals(type, "swipe") ? TutorialManager.TutorialType.Swipe : string.Equals(type, "inspire") ? TutorialManager.TutorialType.Inspire : string.Equals(type, "shuffle") ? TutorialManager.TutorialType.Shuffle :
                                  string.Equals(type, "diploma") ? TutorialManager.TutorialType.Diploma : string.Equals(type, "dictionary") ? TutorialManager.TutorialType.Dictionary : string.Equals(type, "alphabet") ? TutorialManager.TutorialType.Alphabet :
                                  string.Equals(type, "alphabet2") ? TutorialManager.TutorialType.Alphabet2 : string.Equals(type, "rewarded_video_hint") ? TutorialManager.TutorialType.RewardedVideoHint : string.Equals(type, "choice") ? TutorialManager.TutorialType.Choice :
                                  string.Equals(type, "wizard") ? TutorialManager.TutorialType.Wizard : string.Equals(type, "reveal") ? TutorialManager.TutorialType.Reveal : TutorialManager.TutorialType.None;
            // Fixed to LevelType.Normal for every tutorial; no attribute is read for it.
            tutorialConfig.levelType = LevelType.Normal;
            tutorialConfig.world = IntXPathed(string.Format("/live_application/tutorial[{0}]/@world", i + 1));
            tutorialConfig.pack = IntXPathed(string.Format("/live_application/tutorial[{0}]/@pack", i + 1));
            tutorialConfig.level = IntXPathed(string.Format("/live_application/tutorial[{0}]/@level", i + 1));
            tutorialConfig.word = StringXPathed(string.Format("/live_application/tutorial[{0}]/@word", i + 1));
            tutorialConfig.valid = IntXPathed(string.Format("/live_application/tutorial[{0}]/@valid", i + 1));
            tutorialConfig.invalidRow = IntXPathed(string.Format("/live_application/tutorial[{0}]/@invalid_row", i + 1));
            tutorialConfig.idleTime = FloatXPathed(string.Format("/live_application/tutorial[{0}]/@idle_time", i + 1));
            tutorialConfig.isDiploma = BoolXPathed(string.Format("/live_application/tutorial[{0}]/@diploma", i + 1));
            tutorialConfig.isRewardedVideoHint = BoolXPathed(string.Format("/live_application/tutorial[{0}]/@rewarded_video_hint", i + 1));
            tutorialConfig.isBlocking = BoolXPathed(string.Format("/live_application/tutorial[{0}]/@blocking", i + 1));
            tutorialConfig.isTap = BoolXPathed(string.Format("/live_application/tutorial[{0}]/@tap", i + 1));
            tutorialConfigs.Add(tutorialConfig);
        }

        // Tutorial setup runs once tutorialConfigs is complete, but before the coins-in-levels,
        // cross-promotion, quest, notification and hint data are parsed.
        TutorialManager.Instance.Setup();

        count = ElementCount("/live_application/coins_in_levels");
        for (int i = 0; i < count; i++)
        {
            CoinsInLevelsConfig coinsInLevelsConfig;
            coinsInLevelsConfig = new CoinsInLevelsConfig();
            coinsInLevelsConfig.schools = IntXPathed(string.Format("/live_application/coins_in_levels[{0}]/@schools", i + 1));
            coinsInLevelsConfig.bTierEachLevel = IntXPathed(string.Format("/live_application/coins_in_levels[{0}]/@b_tier_each_level", i + 1));
            coinsInLevelsConfig.minCoinsA = IntXPathed(string.Format("/live_application/coins_in_levels[{0}]/@min_coins_a", i + 1));
            coinsInLevelsConfig.maxCoinsA = IntXPathed(string.Format("/live_application/coins_in_levels[{0}]/@max_coins_a", i + 1));
            coinsInLevelsConfig.minCoinsB = IntXPathed(string.Format("/live_application/coins_in_levels[{0}]/@min_coins_b", i + 1));
            coinsInLevelsConfig.maxCoinsB = IntXPathed(string.Format("/live_application/coins_in_levels[{0}]/@max_coins_b", i + 1));
            this.coinsInLevelsConfig.Add(coinsInLevelsConfig);
        }

        // Paths here pass through GetPathVersion: with shopVersion IOS, "/cross_promotion" is
        // counted as "/live_application/game_version_ios/cross_promotion", and the entry for i = 0
        // reads "/live_application/game_version_ios/cross_promotion[1]/@price".
        count = ElementCountVersion("/cross_promotion");
        for (int i = 0; i < count; i++)
        {
            CrossPromotionConfig crossPromotionConfig;
            crossPromotionConfig = new CrossPromotionConfig();
            // Read through the version helpers, so a missing attribute on an entry throws instead
            // of producing a default.
            crossPromotionConfig.hideWhenConsumed = BoolXPathedVersion(string.Format("/cross_promotion[{0}]/@hide_when_consumed", i + 1));
            crossPromotionConfig.price = IntXPathedVersion(string.Format("/cross_promotion[{0}]/@price", i + 1));
            crossPromotionConfig.url = StringXPathedVersion(string.Format("/cross_promotion[{0}]/@url", i + 1));
            this.crossPromotionConfig.Add(crossPromotionConfig);
        }

        count = ElementCount("/live_application/quest");
        for (int i = 0; i < count; i++)
        {
            QuestConfig questConfig;
            questConfig = new QuestConfig();
            string type = StringXPathed(string.Format("/live_application/quest[{0}]/@type", i + 1));
            // Case-sensitive match; unknown quest names become QuestType.None.
            questConfig.type = string.Equals(type, "perfectionist") ? QuestManager.QuestType.Perfectionist : string.Equals(type, "jumbo_combo") ? QuestManager.QuestType.JumboCombo : string.Equals(type, "bonus_master") ? QuestManager.QuestType.BonusMaster :
                               string.Equals(type, "crossroads") ? QuestManager.QuestType.Crossroads : string.Equals(type, "the_graduate") ? QuestManager.QuestType.TheGraduate : string.Equals(type, "three_pointer") ? QuestManager.QuestType.ThreePointer :
                               string.Equals(type, "four_corners") ? QuestManager.QuestType.FourCorners : string.Equals(type, "five_star") ? QuestManager.QuestType.FiveStar : string.Equals(type, "six_shooter") ? QuestManager.QuestType.SixShooter :
                               string.Equals(type, "brainiac") ? QuestManager.QuestType.Brainiac : string.Equals(type, "genius") ? QuestManager.QuestType.Genius : string.Equals(type, "social_butterfly") ? QuestManager.QuestType.SocialButterfly :
                               string.Equals(type, "good_vibes") ? QuestManager.QuestType.GoodVibes : string.Equals(type, "perfect_attendance") ? QuestManager.QuestType.PerfectAttendance : string.Equals(type, "high_twenty_fives") ? QuestManager.QuestType.HighTwentyFives : QuestManager.QuestType.None;
            questConfig.initial = IntXPathed(string.Format("/live_application/quest[{0}]/@initial", i + 1));
            questConfig.increase = IntXPathed(string.Format("/live_application/quest[{0}]/@increase", i + 1));
            questConfig.priority = IntXPathed(string.Format("/live_application/quest[{0}]/@priority", i + 1));
            questConfig.coins = IntXPathed(string.Format("/live_application/quest[{0}]/@coins", i + 1));
            questConfig.isOneTime = BoolXPathed(string.Format("/live_application/quest[{0}]/@one_time", i + 1));
            this.questConfig.Add(questConfig);
        }

        // Quest setup runs after questConfig is filled, while notifications and hints are still
        // unparsed.
        QuestManager.Instance.Setup();

        count = ElementCount("/live_application/notification");
        for (int i = 0; i < count; i++)
        {
            NotificationConfig notificationConfig;
            notificationConfig = new NotificationConfig();
            notificationConfig.timeSpan = FloatXPathed(string.Format("/live_application/notification[{0}]/@time_span", i + 1));
            notificationConfigs.Add(notificationConfig);
        }

        // The base completion step runs here, after notifications but before hints, so hintConfig
        // does not yet hold this load's entries when it runs.
        base.LoadSettingsCompleted();

        count = ElementCount("/live_application/hint");
        for (int i = 0; i < count; i++)
        {
            HintConfig hintConfig;
            hintConfig = new HintConfig();
            string type = StringXPathed(string.Format("/live_application/hint[{0}]/@type", i + 1));
            // Case-sensitive match; unknown hint names become HintType.None.
            hintConfig.type = string.Equals(type, "inspire") ? HintManager.HintType.Inspire : string.Equals(type, "choice") ? HintManager.HintType.Choice :
                              string.Equals(type, "wizard") ? HintManager.HintType.Wizard : string.Equals(type, "reveal") ? HintManager.HintType.Reveal : HintManager.HintType.None;
            hintConfig.coins = IntXPathed(string.Format("/live_application/hint[{0}]/@coins", i + 1));
            hintConfig.initial = IntXPathed(string.Format("/live_application/hint[{0}]/@initial", i + 1));
            hintConfig.world = IntXPathed(string.Format("/live_application/hint[{0}]/@world", i + 1));
            hintConfig.pack = IntXPathed(string.Format("/live_application/hint[{0}]/@pack", i + 1));
            hintConfig.level = IntXPathed(string.Format("/live_application/hint[{0}]/@level", i + 1));
            this.hintConfig.Add(hintConfig);
        }

        // The last step, and the only manager call made after the base completion step.
        HintManager.Instance.Setup();
    }

    /// <summary>
    /// Prepends the store's version node to a path that starts at the root. If shopVersion is none
    /// of IOS, GooglePlay or Amazon, the prefix is empty and "/cross_promotion" is queried from the
    /// document root unchanged.
    /// </summary>
    public string GetPathVersion(string xPath)
    {
        return (ELSingleton<ApplicationSettings>.Instance.shopVersion == ShopVersion.IOS ? "/live_application/game_version_ios" : (ELSingleton<ApplicationSettings>.Instance.shopVersion == ShopVersion.GooglePlay ? "/live_application/game_version_google_play" : (ELSingleton<ApplicationSettings>.Instance.shopVersion == ShopVersion.Amazon ? "/live_application/game_version_amazon" : string.Empty))) + xPath;
    }

    /// <summary>
    /// SelectNodes returns an empty list when nothing matches, so a store subtree with no such
    /// elements gives 0 and the cross-promotion loop reads nothing.
    /// </summary>
    public int ElementCountVersion(string xPath)
    {
        xPath = GetPathVersion(xPath);
        XmlNodeList nodeList = config.SelectNodes(xPath);
        return nodeList.Count;
    }
    /// <summary>
    /// SelectSingleNode returns null when nothing matches, so a missing attribute throws
    /// NullReferenceException here; text that is not an integer makes Convert.ToInt32 throw
    /// FormatException.
    /// </summary>
    public int IntXPathedVersion(string xPath)
    {
        xPath = GetPathVersion(xPath);
        XmlNode node = config.SelectSingleNode(xPath);
        return System.Convert.ToInt32(node.Value);
    }
    /// <summary>
    /// Same lookup as IntXPathedVersion but parsed as a 64-bit value, for numbers outside the int
    /// range.
    /// </summary>
    public long Int64XPathedVersion(string xPath)
    {
        xPath = GetPathVersion(xPath);
        XmlNode node = config.SelectSingleNode(xPath);
        return System.Convert.ToInt64(node.Value);
    }
    /// <summary>
    /// Convert.ToSingle parses with the current culture, so whether text such as "1.5" parses
    /// depends on the device's decimal separator.
    /// </summary>
    public float FloatXPathedVersion(string xPath)
    {
        xPath = GetPathVersion(xPath);
        XmlNode node = config.SelectSingleNode(xPath);
        return System.Convert.ToSingle(node.Value);
    }
    /// <summary>
    /// Only the text "true", in any letter case, gives true; "1", "yes" or any other text gives
    /// false. A missing attribute still throws, because node is dereferenced.
    /// </summary>
    public bool BoolXPathedVersion(string xPath)
    {
        xPath = GetPathVersion(xPath);
        XmlNode node = config.SelectSingleNode(xPath);
        return string.Equals(node.Value, "true", System.StringComparison.OrdinalIgnoreCase);
    }
    /// <summary>
    /// Returns the raw node text with no trimming or conversion.
    /// </summary>
    public string StringXPathedVersion(string xPath)
    {
        xPath = GetPathVersion(xPath);
        XmlNode node = config.SelectSingleNode(xPath);
        return node.Value;
    }
    /// <summary>
    /// Unlike the typed readers, this returns null when the path matches nothing instead of
    /// throwing, which leaves the check to the caller.
    /// </summary>
    public XmlNode ElementXPathedVersion(string xPath)
    {
        xPath = GetPathVersion(xPath);
        return config.SelectSingleNode(xPath);
    }

    #region Elements

    /// <summary>
    /// A class, unlike the struct element types below: entries in iaps are references, so changing
    /// one read from the list changes the stored entry, while struct entries read from their lists
    /// are copies.
    /// </summary>
    public class Iap
    {
        public IapType type;
        public int icon;
        public int coins;
        /// <summary>
        /// inspires, choices, wizards and reveals come from the singular attributes inspire,
        /// choice, wizard and reveal.
        /// </summary>
        public int inspires;
        public int choices;
        public int wizards;
        public int reveals;
        public int set;
        public int noads;
        public int saving;
        /// <summary>
        /// Read as text from the iap attribute; every other member except type is parsed as an int.
        /// </summary>
        public string iap;
    }

    public struct PopQuizSettings
    {
        public float timeSpan;
    }

    public struct RateItSettings
    {
        public string iosAppId;
        public string androidAppId;
        public int coins;
        public int firstTrigger;
        public int nextTrigger;
    }

    public struct ShareSettings
    {
        public int coins;
        /// <summary>
        /// Comes from the coins_num attribute and is separate from coins.
        /// </summary>
        public int coinsNumber;
        public int firstTrigger;
        public int nextTrigger;
    }

    public struct PointsValueConfig
    {
        public int start;
        public int word;
    }

    public struct CoinConfig
    {
        public int bronze;
        public int silver;
        public int gold;
        public int special;
    }

    public struct CoinsValueConfig
    {
        public int start;
        public int pack;
        public int perfect;
    }

    public struct DiplomaConfig
    {
        public int words;
        public int coins;
    }

    public struct AdsPlayConfig
    {
        public int world;
        public int pack;
        public int level;
    }

    /// <summary>
    /// The list reference is replaced on every load, and copies of this struct share the same list
    /// object until that happens.
    /// </summary>
    public struct AdsNextConfig
    {
        public List<AdsNextConfigTrigger> trigger;
    }

    public struct AdsNextConfigTrigger
    {
        public AdsNextType type;
        public int world;
        public int pack;
        public int level;
    }

    public enum AdsNextType
    {
        Classic,
        Crossy,
        All,
        /// <summary>
        /// Fallback for any trigger type text that is not an exact lowercase match.
        /// </summary>
        None
    };

    public struct RemoveAdsConfig
    {
        public int adStart;
        public int showLimit;
        public int showFrequency;
    }

    public struct RewardedVideoHintConfig
    {
        public int world;
        public int pack;
        public int level;
    }

    public struct RewardedVideoDailyBonusConfig
    {
        public int attempts;
    }

    public struct RewardedVideoCoinsConfig
    {
        public int coins;
    }

    public struct UrlSettings
    {
        public string howToPlay;
        public string contact;
        public string privacyPolicy;
    }

    /// <summary>
    /// word is the only text field and idleTime the only float; the four is* flags come from
    /// boolean attributes.
    /// </summary>
    public struct TutorialConfig
    {
        public TutorialManager.TutorialType type;
        public LevelType levelType;
        public int world;
        public int pack;
        public int level;
        public string word;
        public int valid;
        public int invalidRow;
        public float idleTime;
        public bool isDiploma;
        public bool isRewardedVideoHint;
        public bool isBlocking;
        public bool isTap;
    }

    /// <summary>
    /// Two coin ranges, A and B, each given by a min and max read as ints; the loader enforces no
    /// ordering between min and max.
    /// </summary>
    public struct CoinsInLevelsConfig
    {
        public int schools;
        public int bTierEachLevel;
        public int minCoinsA;
        public int maxCoinsA;
        public int minCoinsB;
        public int maxCoinsB;
    }

    public struct CrossPromotionConfig
    {
        /// <summary>
        /// consumed and hided are never set by the loader, so new entries start with both false;
        /// only hideWhenConsumed, price and url come from XML.
        /// </summary>
        public bool consumed;
        public bool hided;
        public bool hideWhenConsumed;
        public int price;
        public string url;
    }

    /// <summary>
    /// The loader does not sort by priority, so list order follows document order.
    /// </summary>
    public struct QuestConfig
    {
        public QuestManager.QuestType type;
        public int initial;
        public int increase;
        public int priority;
        public int coins;
        public bool isOneTime;
    }

    public struct NotificationConfig
    {
        public float timeSpan;
    }

    public struct HintConfig
    {
        /// <summary>
        /// Falls back to HintType.None for any name other than the four lowercase names the loader
        /// matches.
        /// </summary>
        public HintManager.HintType type;
        public int coins;
        public int initial;
        public int world;
        public int pack;
        public int level;
    }

    /// <summary>
    /// Parsed by comparing the text case-insensitively with the member names, so renaming a member
    /// changes which XML text matches it.
    /// </summary>
    public enum IapType
    {
        Normal,
        RemoveAds
    };

    #endregion
}
