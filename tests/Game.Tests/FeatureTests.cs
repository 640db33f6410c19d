/*
 * End-to-end xUnit tests that play the whole game through GameDriver, each on a new save folder. A
 * test sets its progress by completing levels in code, then enters a level through the menu's Play
 * button and the transition's two events. From there it plays with typed lines, drags over the
 * wheel letters and pointer taps. It then checks coins, hint stock, the diploma, the board tiles
 * and which windows are open. game.Start() boots again on the same save folder to check what a
 * restart keeps. The helpers at the end find board words, tiles and wheel letters under
 * GameWindow, and search the wheel's letter orders for dictionary words.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FeatureTests
{
	/// <summary>
	/// The assertions bear out that level (0,1,2) is a SpecialVersion1 daily bonus and (1,0,2) a
	/// SpecialVersion2 quiz. Completing every level before each one makes it the current level.
	/// </summary>
	[Fact]
	public void SpecialLevelsArePlayedFromTheWelcomeThroughTheRoundsToTheSummaryAndNext()
	{
		using (GameDriver game = new GameDriver())
		{
			LevelSet levelSet = ApplicationLevelsSettings.Instance.levelSet;
			CompleteLevelsBefore(new LevelInfo(0, 1, 2));
			EnterGame(game);

			Assert.Equal(LevelType.SpecialVersion1, levelSet.GetCurrentLevelData().type);
			SpecialWelcome welcome = GameWindow.Instance.board.boardSpecial.specialWelcome;
			Assert.True(welcome.gameObject.activeInHierarchy);
			Assert.Equal(LanguageSettings.Instance.GetString(209), welcome.message.text);
			Assert.True(GameWindow.Instance.playButton.isEnabled);

			game.Do("GameWindow PlayButton");
			game.Wait(3f);
			// Takes the first ordered pick of three wheel letters that the dictionary rejects.
			// First throws if every pick is a word. Spelling it must leave the first special slot
			// incomplete.
			string nonWord = Words(Wheel(), "", 3).First(w => !DictionarySettings.Instance.CheckWord(w.ToLower()));
			game.Spell(nonWord);
			game.Wait(1f);
			Assert.False(SpecialSlot(0).IsComplete);
			int coins = CoinsManager.Instance.Coins;
			// Round r checks a wheel of r + 4 letters and spells a word of r + 3 letters. That is
			// 3, 4, 5 and 6 letters, which gives the 18 coins below. The 4 s wait has to cover the
			// move to the next round before Wheel() is read again.
			for (int round = 0; round < 4; round++)
			{
				Assert.Equal(round + 4, Wheel().Length);
				game.Spell(SpellableWord(round + 3));
				game.Wait(4f);
			}
			game.Wait(4f);

			// Every tile of the four rounds (3 + 4 + 5 + 6) is a special coin; the pack's end pays too.
			Assert.Equal(coins + 18 + ApplicationLiveXmlSettings.Instance.coinsValueConfig.pack, CoinsManager.Instance.Coins);
			// The board's Stamp clip flies the special coins to the counter (the conference menu's
			// counter shows the pack's).
			game.Do("board ReleaseCoins");
			game.Wait(3f);
			// The counter shows only the 18 special coins, not the pack's payment.
			Assert.Equal((coins + 18).ToString(), GameDriver.Counter(GameWindow.Instance.scoreButton));
			// The summary line is string 204, the coin count and string 205, joined by spaces.
			Assert.Equal(string.Format("{0} {1} {2}", LanguageSettings.Instance.GetString(204), 18, LanguageSettings.Instance.GetString(205)), TextOf(GameWindow.Instance.board.boardSpecial.sumUpText));
			Assert.True(GameWindow.Instance.nextButton[0].isEnabled);
			// The daily bonus ends its pack: Next leads to the conference menu.
			game.Do("GameWindow NextButton");
			game.Wait(3f);
			game.Transition();
			Assert.True(levelSet.GetLevelData(new LevelInfo(0, 1, 2)).completed);
			Assert.Equal(new[] { "ConferenceWindow" }, game.Open);

			// These completions are made on the running game before Start boots again. The assert
			// on the level type below shows they carry over through the save folder.
			CompleteLevelsBefore(new LevelInfo(1, 0, 2));
			game.Start();
			EnterGame(game);
			// Read again because Start begins the game's process-wide state anew. The set read
			// before the restart would no longer be the one in use.
			levelSet = ApplicationLevelsSettings.Instance.levelSet;
			Assert.Equal(LevelType.SpecialVersion2, levelSet.GetCurrentLevelData().type);
			Assert.Equal(LanguageSettings.Instance.GetString(210), GameWindow.Instance.board.boardSpecial.specialWelcome.message.text);
			game.Do("GameWindow PlayButton");
			game.Wait(3f);
			coins = CoinsManager.Instance.Coins;
			int letters = 0;
			for (int round = 0; round < 3; round++)
			{
				// In the quiz each word spelled is one letter shorter than the wheel. The letters
				// are summed because the payment asserted below is one coin per letter plus the
				// pack's coins.
				string word = SpellableWord(Wheel().Length - 1);
				letters += word.Length;
				game.Spell(word);
				game.Wait(4f);
			}
			// Finding words does not end the quiz. No Next button is enabled until its time runs
			// out.
			Assert.DoesNotContain(GameWindow.Instance.nextButton, b => b.isEnabled);
			// The quiz ends only when its time (80 s) is up.
			game.Wait(80f);
			Assert.Equal(coins + letters + ApplicationLiveXmlSettings.Instance.coinsValueConfig.pack, CoinsManager.Instance.Coins);
			// The quiz summary shows its text followed by the number of words found, here the
			// three spelled.
			Assert.Equal(string.Format("{0} {1}", LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_STUM_SUM_UP_2), 3), TextOf(GameWindow.Instance.stump.sumUpText2));
			Assert.True(GameWindow.Instance.nextButton[1].isEnabled);
			game.Do("GameWindow NextButton");
			game.Wait(3f);
			game.Transition();
			Assert.True(levelSet.GetLevelData(new LevelInfo(1, 0, 2)).completed);
			Assert.Equal(new[] { "ConferenceWindow" }, game.Open);
			// No exception may have been recorded by the engine during the whole run.
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	[Fact]
	public void BonusWordsFillTheDiplomaAndCollectingAFullOnePaysItsCoins()
	{
		using (GameDriver game = new GameDriver())
		{
			EnterGame(game);
			// "top" is a board word that ends the swipe tutorial. "opt" is a bonus word, one not
			// on the board, so it goes into the diploma.
			SpellAndEndTutorial(game, "top");
			game.Spell("opt");
			game.Wait(1f);
			Assert.Equal(1, DiplomaManager.Instance.WordsCurrent);
			// The diploma tutorial points at the diploma; opening and leaving it ends the tutorial.
			game.Do("diploma Clicked");
			Assert.Contains("DiplomaPopUp", game.Open);
			Assert.Equal("1/5", DiplomaPopUp.Instance.progressText.text);
			Assert.False(DiplomaPopUp.Instance.collectButton.gameObject.activeSelf);
			// HidePopUpAction and HideWindow stand for the ends of the pop-up's and the tutorial's
			// Hide clips, played as typed lines.
			game.Do("DiplomaPopUp ExitButton", "DiplomaPopUp HidePopUpAction", "TutorialPopUp HideWindow");
			Assert.Equal(new[] { "GameWindow" }, game.Open);

			// A bonus word counts once.
			game.Spell("opt");
			Assert.Equal(1, DiplomaManager.Instance.WordsCurrent);
			// Four more distinct bonus words bring the diploma to 5 of 5, so it is full.
			foreach (string word in new[] { "spot", "post", "pots", "tops" })
			{
				game.Spell(word);
			}
			game.Wait(1f);
			Assert.True(DiplomaManager.Instance.IsFull);
			game.Do("diploma Clicked");
			game.Wait(0.5f);
			Assert.Equal("5/5", DiplomaPopUp.Instance.progressText.text);
			Assert.True(DiplomaPopUp.Instance.collectButton.gameObject.activeSelf);
			int coins = CoinsManager.Instance.Coins;
			// Collecting a full diploma pays 25 coins at once. The score counter only catches up
			// after the wait below.
			game.Do("DiplomaPopUp CollectButton", "DiplomaPopUp HidePopUpAction");
			Assert.Equal(coins + 25, CoinsManager.Instance.Coins);
			Assert.Equal(new[] { "GameWindow" }, game.Open);
			game.Wait(3f);
			Assert.Equal((coins + 25).ToString(), GameDriver.Counter(GameWindow.Instance.scoreButton));

			game.Start();
			// After a restart the coins are kept and the diploma starts again at 0, now needing 10
			// words.
			Assert.Equal(coins + 25, CoinsManager.Instance.Coins);
			Assert.Equal(0, DiplomaManager.Instance.WordsCurrent);
			Assert.Equal(10, DiplomaManager.Instance.WordsMax);
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	[Fact]
	public void EscapeOnTheDiplomaPopUpGivesTheWheelBack()
	{
		using (GameDriver game = new GameDriver())
		{
			EnterGame(game);
			SpellAndEndTutorial(game, "top");
			game.Do("diploma Clicked");
			Assert.Contains("DiplomaPopUp", game.Open);
			// Escape starts the pop-up's hide; the HidePopUpAction line ends it.
			game.Do("key Escape", "DiplomaPopUp HidePopUpAction");
			Assert.Equal(new[] { "GameWindow" }, game.Open);
			game.Spell("pot");
			Assert.True(BoardWordOf("pot").IsComplete);
			// Once the pop-up is closed, the wheel takes words again and the diploma's animator is
			// back in its Roll state.
			Assert.Equal("Roll", GameWindow.Instance.diploma.GetComponent<Animator>().CurrentState);
		}
	}

	[Fact]
	public void ShuffleAndEachHintArePaidFromFreeStockThenCoinsAndTheShopOpensWhenCoinsAreShort()
	{
		using (GameDriver game = new GameDriver())
		{
			// Completing every level before (1,0,0) unlocks all four hints, the wizard being the
			// last. The test then starts with 200 coins and a free stock of each hint.
			CompleteLevelsBefore(new LevelInfo(1, 0, 0));
			TutorialManager.Instance.TurnOff();
			EnterGame(game);
			HintManager hints = HintManager.Instance;
			Assert.Equal(200, CoinsManager.Instance.Coins);

			// Shuffle: the same letters in other places, and the wheel takes words again after it.
			string before = string.Join(";", Stump().Select(l => l.name + l.transform.localPosition.x + "," + l.transform.localPosition.y));
			game.Do("GameWindow ShuffleButton");
			Assert.NotEqual(before, string.Join(";", Stump().Select(l => l.name + l.transform.localPosition.x + "," + l.transform.localPosition.y)));
			game.Wait(1f);
			Assert.True(GameWindow.Instance.shuffleButton.isEnabled);
			game.Spell("one");
			Assert.True(BoardWordOf("one").IsComplete);

			// Inspire: one letter, from the free stock.
			int visible = VisibleTiles();
			Assert.True(GameWindow.Instance.inspireButton.isEnabled);
			game.Do("GameWindow InspireButton");
			Assert.Equal(visible + 1, VisibleTiles());
			// One inspire uses one from the free stock, leaving 2, and shows exactly one more
			// tile.
			Assert.Equal(2, hints.GetAmount(HintManager.HintType.Inspire));

			// Choice: the tapped tile.
			game.Do("GameWindow ChoiceButton");
			Assert.True(GameWindow.Instance.hintDim.gameObject.activeSelf);
			// HiddenTiles returns a list taken before the tap, so revealing the tile does not
			// change it.
			BoardLetter tile = HiddenTiles("stone").First();
			Tap(game, tile.gameObject);
			Assert.True(tile.IsLetterVisible);
			Assert.Equal(1, hints.GetAmount(HintManager.HintType.Choice));
			game.Do("hintDim BrightEnded");
			Assert.False(GameWindow.Instance.hintDim.gameObject.activeSelf);

			// Wizard: the whole tapped word.
			game.Do("GameWindow WizzardButton");
			Tap(game, HiddenTiles("note").First().gameObject);
			Assert.True(BoardWordOf("note").IsComplete);
			Assert.Equal(0, hints.GetAmount(HintManager.HintType.Wizard));
			game.Do("hintDim BrightEnded");
			// With the free wizard stock at 0, the wizard button shows its coin price of 100.
			Assert.Equal("100", TextOf(GameWindow.Instance.wizardButton.text.transform));

			// Reveal: the touched wheel letter, in every word.
			StumpLetter t = Stump().First(l => l.Letter == "T");
			int hiddenT = HiddenTiles(null).Count(l => l.Letter == "T");
			game.Do("GameWindow RevealButton");
			// Reveal waits for a wheel letter to be touched, which a drag over one letter does.
			// The shown Ts are counted over the whole board.
			game.Do("drag " + t.name);
			Assert.True(HiddenTiles(null).Count(l => l.Letter == "T") < hiddenT);
			Assert.Equal(0, hints.GetAmount(HintManager.HintType.Reveal));
			Assert.Equal(200, CoinsManager.Instance.Coins);
			game.Do("hintDim BrightEnded");

			// With no free stock left the hint is paid in coins.
			game.Do("GameWindow WizzardButton");
			Tap(game, HiddenTiles("tone").First().gameObject);
			Assert.True(BoardWordOf("tone").IsComplete);
			// No free stock is left, so the wizard costs 100 coins: 200 - 100 = 100.
			Assert.Equal(100, CoinsManager.Instance.Coins);
			game.Do("hintDim BrightEnded");
			// Picks a wheel letter that still has a hidden tile somewhere, so the paid reveal has
			// something to show.
			StumpLetter hidden = Stump().First(l => HiddenTiles(null).Any(b => b.Letter == l.Letter));
			game.Do("GameWindow RevealButton", "drag " + hidden.name, "hintDim BrightEnded");
			// The paid reveal costs 75 coins: 100 - 75 = 25.
			Assert.Equal(25, CoinsManager.Instance.Coins);

			// Leaving hint mode costs nothing and gives the wheel back.
			game.Do("GameWindow ChoiceButton", "hintDim ExitButton", "hintDim BrightEnded");
			Assert.False(GameWindow.Instance.hintDim.gameObject.activeSelf);
			Assert.Equal(1, hints.GetAmount(HintManager.HintType.Choice));
			game.Spell("son");
			Assert.True(BoardWordOf("son").IsComplete);

			// Too few coins: the shop opens and nothing is paid.
			game.Do("GameWindow WizzardButton");
			Assert.Contains("ShopPopUp", game.Open);
			Assert.False(GameWindow.Instance.hintDim.gameObject.activeSelf);
			Assert.Equal(25, CoinsManager.Instance.Coins);
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	[Fact]
	public void RewardedVideosGiveAHintCoinsAndADailyBonusReplay()
	{
		using (GameDriver game = new GameDriver())
		{
			// With level (0,0,2) current the hint video button is enabled. Its hint shows one tile
			// without using stock or coins, then the button turns off.
			CompleteLevelsBefore(new LevelInfo(0, 0, 2));
			TutorialManager.Instance.TurnOff();
			EnterGame(game);
			int coins = CoinsManager.Instance.Coins;
			int inspire = HintManager.Instance.GetAmount(HintManager.HintType.Inspire);
			int visible = VisibleTiles();
			Assert.True(GameWindow.Instance.hintRewardedVideoButton.isEnabled);
			game.Do("GameWindow HintRewardedVideoButton");
			game.Wait(1.5f);
			Assert.Equal(visible + 1, VisibleTiles());
			Assert.Equal(coins, CoinsManager.Instance.Coins);
			Assert.Equal(inspire, HintManager.Instance.GetAmount(HintManager.HintType.Inspire));
			Assert.False(GameWindow.Instance.hintRewardedVideoButton.isEnabled);

			game.Do("diploma Clicked");
			Assert.True(DiplomaPopUp.Instance.coinsButton.gameObject.activeSelf);
			// The diploma's coins video pays 25 coins once the pop-up has hidden.
			game.Do("DiplomaPopUp CoinsButton");
			game.Wait(1.5f);
			game.Do("DiplomaPopUp HidePopUpAction");
			Assert.Equal(coins + 25, CoinsManager.Instance.Coins);
			Assert.Equal(new[] { "GameWindow" }, game.Open);

			CompleteLevelsBefore(new LevelInfo(0, 1, 2));
			game.Start();
			EnterGame(game);
			game.Do("GameWindow PlayButton");
			// The daily bonus ends when its time is up.
			game.Wait(130f);
			Assert.True(GameWindow.Instance.restartRewardedVideoButton.isEnabled);
			game.Do("GameWindow RestartRewardedVideoButton");
			game.Wait(3f);
			Assert.True(ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevel().Compare(new LevelInfo(0, 1, 2)));
			Assert.True(GameWindow.Instance.board.boardSpecial.specialWelcome.gameObject.activeInHierarchy);
			Assert.True(GameWindow.Instance.playButton.isEnabled);
			// After one replay the daily bonus offers no further rewarded video.
			Assert.False(AdsManager.Instance.ShowRewardedVideoAdAtDailyBonus());
			Assert.Empty(EngineHost.Exceptions);
		}
	}

	[Fact]
	public void TappingAFoundWordOpensItsDictionaryEntry()
	{
		using (GameDriver game = new GameDriver())
		{
			EnterGame(game);
			SpellAndEndTutorial(game, "top");
			// Taps the middle tile of the found word "top". Any tile of a found word opens its
			// dictionary entry.
			Tap(game, BoardWordOf("top").GetComponentsInChildren<BoardLetter>()[1].gameObject);
			Assert.Contains("DictionaryPopUp", game.Open);
			Assert.Equal("top", DictionaryPopUp.Instance.wordText.text);
			Text entry = DictionaryPopUp.Instance.dictionary.GetComponent<Text>();
			Assert.True(EngineHost.RunUntil(() => entry.text != "Loading...", 10f));
			Assert.Contains("the highest part of something", entry.text);
			game.Do("DictionaryPopUp ExitButton", "DictionaryPopUp HidePopUpAction");
			Assert.Equal(new[] { "GameWindow" }, game.Open);

			// The stand-in service has no entry for "pot", the board's second word (tiles 3 to 5).
			game.Spell("pot");
			game.Do("click boardWordPrefab(Clone)/boardLetterPrefab(Clone)#3");
			Assert.Equal("pot", DictionaryPopUp.Instance.wordText.text);
			Assert.True(EngineHost.RunUntil(() => entry.text != "Loading...", 10f));
			Assert.Equal("No entry is found.", entry.text);
		}
	}

	[Fact]
	public void TheSwipeTutorialOpensTheFirstLevelAndTheDiplomaTutorialEndsAtATap()
	{
		using (GameDriver game = new GameDriver())
		{
			EnterGame(game);
			Assert.Contains("TutorialPopUp", game.Open);
			Assert.Equal(TutorialManager.TutorialType.Swipe, TutorialManager.Instance.Type);
			// During the swipe tutorial the board and the shuffle button are off.
			Assert.False(GameWindow.Instance.board.IsEnabled);
			Assert.False(GameWindow.Instance.shuffleButton.isEnabled);
			// A word on the wheel ends the swipe tutorial.
			SpellAndEndTutorial(game, "top");
			Assert.True(GameWindow.Instance.board.IsEnabled);

			game.Spell("opt");
			game.Wait(1f);
			Assert.Contains("TutorialPopUp", game.Open);
			Assert.Equal(TutorialManager.TutorialType.Diploma, TutorialManager.Instance.Type);
			// A tap before the clip allows it does nothing; after it, the tap ends the tutorial.
			game.Do("click TutorialPopUp");
			Assert.True(TutorialManager.Instance.IsWorking);
			// EnableCancel stands for the tutorial clip's event that lets a tap close it. The tap,
			// then the end of the Hide clip, close the tutorial.
			game.Do("TutorialPopUp EnableCancel", "click TutorialPopUp", "TutorialPopUp HideWindow");
			Assert.Equal(new[] { "GameWindow" }, game.Open);
			game.Spell("pot");
			Assert.True(BoardWordOf("pot").IsComplete);

			// Each tutorial shows once, also after a restart.
			game.Start();
			EnterGame(game);
			Assert.Equal(new[] { "GameWindow" }, game.Open);
		}
	}

	[Fact]
	public void CoinTilesArePlacedTheSameWayEveryRunWithTheConfiguredCountsAndValues()
	{
		using (GameDriver game = new GameDriver())
		{
			// Each level becomes a string of its words' bonus marks. The list is taken again after
			// Start, so equal lists mean the coin tiles are placed the same way in every run.
			Func<List<string>> layout = () => new[] { ApplicationLevelsSettings.Instance.levelSetNormal, ApplicationLevelsSettings.Instance.levelSetCross }.SelectMany(s => s.worlds).SelectMany(w => w.levelPacks).SelectMany(p => p.levels).Select(l => string.Join(",", l.words.Select(w => w.bonus))).ToList();
			List<string> first = layout();
			foreach (LevelSet set in new[] { ApplicationLevelsSettings.Instance.levelSetNormal, ApplicationLevelsSettings.Instance.levelSetCross })
			{
				List<LevelPack> packs = set.worlds.SelectMany(w => w.levelPacks).ToList();
				for (int p = 0; p < packs.Count; p++)
				{
					for (int l = 0; l < packs[p].levels.Count; l++)
					{
						string bonus = string.Concat(packs[p].levels[l].words.Select(w => w.bonus));
						// Z counts 1, Y 5 and X 10. For example "ZYZ" gives 1 + 5 + 1 = 7, in the
						// B range 5..8 with one silver coin. Five Zs make 5, which stays all
						// bronze.
						int points = bonus.Count(c => c == 'Z') + 5 * bonus.Count(c => c == 'Y') + 10 * bonus.Count(c => c == 'X');
						if (p == 0)
						{
							// coins_in_levels[0] covers the first pack of each set: no coins.
							Assert.Equal(0, points);
						}
						else if (l % 3 == 2)
						{
							// Every third level of a pack takes the B range.
							Assert.InRange(points, 5, 8);
						}
						else
						{
							Assert.InRange(points, 1, 3);
						}
						// Points above 5 take a silver coin (5), the rest are bronze (1).
						Assert.Equal(points > 5 ? 1 : 0, bonus.Count(c => c == 'Y'));
						Assert.Equal(0, bonus.Count(c => c == 'X'));
					}
				}
			}

			game.Start();
			Assert.Equal(first, layout());
		}
	}

	[Fact]
	public void HintsUnlockAtTheirConfiguredLevelAndStayUnlocked()
	{
		using (GameDriver game = new GameDriver())
		{
			HintManager hints = HintManager.Instance;
			// inspire from Level 2 (0,0,1), choice from Level 4 (0,1,0), reveal from Level 5 (0,1,1), wizard from Level 6 (1,0,0).
			Assert.False(hints.IsHintAvailable(HintManager.HintType.Inspire, 0, 0, 0));
			Assert.True(hints.IsHintAvailable(HintManager.HintType.Inspire, 0, 0, 1));
			Assert.False(hints.IsHintAvailable(HintManager.HintType.Choice, 0, 0, 2));
			Assert.True(hints.IsHintAvailable(HintManager.HintType.Choice, 0, 1, 0));
			Assert.False(hints.IsHintAvailable(HintManager.HintType.Reveal, 0, 1, 0));
			Assert.True(hints.IsHintAvailable(HintManager.HintType.Reveal, 0, 1, 1));
			Assert.False(hints.IsHintAvailable(HintManager.HintType.Wizard, 0, 1, 2));
			Assert.True(hints.IsHintAvailable(HintManager.HintType.Wizard, 1, 0, 0));
			// Once unlocked a hint stays so, also on an earlier level and after a restart.
			Assert.True(hints.IsHintAvailable(HintManager.HintType.Wizard, 0, 0, 0));
			game.Wait(0.5f);
			game.Start();
			Assert.True(HintManager.Instance.IsHintAvailable(HintManager.HintType.Wizard, 0, 0, 0));

			// The free stock never goes below zero.
			HintManager.Instance.ChangeAmount(HintManager.HintType.Reveal, -5);
			Assert.Equal(0, HintManager.Instance.GetAmount(HintManager.HintType.Reveal));
		}
	}

	/// <summary>
	/// The menu's Play button, then both transition events, then 2 s for the level to open.
	/// </summary>
	private static void EnterGame(GameDriver aGame)
	{
		aGame.Do("MenuWindow PlayButton");
		aGame.Transition();
		aGame.Wait(2f);
	}

	/// <summary>
	/// A word that ends the running tutorial, and the end of the tutorial's Hide clip.
	/// </summary>
	private static void SpellAndEndTutorial(GameDriver aGame, string aWord)
	{
		aGame.Spell(aWord);
		aGame.Wait(1f);
		aGame.Do("TutorialPopUp HideWindow");
	}

	/// <summary>
	/// Sends down, up and click in that order, as a real tap does, then runs 0.2 s so the handlers
	/// take effect.
	/// </summary>
	private static void Tap(GameDriver aGame, GameObject aObject)
	{
		EngineHost.PointerDown(aObject);
		EngineHost.PointerUp(aObject);
		EngineHost.PointerClick(aObject);
		aGame.Wait(0.2f);
	}

	private static string TextOf(Component aComponent)
	{
		return aComponent.GetComponent<Text>().text;
	}

	private static StumpLetter[] Stump()
	{
		return GameWindow.Instance.stump.GetComponentsInChildren<StumpLetter>();
	}

	private static BoardWord BoardWordOf(string aWord)
	{
		// Throws if no board word matches, so a misspelt word fails the test here.
		return GameWindow.Instance.board.GetComponentsInChildren<BoardWord>().First(w => w.Word == aWord);
	}

	private static BoardWord SpecialSlot(int aRound)
	{
		// The board's words in child order, one slot per special round.
		return GameWindow.Instance.board.GetComponentsInChildren<BoardWord>()[aRound];
	}

	/// <summary>
	/// The hidden tiles of one word, or of the whole board with null.
	/// </summary>
	private static IEnumerable<BoardLetter> HiddenTiles(string aWord)
	{
		// The cast gives both branches of the conditional a common type.
		Component root = aWord == null ? (Component)GameWindow.Instance.board : BoardWordOf(aWord);
		return root.GetComponentsInChildren<BoardLetter>().Where(l => !l.IsLetterVisible).ToList();
	}

	private static int VisibleTiles()
	{
		return GameWindow.Instance.board.GetComponentsInChildren<BoardLetter>().Count(l => l.IsLetterVisible);
	}

	private static void CompleteLevelsBefore(LevelInfo aLevel)
	{
		LevelSet levelSet = ApplicationLevelsSettings.Instance.levelSet;
		// Walks the level order from (0,0,0) with GetNextLevel, completing each level until it
		// reaches aLevel, which stays uncompleted. For example, (0,0,2) completes (0,0,0) and
		// (0,0,1); (0,0,0) completes none.
		for (LevelInfo l = new LevelInfo(0, 0, 0); !l.Compare(aLevel); l = levelSet.GetNextLevel(l))
		{
			levelSet.CompleteLevel(l, true);
		}
	}

	private static string Wheel()
	{
		// The wheel letters concatenated in child order.
		return string.Concat(GameWindow.Instance.stump.GetComponentsInChildren<StumpLetter>().Select(l => l.Letter));
	}

	/// <summary>
	/// A dictionary word of the given length spelled from the wheel's letters.
	/// </summary>
	private static string SpellableWord(int aLength)
	{
		string letters = Wheel();
		// FirstOrDefault gives null when no ordered pick is a dictionary word. Spell then throws
		// on the null word.
		return Words(letters, "", aLength).FirstOrDefault(w => DictionarySettings.Instance.CheckWord(w.ToLower()));
	}

	/// <summary>
	/// Lazily yields every ordered pick of aLength letters, each position used once. For example,
	/// "ABC" with 2 gives AB, AC, BA, BC, CA, CB. Repeated letters give repeated strings, and
	/// callers that take First stop the search early.
	/// </summary>
	private static IEnumerable<string> Words(string aLetters, string aPrefix, int aLength)
	{
		// Once the prefix is long enough it is yielded and the branch ends. With aLength 0 only ""
		// comes out.
		if (aPrefix.Length == aLength)
		{
			yield return aPrefix;
			yield break;
		}
		for (int i = 0; i < aLetters.Length; i++)
		{
			// Removes the picked letter from the rest so no wheel letter is used twice in one
			// word.
			foreach (string w in Words(aLetters.Remove(i, 1), aPrefix + aLetters[i], aLength))
			{
				yield return w;
			}
		}
	}
}
