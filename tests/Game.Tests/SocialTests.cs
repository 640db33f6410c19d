/*
 * Drives the game through GameDriver to check quests, the daily pop quiz, the rate, share and
 * cross-promotion rewards, progress sync with a local sync server, consent and notifications, and
 * how these fields outlive a save. Each test builds state either by playing through the interface
 * (Do, Transition, Wait, Spell) or by writing manager singletons directly. It then calls
 * game.Start() to restart the game and reads each manager's Instance again, because values held
 * from before the restart cannot show what the restart loaded. Helpers at the end spell a level's
 * words, find a dictionary word among the wheel letters, look quests and quest cards up by type,
 * build and read synced quest lists in config order, and decode the server's stored backup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class SocialTests
{
	[Fact]
	public void QuestsListTheirProgressFromPlayPayOnClaimAndLeadToTheirActivity()
	{
		using (GameDriver game = new GameDriver())
		{
			game.Do("MenuWindow PlayButton");
			game.Transition();
			game.Wait(2f);
			for (int i = 0; i < 3; i++)
			{
				if (i > 0)
				{
					// On every pass but the first, the success pop-up's Next and the end of its
					// hide clip load the next level before it is played.
					game.Do("LevelSuccessPopUp NextButton", "LevelSuccessPopUp HidePopUpAction");
					game.Wait(3f);
				}
				// PlayLevel spells only answer words, with no invalid or repeated guess, so each
				// of the three levels is played without a miss.
				PlayLevel(game);
				game.Wait(3f);
			}
			// A restart, so the menu and the quest cards below are built from what was saved.
			game.Start();
			game.Wait(2f);

			// Three perfect levels, the last one closing the first pack.
			Assert.Equal("3", EngineHost.Find("MenuWindow/buttons10/text").GetComponent<UnityEngine.UI.Text>().text);
			game.Do("MenuWindow QuestButton");
			Assert.Contains("QuestPopUp", game.Open);
			// A fresh save lists 15 quest cards; after an awarded one-time quest, another test
			// counts 14 active.
			Assert.Equal(15, QuestPopUp.Instance.content.GetComponentsInChildren<QuestItem>().Length);
			// Perfectionist reaches 3 of 3 from the three clean levels, while BonusMaster stays at
			// 0 of 5 because no bonus word was spelled.
			Assert.Equal("3/3", Item(QuestManager.QuestType.Perfectionist).progressText.text);
			Assert.Equal("0/5", Item(QuestManager.QuestType.BonusMaster).progressText.text);
			QuestItem graduate = Item(QuestManager.QuestType.TheGraduate);
			Assert.Equal("1/1", graduate.progressText.text);

			int coins = CoinsManager.Instance.Coins;
			// TheGraduate is at 1 of 1 here, so its award pays: 50 coins, as the next asserts
			// show.
			graduate.SendMessage("AwardButton");
			game.Wait(3f);
			Assert.Equal(coins + 50, CoinsManager.Instance.Coins);
			// After the 3-second wait, the menu's coin counter shows the new total as well as the
			// manager.
			Assert.Equal((coins + 50).ToString(), GameDriver.Counter(MenuWindow.Instance.coinText));
			// These two messages would normally come from the card's clip; sending them by hand
			// moves the card to round 2, whose goal is 2 and whose progress starts again at 0.
			graduate.SendMessage("AnimationSwitchRound");
			graduate.SendMessage("AnimationSwitchEnded");
			Assert.Equal("0/2", graduate.progressText.text);
			Assert.Equal("2", graduate.roundNumberText.text);

			// Not ready now: the card leads to the next level.
			graduate.SendMessage("AwardButton");
			// Closing the pop-up after tapping a card that is not ready opens the game window, and
			// the coin total does not change.
			game.Do("QuestPopUp HidePopUpAction");
			game.Transition();
			game.Wait(2f);
			Assert.Equal(coins + 50, CoinsManager.Instance.Coins);
			Assert.Contains("GameWindow", game.Open);
			// Level 4 is the level after the three that were played.
			Assert.Equal("Level 4", ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().name);
		}
	}

	[Fact]
	public void PopQuizComesAfterItsPeriodPlaysTheDailyLevelAndThenWaitsForTheNextPeriod()
	{
		using (GameDriver game = new GameDriver())
		{
			// buttons[5] is the menu entry whose visibility the test follows for the pop quiz.
			GameObject button = MenuWindow.Instance.buttons[5].gameObject;
			Assert.False(button.activeSelf);
			// A fresh start sets the next pop quiz 23 to 24 hours ahead, so the button is hidden.
			Assert.InRange(PopQuizManager.Instance.nextAvailableTime, DateTime.Now.AddHours(23), DateTime.Now.AddHours(24));

			// A day later.
			PopQuizManager.Instance.nextAvailableTime = DateTime.Now.AddSeconds(-1);
			// One second lets the game notice that the time has passed and show the button.
			game.Wait(1f);
			Assert.True(button.activeSelf);

			int coins = CoinsManager.Instance.Coins;
			game.Do("MenuWindow PopQuizButton");
			game.Transition();
			game.Wait(2f);
			Assert.Contains("GameWindow", game.Open);
			Assert.Equal("Pop Quiz", ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().name);
			// The pop quiz level gets its own PlayButton press before any word is spelled.
			game.Do("GameWindow PlayButton");
			game.Wait(2f);
			// Four words, one each of length 3, 4, 5 and 6; the wheel letters are read again on
			// each pass rather than once.
			for (int length = 3; length <= 6; length++)
			{
				string letters = string.Concat(GameWindow.Instance.stump.GetComponentsInChildren<StumpLetter>().Select(l => l.Letter));
				game.Spell(FindWord(letters, length));
				game.Wait(3f);
			}
			game.Wait(3f);
			// Only a rise in coins is checked, not its size.
			Assert.True(CoinsManager.Instance.Coins > coins);

			game.Do("GameWindow MenuButton");
			game.Wait(1f);
			game.Transition();
			Assert.Contains("MenuWindow", game.Open);
			// Once played, the quiz hides its button until the next period.
			Assert.False(button.activeSelf);

			game.Start();
			button = MenuWindow.Instance.buttons[5].gameObject;
			Assert.False(PopQuizManager.Instance.isAvailable);
			// After a restart the quiz is still unavailable, and its next time lies again 23 to 24
			// hours ahead.
			Assert.InRange(PopQuizManager.Instance.nextAvailableTime, DateTime.Now.AddHours(23), DateTime.Now.AddHours(24));
			PopQuizManager.Instance.nextAvailableTime = DateTime.Now.AddSeconds(-1);
			game.Wait(1f);
			Assert.True(button.activeSelf);
		}
	}

	[Fact]
	public void RateItAndShareAreOfferedByTheirTriggersAndTheyAndTheCrossPromotionPayOnce()
	{
		using (GameDriver game = new GameDriver())
		{
			// The coin total before any reward; the later asserts add 100, then 50, then 50 to it.
			int coins = CoinsManager.Instance.Coins;
			// Play, then the level's menu button, then the level window's back button lead to the
			// conference window.
			game.Do("MenuWindow PlayButton");
			game.Transition();
			game.Do("GameWindow MenuButton");
			game.Wait(1f);
			game.Transition();
			game.Do("LevelWindow BackButton");
			game.Transition();
			Assert.Equal(new[] { "ConferenceWindow" }, game.Open);

			// The conference window's clip calls StartPopUps each time it plays.
			game.Do("ConferenceWindow StartPopUps");
			// The first call shows nothing; the second shows the rate pop-up, with its coin reward
			// offered.
			Assert.DoesNotContain("RateItPopUp", game.Open);
			game.Do("ConferenceWindow StartPopUps");
			Assert.Contains("RateItPopUp", game.Open);
			Assert.True(RateItPopUp.Instance.buttonCoins.activeSelf);
			// Rating logs the store's review link and pays 100 coins.
			game.Do("RateItPopUp RateButton", "RateItPopUp HidePopUpAction");
			Assert.Contains("OpenURL itms-apps://itunes.apple.com/app/id1000000001?action=write-review", game.Log);
			Assert.Equal(coins + 100, CoinsManager.Instance.Coins);

			// With rating used, the next call offers sharing in its place.
			game.Do("ConferenceWindow StartPopUps");
			Assert.DoesNotContain("RateItPopUp", game.Open);
			Assert.Contains("SharePopUp", game.Open);
			Assert.True(SharePopUp.Instance.buttonCoins.activeSelf);
			game.Do("SharePopUp ShareButton", "SharePopUp HidePopUpAction");
			// Sharing from the conference window pays 50 coins, making 150 in all.
			Assert.Equal(coins + 150, CoinsManager.Instance.Coins);
			game.Wait(3f);
			Assert.Equal((coins + 150).ToString(), GameDriver.Counter(ConferenceWindow.Instance.coinText));

			// Four more calls open nothing, since both rewarded pop-ups are used.
			for (int i = 0; i < 4; i++)
			{
				game.Do("ConferenceWindow StartPopUps");
			}
			Assert.Equal(new[] { "ConferenceWindow" }, game.Open);
			game.Do("ConferenceWindow BackButton");
			game.Transition();
			game.Do("MenuWindow ShareButton");
			// Opened from the menu, the share pop-up shows its normal button and pays nothing.
			Assert.True(SharePopUp.Instance.buttonNormal.activeSelf);
			game.Do("SharePopUp ShareButton", "SharePopUp HidePopUpAction");
			Assert.Equal(coins + 150, CoinsManager.Instance.Coins);

			// The button is still there after the first tap.
			game.Do("MenuWindow CWButton");
			game.Wait(1f);
			game.Do("MenuWindow CWButton");
			game.Wait(1f);
			// Counting pieces of the split log finds the link opened twice, yet the coins rise by
			// 50 only once.
			Assert.Equal(2, game.Log.Split("OpenURL https://example.com/apps/word-search").Length - 1);
			Assert.Equal(coins + 200, CoinsManager.Instance.Coins);
		}
	}

	[Fact]
	public void FacebookLoginSyncsProgressShowsTheAvatarRestoresOnAFreshSaveAndDisconnects()
	{
		// A sync server of this test's own, so no other test's user data is met.
		Servers.StandInServer sync = new Servers.StandInServer();
		// The server must be started before BaseUrl is read; the finally block stops it even when
		// an assert fails.
		sync.Start(0);
		try
		{
			using (GameDriver game = new GameDriver())
			{
				// Set again after each Start and in each new driver, so every run of the game
				// talks to this test's server.
				ApplicationSettings.Instance.deploymentSettingsLive.fbSync = sync.BaseUrl;
				game.Do("MenuWindow PlayButton");
				game.Transition();
				game.Wait(2f);
				// One level is played before login, so the first backup already has progress in
				// it.
				PlayLevel(game);
				game.Wait(3f);
				game.Start();
				ApplicationSettings.Instance.deploymentSettingsLive.fbSync = sync.BaseUrl;

				game.Do("MenuWindow FBButton", "FBPopUp ConnectButton");
				game.Wait(2f);
				game.Do("FBPopUp HidePopUpAction");
				Assert.Equal(new[] { "MenuWindow" }, game.Open);
				Assert.True(FB.IsLoggedIn);
				// After login, buttons[1] is hidden and the avatar is shown with its picture
				// loaded.
				Assert.False(MenuWindow.Instance.buttons[1].gameObject.activeSelf);
				Assert.True(MenuWindow.Instance.avatarObject.activeSelf);
				Assert.NotNull(MenuWindow.Instance.avatarImage.overrideSprite);
				// LevelInfoComparer compares the three fields, because the decoded backup is a
				// separate LevelInfo value.
				Assert.Equal(new LevelInfo(0, 0, 0), Stored(sync).levelInfo, new LevelInfoComparer());

				// The next level is backed up in the background.
				game.Do("MenuWindow PlayButton");
				game.Transition();
				game.Wait(2f);
				PlayLevel(game);
				game.Wait(3f);
				// The backup made after the second level holds (0,0,1) and 70 points, with no
				// further tap.
				FacebookManager.FBData stored = Stored(sync);
				Assert.Equal(new LevelInfo(0, 0, 1), stored.levelInfo, new LevelInfoComparer());
				Assert.Equal(70, stored.points);
			}

			// A second driver starts from an empty save: top level 0 until login brings the backup
			// in.
			using (GameDriver game = new GameDriver())
			{
				ApplicationSettings.Instance.deploymentSettingsLive.fbSync = sync.BaseUrl;
				Assert.Equal(0, ApplicationLevelsSettings.Instance.levelSetNormal.GetTopLevel().currentLevel);
				game.Do("MenuWindow FBButton", "FBPopUp ConnectButton");
				game.Wait(2f);
				game.Do("FBPopUp HidePopUpAction");
				// After login the top level is index 2 and the points are 70, both from the
				// server.
				Assert.Equal(2, ApplicationLevelsSettings.Instance.levelSetNormal.GetTopLevel().currentLevel);
				Assert.Equal(70, PointsManager.Instance.Points);

				game.Do("MenuWindow SettingButton");
				Assert.True(SettingsPopUp.Instance.disconnectButton.activeSelf);
				// Disconnecting logs out, hides the disconnect button and avatar, and shows
				// buttons[1] again.
				game.Do("SettingsPopUp DisconnectButton");
				Assert.False(FB.IsLoggedIn);
				Assert.False(SettingsPopUp.Instance.disconnectButton.activeSelf);
				Assert.True(MenuWindow.Instance.buttons[1].gameObject.activeSelf);
				Assert.False(MenuWindow.Instance.avatarObject.activeSelf);

				// Progress is kept on this device after the disconnect.
				game.Start();
				Assert.Equal(2, ApplicationLevelsSettings.Instance.levelSetNormal.GetTopLevel().currentLevel);
			}
		}
		finally
		{
			sync.Stop();
		}
	}

	[Fact]
	public void AnExpiredSyncTokenIsRefreshedAndTheBackgroundBackupStillLands()
	{
		Servers.StandInServer sync = new Servers.StandInServer();
		sync.Start(0);
		try
		{
			using (GameDriver game = new GameDriver())
			{
				ApplicationSettings.Instance.deploymentSettingsLive.fbSync = sync.BaseUrl;
				game.Do("MenuWindow FBButton", "FBPopUp ConnectButton");
				game.Wait(2f);
				game.Do("FBPopUp HidePopUpAction");
				// Tokens are expired after login, so the next background backup meets an expired
				// token first.
				sync.ExpireTokens();

				game.Do("MenuWindow PlayButton");
				game.Transition();
				game.Wait(2f);
				PlayLevel(game);
				game.Wait(3f);
				// The 30 points of one level reach the server, so the token was refreshed and the
				// backup sent again.
				Assert.Equal(30, Stored(sync).points);
			}
		}
		finally
		{
			sync.Stop();
		}
	}

	[Fact]
	public void ConsentIsAskedOnceInTheEUNotificationsAreKeptWhileAwayAndTheDebugFlagShowsTheLog()
	{
		// The machine's culture is kept here and put back in the finally block, so later tests see
		// it unchanged.
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// This machine in the United States.
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			// Cached culture data is cleared after each change so the game reads the new culture.
			CultureInfo.CurrentCulture.ClearCachedData();
			using (GameDriver game = new GameDriver())
			{
				// With the en-US culture, no consent pop-up opens.
				Assert.Equal(new[] { "MenuWindow" }, game.Open);
			}

			// This machine in the United Kingdom.
			CultureInfo.CurrentCulture = new CultureInfo("en-GB");
			CultureInfo.CurrentCulture.ClearCachedData();
			using (GameDriver game = new GameDriver())
			{
				// With the en-GB culture, the consent pop-up opens above the menu.
				Assert.Equal(new[] { "GDPRPopUp", "MenuWindow" }, game.Open);
				game.Do("GDPRPopUp PrivacyButton");
				// The privacy button logs its link being opened.
				Assert.Contains("OpenURL https://example.com/wordgame/privacy", game.Log);
				game.Do("GDPRPopUp ConsentButton", "GDPRPopUp HidePopUpAction");
				Assert.Equal(new[] { "MenuWindow" }, game.Open);

				// Pausing schedules four notifications at 1, 2, 3 and 7 days, each with a message.
				game.Do("pause");
				Assert.Equal(new[] { 1.0, 2.0, 3.0, 7.0 }, NotificationManager.Scheduled.Select(n => n.Delay.TotalDays));
				Assert.All(NotificationManager.Scheduled, n => Assert.NotEqual("", n.Message));
				// Resuming cancels them; quitting schedules the four again.
				game.Do("resume");
				Assert.Empty(NotificationManager.Scheduled);
				game.Do("quit");
				Assert.Equal(4, NotificationManager.Scheduled.Count);


				// Consent is not asked again on the next start; a debug build lists the log lines.
				Environment.SetEnvironmentVariable("GAME_DEBUG", "1");
				// GAME_DEBUG is set before Start so this start opens the debug window, and the
				// consent pop-up does not come back.
				game.Start();
				Assert.Equal(new[] { "DebugWindow", "MenuWindow" }, game.Open);
				Assert.Contains("Using local: ConfigLanguage.xml", DebugWindow.Instance.logText.text);
			}
		}
		finally
		{
			// The flag and culture are reset even if an assert fails.
			Environment.SetEnvironmentVariable("GAME_DEBUG", null);
			CultureInfo.CurrentCulture = culture;
			CultureInfo.CurrentCulture.ClearCachedData();
		}
	}

	[Fact]
	public void SyncedProgressMergeKeepsTheFurtherSideOfEachField()
	{
		using (GameDriver game = new GameDriver())
		{
			// Local side: two levels done, 500 points, diploma index 1 with 4 words, no share
			// used, and four quests set.
			LevelSet set = ApplicationLevelsSettings.Instance.levelSetNormal;
			set.CompleteLevel(new LevelInfo(0, 0, 0), true);
			set.CompleteLevel(new LevelInfo(0, 0, 1), true);
			PointsManager.Instance.Points = 500;
			DiplomaManager.Instance.Index = 1;
			DiplomaManager.Instance.WordsCurrent = 4;
			ShareManager.Instance.consumedCount = 0;
			SetQuest(QuestManager.QuestType.Perfectionist, 2, 1);
			SetQuest(QuestManager.QuestType.JumboCombo, 1, 0);
			SetQuest(QuestManager.QuestType.BonusMaster, 4, 0);
			SetQuest(QuestManager.QuestType.HighTwentyFives, 10, 0);

			// getFBData gives the local state as a record; its fields are then overwritten to act
			// as the server's copy.
			FacebookManager.FBData remote = ApplicationSettings.Instance.getFBData();
			remote.levelInfo = new LevelInfo(0, 0, 0);
			remote.points = 900;
			remote.quests = Quests(QuestManager.QuestType.Perfectionist, 5, 0, QuestManager.QuestType.JumboCombo, 2, 1, QuestManager.QuestType.BonusMaster, 2, 0, QuestManager.QuestType.HighTwentyFives, 20, 0);
			// The merge keeps local (0,0,1) over remote (0,0,0) and remote 900 points over 500;
			// for the quests, Perfectionist keeps local (2,1) over (5,0), JumboCombo takes remote
			// (2,1), BonusMaster keeps local 4 and HighTwentyFives takes remote 20.
			FacebookManager.FBData upload = ApplicationSettings.Instance.updateFBData(remote);
			Assert.Equal(new LevelInfo(0, 0, 1), upload.levelInfo, new LevelInfoComparer());
			Assert.Equal(900, upload.points);
			Assert.Equal(new[] { 2, 1, 2, 1, 4, 0, 20, 0 }, QuestPairs(upload.quests));

			remote.levelInfo = new LevelInfo(0, 1, 0);
			remote.points = 300;
			remote.diplomaIndex = 2;
			remote.rateUsConsumed = true;
			remote.shareConsumedCount = 1;
			// Applying the remote record moves the level to (0,1,0) but keeps the local 500 points
			// over 300.
			ApplicationSettings.Instance.applyFBData(remote);
			Assert.Equal(new LevelInfo(0, 1, 0), set.FBGet(), new LevelInfoComparer());
			Assert.Equal(500, PointsManager.Instance.Points);
			// The higher remote diploma index 2 replaces 1, and the diploma's word count starts
			// again at 0.
			Assert.Equal(2, DiplomaManager.Instance.Index);
			Assert.Equal(0, DiplomaManager.Instance.WordsCurrent);
			Assert.True(RateUsManager.Instance.consumed);
			Assert.Equal(1, ShareManager.Instance.consumedCount);
			// After applying, every tutorial is marked consumed, and cross-promotion slot 0 is
			// marked consumed and hidden.
			Assert.All(TutorialManager.Instance.IsConsumed, Assert.True);
			Assert.True(ApplicationLiveXmlSettings.Instance.crossPromotionConfig[0].consumed);
			Assert.True(ApplicationLiveXmlSettings.Instance.crossPromotionConfig[0].hided);
			Assert.Equal(new[] { 2, 1, 2, 1, 4, 0, 0, 0 }, QuestPairs(ApplicationSettings.Instance.getFBData().quests));

			// Older synced progress removes nothing.
			remote.levelInfo = new LevelInfo(0, 0, 0);
			remote.diplomaIndex = 0;
			remote.rateUsConsumed = false;
			remote.shareConsumedCount = 0;
			ApplicationSettings.Instance.applyFBData(remote);
			Assert.Equal(new LevelInfo(0, 1, 0), set.FBGet(), new LevelInfoComparer());
			Assert.Equal(2, DiplomaManager.Instance.Index);
			Assert.True(RateUsManager.Instance.consumed);
			Assert.Equal(1, ShareManager.Instance.consumedCount);
		}
	}

	[Fact]
	public void QuestGoalsRiseWithEachRoundOneTimeQuestsEndAndDatedQuestsExpire()
	{
		using (GameDriver game = new GameDriver())
		{
			QuestManager quests = QuestManager.Instance;
			// Two steps leave Perfectionist short of its goal, so Award returns false.
			quests.Increase(QuestManager.QuestType.Perfectionist, 2);
			Assert.False(Quest(QuestManager.QuestType.Perfectionist).isReady);
			Assert.False(quests.Award(QuestManager.QuestType.Perfectionist));
			// 2 + 5 steps would make 7, but the value stops at the goal of 3; the award resets it
			// to 0 and raises the goal to 6.
			quests.Increase(QuestManager.QuestType.Perfectionist, 5);
			Assert.True(Quest(QuestManager.QuestType.Perfectionist).isReady);
			Assert.Equal(3, Quest(QuestManager.QuestType.Perfectionist).value);
			Assert.True(quests.Award(QuestManager.QuestType.Perfectionist));
			Assert.Equal(0, Quest(QuestManager.QuestType.Perfectionist).value);
			Assert.Equal(6, Quest(QuestManager.QuestType.Perfectionist).goal);

			// SocialButterfly ends after one award, which leaves 14 of the 15 quests active.
			quests.Increase(QuestManager.QuestType.SocialButterfly);
			Assert.True(quests.Award(QuestManager.QuestType.SocialButterfly));
			Assert.False(Quest(QuestManager.QuestType.SocialButterfly).isActive);
			Assert.Equal(14, quests.GetActiveCount());

			quests.Increase(QuestManager.QuestType.PerfectAttendance, 6);
			// After this award PerfectAttendance shows value 1 and goal 7.
			Assert.True(quests.Award(QuestManager.QuestType.PerfectAttendance));
			Assert.Equal(1, Quest(QuestManager.QuestType.PerfectAttendance).value);
			Assert.Equal(7, Quest(QuestManager.QuestType.PerfectAttendance).goal);

			// Next day: the streak goes on and the week's count stays.
			quests.Increase(QuestManager.QuestType.HighTwentyFives, 4);
			// Dates are written as "yyyy/MM/dd" strings and saved before the restart that checks
			// them.
			quests.PerfectAttendanceDateLast = DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd");
			quests.HighTwentyFivesDateStart = DateTime.Now.AddDays(-6).ToString("yyyy/MM/dd");
			ApplicationSettings.Instance.Save(true);
			game.Start();
			quests = QuestManager.Instance;
			// Last visit yesterday: the streak goes from 1 to 2; a week begun 6 days ago keeps its
			// 4.
			Assert.Equal(2, Quest(QuestManager.QuestType.PerfectAttendance).value);
			Assert.Equal(4, Quest(QuestManager.QuestType.HighTwentyFives).value);

			// Opened again the same day, in a week that began today: both stay.
			quests.HighTwentyFivesDateStart = DateTime.Now.ToString("yyyy/MM/dd");
			ApplicationSettings.Instance.Save(true);
			game.Start();
			quests = QuestManager.Instance;
			Assert.Equal(2, Quest(QuestManager.QuestType.PerfectAttendance).value);
			Assert.Equal(4, Quest(QuestManager.QuestType.HighTwentyFives).value);

			// Two days missed, a week gone: the streak starts again and so does the week.
			quests.PerfectAttendanceDateLast = DateTime.Now.AddDays(-3).ToString("yyyy/MM/dd");
			quests.HighTwentyFivesDateStart = DateTime.Now.AddDays(-7).ToString("yyyy/MM/dd");
			ApplicationSettings.Instance.Save(true);
			game.Start();
			quests = QuestManager.Instance;
			// Last visit 3 days ago sets the streak back to 1; a week begun 7 days ago drops to 0
			// and starts again today.
			Assert.Equal(1, Quest(QuestManager.QuestType.PerfectAttendance).value);
			Assert.Equal(0, Quest(QuestManager.QuestType.HighTwentyFives).value);
			Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), quests.HighTwentyFivesDateStart);
			// The end date uses the culture's short "d" format, not the "yyyy/MM/dd" of the start.
			Assert.Equal(DateTime.Now.AddDays(7).ToString("d"), quests.HighTwentyFivesDateEnd);

			// A reward earned is not lost to an expired week or a broken streak.
			quests.Increase(QuestManager.QuestType.HighTwentyFives, 25);
			// 25 HighTwentyFives steps and 1 + 6 PerfectAttendance steps make both ready before
			// their dates are set to expire.
			quests.Increase(QuestManager.QuestType.PerfectAttendance, 6);
			quests.HighTwentyFivesDateStart = DateTime.Now.AddDays(-8).ToString("yyyy/MM/dd");
			quests.PerfectAttendanceDateLast = DateTime.Now.AddDays(-3).ToString("yyyy/MM/dd");
			ApplicationSettings.Instance.Save(true);
			game.Start();
			Assert.True(Quest(QuestManager.QuestType.HighTwentyFives).isReady);
			Assert.Equal(25, Quest(QuestManager.QuestType.HighTwentyFives).value);
			Assert.True(Quest(QuestManager.QuestType.PerfectAttendance).isReady);
			Assert.Equal(7, Quest(QuestManager.QuestType.PerfectAttendance).value);
			// Perfectionist's raised goal and SocialButterfly's single award also survive the
			// restart.
			Assert.Equal(6, Quest(QuestManager.QuestType.Perfectionist).goal);
			Assert.Equal(1, Quest(QuestManager.QuestType.SocialButterfly).awarded);
		}
	}

	[Fact]
	public void SaveFileKeepsTheSocialFields()
	{
		using (GameDriver game = new GameDriver())
		{
			RateUsManager.Instance.firstShowed = true;
			RateUsManager.Instance.trigerCount = 3;
			RateUsManager.Instance.readyToDisplay = true;
			ShareManager.Instance.consumedCount = 1;
			ShareManager.Instance.firstShowed = true;
			ShareManager.Instance.trigerCount = 2;
			ShareManager.Instance.readyToDisplay = true;
			// An exact DateTime, so the save must keep the time to the second.
			DateTime next = new DateTime(2031, 5, 6, 7, 8, 9);
			PopQuizManager.Instance.nextAvailableTime = next;
			ApplicationLiveXmlSettings.CrossPromotionConfig slot = ApplicationLiveXmlSettings.Instance.crossPromotionConfig[1];
			slot.consumed = true;
			slot.hided = true;
			// The slot is written back into the list after its two fields change.
			ApplicationLiveXmlSettings.Instance.crossPromotionConfig[1] = slot;
			SetQuest(QuestManager.QuestType.BonusMaster, 4, 2);
			string start = DateTime.Now.AddDays(-2).ToString("yyyy/MM/dd");
			QuestManager.Instance.HighTwentyFivesDateStart = start;
			// "end" is kept as written; nothing rebuilds it from a start only 2 days back.
			QuestManager.Instance.HighTwentyFivesDateEnd = "end";
			ApplicationSettings.Instance.Save(true);

			game.Start();
			Assert.True(RateUsManager.Instance.firstShowed);
			Assert.Equal(3, RateUsManager.Instance.trigerCount);
			Assert.True(RateUsManager.Instance.readyToDisplay);
			// Not set before the save, so it loads as false.
			Assert.False(RateUsManager.Instance.consumed);
			Assert.Equal(1, ShareManager.Instance.consumedCount);
			Assert.True(ShareManager.Instance.firstShowed);
			Assert.Equal(2, ShareManager.Instance.trigerCount);
			Assert.True(ShareManager.Instance.readyToDisplay);
			Assert.Equal(next, PopQuizManager.Instance.nextAvailableTime);
			Assert.True(ApplicationLiveXmlSettings.Instance.crossPromotionConfig[1].consumed);
			Assert.True(ApplicationLiveXmlSettings.Instance.crossPromotionConfig[1].hided);
			// Slot 0 is untouched, showing that only slot 1 was marked.
			Assert.False(ApplicationLiveXmlSettings.Instance.crossPromotionConfig[0].consumed);
			Assert.Equal(4, Quest(QuestManager.QuestType.BonusMaster).value);
			Assert.Equal(2, Quest(QuestManager.QuestType.BonusMaster).awarded);
			Assert.Equal(start, QuestManager.Instance.HighTwentyFivesDateStart);
			Assert.Equal("end", QuestManager.Instance.HighTwentyFivesDateEnd);
		}
	}

	/// <summary>
	/// Spells every answer word of the current level on the wheel; the swipe tutorial's pop-up
	/// closes at the end of its Hide clip.
	/// </summary>
	private static void PlayLevel(GameDriver aGame)
	{
		// Words are spelled in the level's list order, with half a second after each for the
		// feedback.
		foreach (SingleWord word in ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().words)
		{
			aGame.Spell(word.word);
			aGame.Wait(0.5f);
			if (aGame.Open.Contains("TutorialPopUp"))
			{
				// Firing HideWindow ends the tutorial's Hide clip, so the next word reaches the
				// wheel.
				aGame.Do("TutorialPopUp HideWindow");
			}
		}
	}

	/// <summary>
	/// A dictionary word of that length made from the wheel's letters.
	/// </summary>
	private static string FindWord(string aLetters, int aLength)
	{
		// Each round extends every candidate by every wheel letter and keeps those that use no
		// letter more often than the wheel has it; with TOPS and length 3 that leaves 4 × 3 × 2 =
		// 24 strings.
		IEnumerable<string> words = new[] { "" };
		for (int i = 0; i < aLength; i++)
		{
			// Distinct drops the repeats that come from a letter shown twice, and ToList runs each
			// round once so the next round does not rebuild the earlier ones.
			words = words.SelectMany(w => aLetters.Select(c => w + c)).Where(w => w.All(c => w.Count(x => x == c) <= aLetters.Count(x => x == c))).Distinct().ToList();
		}
		// Candidates are lowercased for the dictionary check; First throws when no word of that
		// length exists.
		return words.First(w => DictionarySettings.Instance.CheckWord(w.ToLower()));
	}

	private static QuestItem Item(QuestManager.QuestType aType)
	{
		// Single throws unless exactly one card has that type.
		return QuestPopUp.Instance.content.GetComponentsInChildren<QuestItem>().Single(i => i.Quest.type == aType);
	}

	private static QuestManager.Quest Quest(QuestManager.QuestType aType)
	{
		return QuestManager.Instance.Quests.Single(q => q.type == aType);
	}

	/// <summary>
	/// Writes the fields directly, without going through Increase or Award.
	/// </summary>
	private static void SetQuest(QuestManager.QuestType aType, int aValue, int aAwarded)
	{
		Quest(aType).value = aValue;
		Quest(aType).awarded = aAwarded;
	}

	/// <summary>
	/// Synced quests in config order, zero but for the (type, value, awarded) triples given.
	/// </summary>
	private static List<FacebookManager.FBData.FBQuest> Quests(params object[] aTriples)
	{
		// One empty entry per local quest keeps the list in the same order and length as
		// QuestManager.Quests.
		List<FacebookManager.FBData.FBQuest> list = QuestManager.Instance.Quests.Select(q => new FacebookManager.FBData.FBQuest()).ToList();
		for (int i = 0; i < aTriples.Length; i += 3)
		{
			int index = QuestManager.Instance.Quests.IndexOf(Quest((QuestManager.QuestType)aTriples[i]));
			list[index] = new FacebookManager.FBData.FBQuest { value = (int)aTriples[i + 1], awarded = (int)aTriples[i + 2] };
		}
		return list;
	}

	/// <summary>
	/// (value, awarded) of Perfectionist, JumboCombo, BonusMaster and HighTwentyFives, in a row.
	/// </summary>
	private static int[] QuestPairs(List<FacebookManager.FBData.FBQuest> aQuests)
	{
		return new[] { QuestManager.QuestType.Perfectionist, QuestManager.QuestType.JumboCombo, QuestManager.QuestType.BonusMaster, QuestManager.QuestType.HighTwentyFives }
			.Select(t => aQuests[QuestManager.Instance.Quests.IndexOf(Quest(t))])
			.SelectMany(q => new[] { q.value, q.awarded }).ToArray();
	}

	/// <summary>
	/// The backup the sync server holds for this machine's Facebook user.
	/// </summary>
	private static FacebookManager.FBData Stored(Servers.StandInServer aServer)
	{
		// The backup is kept under the current access token string, so this must run while logged
		// in.
		string data = aServer.GetStoredData(AccessToken.CurrentAccessToken.TokenString);
		Assert.NotNull(data);
		// The server holds base64 text; it is decoded to bytes and read back with the game's own
		// FBLoad.
		return FacebookManager.Instance.FBLoad(new BinaryReader(new MemoryStream(Convert.FromBase64String(data))));
	}

	/// <summary>
	/// Lets Assert.Equal compare LevelInfo values by their three fields.
	/// </summary>
	private class LevelInfoComparer : IEqualityComparer<LevelInfo>
	{
		public bool Equals(LevelInfo a, LevelInfo b)
		{
			return a.currentWorld == b.currentWorld && a.currentLevelPack == b.currentLevelPack && a.currentLevel == b.currentLevel;
		}

		public int GetHashCode(LevelInfo a)
		{
			// Hashing by world alone agrees with Equals, since equal values always share a world.
			return a.currentWorld;
		}
	}
}
