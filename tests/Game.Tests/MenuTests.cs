using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuButtonsFollowTheState()
	{
		using (GameDriver game = new GameDriver())
		{
			game.Wait(2f);
			// Slots: 1 Facebook login, 3 rate, 5 pop quiz, 10 quests (its badge).
			Assert.True(Shown("buttons1"));
			Assert.True(Shown("buttons3"));
			Assert.False(Shown("buttons5"));
			Assert.True(Shown("cwButton"));
			Assert.Equal("+50", Text("cwCoinsText"));
			Assert.Equal("", Text("buttons10/text"));
			int coins = CoinsManager.Instance.Coins;

			game.Do("MenuWindow RateButton", "RateItPopUp RateButton", "RateItPopUp HidePopUpAction");
			Assert.False(Shown("buttons3"));
			Assert.Equal(coins + 100, CoinsManager.Instance.Coins);

			game.Do("MenuWindow CWButton");
			game.Wait(0.5f);
			Assert.Contains("OpenURL " + ApplicationLiveXmlSettings.Instance.crossPromotionConfig[0].url, game.Log);
			Assert.Equal(coins + 150, CoinsManager.Instance.Coins);

			game.Do("MenuWindow FBButton", "FBPopUp ConnectButton");
			EngineHost.RunUntil(() => !Shown("buttons1"), 5f);
			Assert.False(Shown("buttons1"));
			// Two quests to claim now: the Facebook one and the rating one.
			Assert.Equal("2", Text("buttons10/text"));

			// A day later (the pop quiz comes back one day after the last).
			PopQuizManager.Instance.nextAvailableTime = DateTime.Now.AddSeconds(-1);
			game.Wait(1f);
			Assert.True(Shown("buttons5"));

			game.Start();
			game.Wait(5f);
			Assert.False(Shown("buttons3"));
			Assert.False(Shown("cwButton"));
			Assert.Equal(coins + 150, CoinsManager.Instance.Coins);
		}
	}

	[Fact]
	public void SettingsSwitchSoundAndMusicKeptAfterARestartAndOpenHowToPlay()
	{
		using (GameDriver game = new GameDriver())
		{
			game.Do("MenuWindow SettingButton");
			Assert.Contains("SettingsPopUp", game.Open);
			Assert.False(EngineHost.Find("SettingsPopUp/soundOff").activeSelf);

			game.Do("SettingsPopUp SoundButton", "SettingsPopUp MusicButton");
			Assert.True(AudioManager.Instance.sfxMute);
			Assert.True(AudioManager.Instance.musicSource.mute);
			Assert.True(EngineHost.Find("SettingsPopUp/soundOff").activeSelf);
			Assert.True(EngineHost.Find("SettingsPopUp/musicOff").activeSelf);

			game.Do("SettingsPopUp HowToPlayButton", "SettingsPopUp HidePopUpAction");
			Assert.Equal(new[] { "HowToPlayPopUp", "MenuWindow" }, game.Open);
			game.Do("HowToPlayPopUp ExitButton", "HowToPlayPopUp HidePopUpAction");
			Assert.Equal(new[] { "MenuWindow", "SettingsPopUp" }, game.Open);
			game.Do("SettingsPopUp MusicButton", "SettingsPopUp ExitButton", "SettingsPopUp HidePopUpAction");
			Assert.Equal(new[] { "MenuWindow" }, game.Open);

			game.Start();
			Assert.True(AudioManager.Instance.sfxMute);
			Assert.False(AudioManager.Instance.musicMute);
			game.Do("MenuWindow SettingButton");
			Assert.True(EngineHost.Find("SettingsPopUp/soundOff").activeSelf);
			Assert.False(EngineHost.Find("SettingsPopUp/musicOff").activeSelf);
		}
	}

	[Fact]
	public void ConferenceMenuPicksAnUnlockedPackAndLevelMenuPicksALevel()
	{
		using (GameDriver game = new GameDriver())
		{
			PlayFirstPack(game);
			game.Do("GameWindow MenuButton");
			game.Wait(1f);
			game.Transition();
			Assert.Equal(new[] { "LevelWindow" }, game.Open);
			Assert.Equal("High Noon", LevelWindow.Instance.schoolText.text);
			Assert.Equal(new[] { "Level 4", "Level 5" }, LevelWindow.Instance.GetComponentsInChildren<LevelItem>().Select(i => i.levelName.text));

			game.Do("LevelWindow BackButton");
			game.Transition();
			Assert.Equal(new[] { "ConferenceWindow" }, game.Open);
			SchoolItem[] packs = ConferenceWindow.Instance.GetComponentsInChildren<SchoolItem>();
			Assert.Equal(new[] { "Sunrise", "High Noon", "Low Tide", "Coral Reef" }, packs.Select(p => p.levelName.text));
			Assert.Equal(new[] { "Completed", "0/2", "Not Solved", "Not Solved" }, packs.Select(p => p.levelSummary.text));

			// A locked pack does nothing; a pack with a level left opens it.
			Click(packs[2].transform.Find("Button").gameObject);
			Assert.Equal(new[] { "ConferenceWindow" }, game.Open);
			Click(packs[1].transform.Find("Button").gameObject);
			game.Transition();
			game.Wait(2f);
			Assert.Equal(new[] { "GameWindow" }, game.Open);
			Assert.Equal("Level 4", ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().name);

			// A finished pack opens its level menu, where any of its levels can be played again.
			game.Do("key Escape");
			game.Wait(1f);
			game.Transition();
			game.Do("key Escape");
			game.Transition();
			Click(ConferenceWindow.Instance.GetComponentsInChildren<SchoolItem>()[0].transform.Find("Button").gameObject);
			game.Transition();
			Assert.Equal(new[] { "LevelWindow" }, game.Open);
			Assert.Equal("Sunrise", LevelWindow.Instance.schoolText.text);
			LevelItem[] levels = LevelWindow.Instance.GetComponentsInChildren<LevelItem>();
			Assert.Equal(new[] { "Level 1", "Level 2", "Level 3" }, levels.Select(i => i.levelName.text));
			Click(levels[1].gameObject);
			game.Transition();
			game.Wait(2f);
			Assert.Equal(new[] { "GameWindow" }, game.Open);
			Assert.Equal("Level 2", ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().name);

			game.Do("GameWindow MenuButton");
			game.Wait(1f);
			game.Transition();
			game.Do("LevelWindow BackButton");
			game.Transition();
			game.Do("ConferenceWindow BackButton");
			game.Transition();
			Assert.Equal(new[] { "MenuWindow" }, game.Open);

			// Levels where the daily bonus stands between Level 4 and Level 5: the level menu
			// lists the two one row under the other.
			List<string> rows = ((TextAsset)Resources.Load("WorldAll", typeof(TextAsset))).text.Split('\n').ToList();
			int bonus = rows.FindIndex(r => r.Contains("Daily Bonus Round"));
			List<string> bonusRows = rows.GetRange(bonus, 5);
			rows.RemoveRange(bonus, 5);
			rows.InsertRange(rows.FindIndex(r => r.StartsWith(",,Level,,,plant")), bonusRows);
			File.WriteAllText(Application.persistentDataPath + "/WorldAll" + Application.version.GetHashCode().ToString("X") + ".csv", string.Join("\n", rows));
			game.Start();
			game.Do("MenuWindow PlayButton");
			game.Transition();
			game.Wait(2f);
			game.Do("GameWindow MenuButton");
			game.Wait(1f);
			game.Transition();
			LevelItem[] items = LevelWindow.Instance.GetComponentsInChildren<LevelItem>();
			Assert.Equal(new[] { "Level 4", "Level 5" }, items.Select(i => i.levelName.text));
			Assert.Equal(new[] { -55f, -155f }, items.Select(i => i.transform.localPosition.y));
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	[Fact]
	public void CrosswordModeOpensFromTheMenuOnceUnlockedAndFromThePopUpAfterThePack()
	{
		using (GameDriver game = new GameDriver())
		{
			game.Wait(1f);
			game.Do("MenuWindow CrossButton");
			Assert.Equal(new[] { "MenuWindow" }, game.Open);

			PlayFirstPack(game);
			// Back to the pack's last level, then to the conference menu, where its start clip
			// would call up the pop-ups.
			game.Do("key Escape");
			game.Wait(1f);
			game.Transition();
			game.Do("key Escape");
			game.Transition();
			Click(ConferenceWindow.Instance.GetComponentsInChildren<SchoolItem>()[0].transform.Find("Button").gameObject);
			game.Transition();
			Click(LevelWindow.Instance.GetComponentsInChildren<LevelItem>()[2].gameObject);
			game.Transition();
			game.Wait(2f);
			game.Do("key Escape");
			game.Wait(1f);
			game.Transition();
			game.Do("key Escape");
			game.Transition();
			game.Do("ConferenceWindow StartPopUps");
			Assert.Equal(new[] { "ConferenceWindow", "CrossyPopUp" }, game.Open);

			game.Do("CrossyPopUp CrossyButton", "CrossyPopUp HidePopUpAction");
			game.Transition();
			game.Wait(2f);
			Assert.Equal(new[] { "GameWindow" }, game.Open);
			Assert.True(ApplicationLevelsSettings.Instance.IsCrossMode());
			Assert.Equal(LevelType.Crossword, ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().type);
			Assert.Equal("AMR", string.Concat(GameWindow.Instance.stump.GetComponentsInChildren<StumpLetter>().Select(l => l.Letter.ToUpperInvariant()).OrderBy(c => c)));

			// The game's back button leads to the main menu in crossword mode; its crossword button
			// is now open.
			game.Do("key Escape");
			game.Wait(1f);
			game.Transition();
			Assert.Equal(new[] { "MenuWindow" }, game.Open);
			game.Do("MenuWindow CrossButton");
			game.Transition();
			game.Wait(2f);
			Assert.Equal(new[] { "GameWindow" }, game.Open);
			Assert.True(ApplicationLevelsSettings.Instance.IsCrossMode());
			Assert.Equal(LevelType.Crossword, ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().type);
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	[Fact]
	public void ShopListsTheOffersAnswersUnpaidAndGrantsWhatIsPaidKeptAfterARestart()
	{
		using (GameDriver game = new GameDriver())
		{
			int coins = CoinsManager.Instance.Coins;
			int reveals = HintManager.Instance.GetAmount(HintManager.HintType.Reveal);
			game.Do("MenuWindow ShopButton");
			Assert.Equal(new[] { "com.example.wordgame.starter_bundle", "com.example.wordgame.coins_250_first", "com.example.wordgame.remove_ads_first" }, Offers());
			Assert.Equal("$0.99", ShopPopUp.Instance.content.GetComponentInChildren<IapItem>().textPrice.text);

			// The store answers unpaid: nothing is granted.
			Buy(game, "com.example.wordgame.coins_250_first");
			Assert.Equal(new[] { "MenuWindow", "MessagePopUp" }, game.Open);
			Assert.Equal("Purchase Failed. Try again later.", MessagePopUp.Instance.messageText.text);
			Assert.Equal(coins, CoinsManager.Instance.Coins);
			game.Do("MessagePopUp ExitButton", "MessagePopUp HidePopUpAction");

			UnityEngine.Purchasing.StandInStore.PaysPurchases = true;
			game.Do("MenuWindow ShopButton");
			Buy(game, "com.example.wordgame.coins_250_first");
			Assert.Equal(LanguageSettings.Instance.GetString(110), MessagePopUp.Instance.messageText.text);
			Assert.Equal(coins + 250, CoinsManager.Instance.Coins);
			Assert.True(AdsManager.Instance.IsTurnedOn);
			game.Do("MessagePopUp ExitButton", "MessagePopUp HidePopUpAction");

			// After the first purchase the shop lists the regular offers.
			game.Do("MenuWindow ShopButton");
			Assert.Equal(6, Offers().Length);
			Buy(game, "com.example.wordgame.remove_ads");
			game.Do("MessagePopUp ExitButton", "MessagePopUp HidePopUpAction", "MenuWindow ShopButton");
			Buy(game, "com.example.wordgame.reveal_5");
			Assert.False(AdsManager.Instance.IsTurnedOn);
			Assert.Equal(reveals + 5, HintManager.Instance.GetAmount(HintManager.HintType.Reveal));

			game.Start();
			Assert.Equal(coins + 250, CoinsManager.Instance.Coins);
			Assert.Equal(reveals + 5, HintManager.Instance.GetAmount(HintManager.HintType.Reveal));
			Assert.False(AdsManager.Instance.IsTurnedOn);
			game.Do("MenuWindow ShopButton");
			Assert.Equal(6, Offers().Length);

			// Restore is for Apple's stores; the stand-in player is an Android one.
			Assert.Equal(RuntimePlatform.Android, Application.platform);
			game.Do("ShopPopUp RestoreButton", "ShopPopUp HidePopUpAction");
			Assert.Equal(new[] { "MenuWindow", "MessagePopUp" }, game.Open);
			Assert.Equal("Not supported on this platform. Current = Android", MessagePopUp.Instance.messageText.text);
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	[Fact]
	public void InterstitialsComeAfterALevelAndBeforePlayAndTheGameGoesOnTheRemoveAdsPopUpLeadsToTheShop()
	{
		using (GameDriver game = new GameDriver())
		{
			// The first pack: no interstitial before its first level, one after its third.
			PlayFirstPack(game);
			Assert.Equal(1, Count(game.Log, "IronSource.showInterstitial"));
			Assert.Equal(new[] { "GameWindow" }, game.Open);
			Assert.Equal("Level 4", ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().name);

			// Crossword levels: the second one's interstitial is the second seen, which brings the
			// remove-ads pop-up.
			game.Do("key Escape");
			game.Wait(1f);
			game.Transition();
			game.Do("key Escape");
			game.Transition();
			game.Do("key Escape");
			game.Transition();
			game.Do("MenuWindow CrossButton");
			game.Transition();
			game.Wait(2f);
			for (int n = 0; n < 2; n++)
			{
				SolveLevel(game);
				game.Do("LevelSuccessPopUp NextButton", "LevelSuccessPopUp HidePopUpAction");
				game.Wait(1f);
			}
			Assert.Equal(2, Count(game.Log, "IronSource.showInterstitial"));
			Assert.Equal(new[] { "GameWindow", "RemoveAdsPopUp" }, game.Open);
			game.Do("RemoveAdsPopUp ShopButton", "RemoveAdsPopUp HidePopUpAction");
			game.Wait(0.5f);
			Assert.Equal(new[] { "GameWindow", "ShopPopUp" }, game.Open);
			game.Do("ShopPopUp ExitButton", "ShopPopUp HidePopUpAction");
			game.Wait(2f);
			Assert.Equal("Level 3", ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().name);
			Assert.Equal(LevelType.Crossword, ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().type);

			// The next session, now past the first pack: an interstitial before play, then the
			// level opens.
			game.Start();
			int logged = game.Log.Length;
			game.Do("MenuWindow PlayButton");
			Assert.Equal(1, Count(game.Log.Substring(logged), "IronSource.showInterstitial"));
			game.Transition();
			game.Wait(2f);
			Assert.Equal(new[] { "GameWindow" }, game.Open);
			Assert.Equal("Level 4", ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().name);
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	[Fact]
	public void InterstitialsFollowTheirLevelsAndCapsAndTheRemoveAdsPopUpItsCounts()
	{
		using (GameDriver game = new GameDriver())
		{
			// Before play (as MenuWindow asks, with the top level): from world 1 / pack 2 / level 1,
			// at the first Play of a session, once a day.
			Assert.False(AdsManager.Instance.ShowInterstitialAdAtPlay(0, 0, 2));
			Assert.False(AdsManager.Instance.ShowInterstitialAdAtPlay(0, 1, 0));
			game.Start();
			Assert.True(AdsManager.Instance.ShowInterstitialAdAtPlay(0, 1, 0));
			AdsManager.Instance.CheckInterstitalAd();
			Assert.False(AdsManager.Instance.ShowInterstitialAdAtPlay(1, 0, 0));
			game.Wait(0.2f);
			game.Start();
			Assert.False(AdsManager.Instance.ShowInterstitialAdAtPlay(1, 0, 0));

			// After a level (as GameWindow asks, with the level done): a classic level that is the
			// third of its pack, a crossword level that is the second; no special level; none once
			// ads are bought off.
			Assert.False(AdsManager.Instance.ShowInterstitialAdAtNext(LevelType.Normal, 0, 0, 1));
			Assert.True(AdsManager.Instance.ShowInterstitialAdAtNext(LevelType.Normal, 1, 1, 2));
			AdsManager.Instance.CheckInterstitalAd();
			Assert.False(AdsManager.Instance.ShowInterstitialAdAtNext(LevelType.Crossword, 0, 0, 2));
			Assert.True(AdsManager.Instance.ShowInterstitialAdAtNext(LevelType.Crossword, 0, 1, 1));
			AdsManager.Instance.CheckInterstitalAd();
			Assert.False(AdsManager.Instance.ShowInterstitialAdAtNext(LevelType.SpecialVersion1, 0, 1, 2));
			AdsManager.Instance.TurnOff();
			Assert.False(AdsManager.Instance.ShowInterstitialAdAtNext(LevelType.Normal, 0, 0, 2));

			// The remove-ads pop-up, asked once per interstitial seen: from the second, every third,
			// three times a day, and the day's limit is kept.
			List<int> shown = new List<int>();
			for (int i = 1; i <= 12; i++)
			{
				RemoveAdsPopUp.Instance.ShowPopUp();
				if (RemoveAdsPopUp.Instance.isActiveAndEnabled)
				{
					shown.Add(i);
					game.Do("RemoveAdsPopUp ExitButton", "RemoveAdsPopUp HidePopUpAction");
				}
			}
			Assert.Equal(new[] { 2, 5, 8 }, shown);
			game.Wait(0.2f);
			game.Start();
			RemoveAdsPopUp.Instance.ShowPopUp();
			RemoveAdsPopUp.Instance.ShowPopUp();
			Assert.False(RemoveAdsPopUp.Instance.isActiveAndEnabled);
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	[Fact]
	public void ASaveFileOfAnOlderVersionLoadsItsFieldsAndLeavesTheLaterOnes()
	{
		using (GameDriver game = new GameDriver())
		{
			string file = Path.Combine(game.DataPath, "wg.dat");
			string today = DateTime.Now.ToString("yyyy/MM/dd");
			using (BinaryWriter bw = new BinaryWriter(File.Open(file, FileMode.Create)))
			{
				// version 105: the fields of 100 to 105, and no quests, hints or first-offer flag
				bw.Write(105);
				bw.Write(120);
				bw.Write(777);
				bw.Write(true);
				bw.Write(false);
				bw.Write(4);
				bw.Write(true);
				bw.Write(1);
				bw.Write(2);
				bw.Write(false);
				bw.Write(false);
				bw.Write(false);
				bw.Write(true);
				bw.Write(DateTime.Now.AddDays(1).ToBinary());
				bw.Write(true);
				bw.Write(true);
				bw.Write((short)3);
				bw.Write(false);
				bw.Write((short)0);
				bw.Write(false);
				bw.Write((short)0);
				bw.Write(false);
				bw.Write(0);
				bw.Write((short)2);
				bw.Write((short)0);
				bw.Write(today);
				bw.Write("");
				bw.Write("");
				bw.Write(42);
			}
			int inspire = HintManager.Instance.GetAmount(HintManager.HintType.Inspire);

			game.Start();
			Assert.Equal(777, CoinsManager.Instance.Coins);
			Assert.Equal(120, PointsManager.Instance.Points);
			Assert.True(AudioManager.Instance.sfxMute);
			Assert.False(AdsManager.Instance.IsTurnedOn);
			Assert.True(RateUsManager.Instance.consumed);
			Assert.False(EngineHost.Find("MenuWindow/buttons3").activeSelf);
			Assert.Equal(1, DiplomaManager.Instance.Index);
			Assert.Equal(today, AdsManager.Instance.DateInterstitialAdAtPlayLast);
			Assert.Equal(42, GameWindow.Instance.RandomSeed);
			Assert.Equal(inspire, HintManager.Instance.GetAmount(HintManager.HintType.Inspire));
			Assert.False(IapManager.Instance.initialOfferConsummed);

			// The next save writes the current version, which the next start reads back.
			using (BinaryReader br = new BinaryReader(File.OpenRead(file)))
			{
				Assert.Equal(110, br.ReadInt32());
			}
			game.Start();
			Assert.Equal(777, CoinsManager.Instance.Coins);
			Assert.Equal(42, GameWindow.Instance.RandomSeed);
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	private static int Count(string aText, string aPart)
	{
		return (aText.Length - aText.Replace(aPart, "").Length) / aPart.Length;
	}

	/// <summary>
	/// The product ids of the shop's tiles, in their order.
	/// </summary>
	private static string[] Offers()
	{
		return ShopPopUp.Instance.content.GetComponentsInChildren<CommonButton>()
			.Select(b => ApplicationLiveXmlSettings.Instance.iaps[Index(b.gameObject)].iap).ToArray();
	}

	private static int Index(GameObject aTile)
	{
		if (aTile.GetComponent<IapItem>() != null)
		{
			return aTile.GetComponent<IapItem>().iapIndex;
		}
		if (aTile.GetComponent<IapItemPack>() != null)
		{
			return aTile.GetComponent<IapItemPack>().iapIndex;
		}
		if (aTile.GetComponent<IapItemPackSingle>() != null)
		{
			return aTile.GetComponent<IapItemPackSingle>().iapIndex;
		}
		return aTile.GetComponent<IapItemAds>().iapIndex;
	}

	/// <summary>
	/// Taps the open shop's tile of that product; the shop closes at the end of its Hide clip.
	/// </summary>
	private void Buy(GameDriver game, string aProduct)
	{
		CommonButton tile = ShopPopUp.Instance.content.GetComponentsInChildren<CommonButton>().First(b => ApplicationLiveXmlSettings.Instance.iaps[Index(b.gameObject)].iap == aProduct);
		Click(tile.gameObject);
		game.Do("ShopPopUp HidePopUpAction");
	}

	/// <summary>
	/// From the menu, plays the first pack's three levels; the game goes on to the next pack's first
	/// level.
	/// </summary>
	private void PlayFirstPack(GameDriver game)
	{
		game.Do("MenuWindow PlayButton");
		game.Transition();
		game.Wait(2f);
		for (int n = 0; n < 3; n++)
		{
			SolveLevel(game);
			game.Do("LevelSuccessPopUp NextButton", "LevelSuccessPopUp HidePopUpAction");
			game.Wait(3f);
		}
	}

	private void Click(GameObject aTarget)
	{
		EngineHost.PointerDown(aTarget);
		EngineHost.PointerUp(aTarget);
		EngineHost.PointerClick(aTarget);
		EngineHost.Run(0.2f);
	}

	/// <summary>
	/// Spells every answer of the level on the wheel, then waits for the level's success pop-up.
	/// </summary>
	private void SolveLevel(GameDriver game)
	{
		foreach (SingleWord word in ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().words)
		{
			game.Spell(word.word);
			game.Wait(1f);
			if (TutorialPopUp.Instance.isActiveAndEnabled)
			{
				// The end of the tutorial's Hide clip, which the valid word started.
				game.Do("TutorialPopUp HideWindow");
			}
		}
		Assert.True(EngineHost.RunUntil(() => LevelSuccessPopUp.Instance.isActiveAndEnabled, 10f));
	}

	private static bool Shown(string aName)
	{
		return EngineHost.Find("MenuWindow/" + aName).activeSelf;
	}

	private static string Text(string aName)
	{
		return EngineHost.Find("MenuWindow/" + aName).GetComponent<Text>().text;
	}
}
