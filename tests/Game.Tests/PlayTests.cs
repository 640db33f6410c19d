// Playing levels: words on the wheel, the board, coins, the success pop-up and the next level, the
// crossword, leaving a level, and progress kept across a restart.
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void ANormalLevelIsPlayedWordByWordPaysItsCoinTilesAndNextLoadsTheNextLevel()
	{
		using (GameDriver game = new GameDriver())
		{
			LevelSet set = ApplicationLevelsSettings.Instance.levelSet;
			// A save where Level 1 to Level 4 are done: Play opens Level 5, the last normal level of
			// the second pack, whose words carry coin tiles.
			for (int i = 0; i < 4; i++)
			{
				set.CompleteLevel(new LevelInfo(0, i / 3, i % 3), true);
			}
			game.Do("MenuWindow PlayButton");
			game.Transition();
			game.Wait(2f);
			Assert.Equal(new LevelInfo(0, 1, 1), set.GetCurrentLevel());
			Level level = set.GetCurrentLevelData();
			Assert.Equal("Level 5", level.name);
			int coins = CoinsManager.Instance.Coins;
			int tiles = level.words.Sum(w => w.bonus.Sum(c => c == 'X' ? 10 : c == 'Y' ? 5 : c == 'Z' ? 1 : 0));
			Assert.True(tiles > 0);
			Animator feedback = GameWindow.Instance.board.wordText.GetComponent<Animator>();

			Say(game, "ant");
			Assert.Equal("Valid", feedback.CurrentState);
			BoardWord ant = GameWindow.Instance.board.GetComponentsInChildren<BoardWord>().Single(w => w.Word == "ant");
			Assert.True(ant.IsComplete);
			Assert.All(ant.GetComponentsInChildren<BoardLetter>(), l => Assert.True(l.IsLetterVisible));
			SingleWord saved = level.words.Single(w => w.word == "ant");
			Assert.True(Enumerable.Range(0, 3).All(saved.IsUnlockedLettersUnlocked));
			Say(game, "ant");
			Assert.Equal("Repeat", feedback.CurrentState);
			Say(game, "pan");
			Say(game, "tpl");
			Assert.Equal("Invalid", feedback.CurrentState);
			Assert.False(GameWindow.Instance.board.IsComplete());
			foreach (string word in new[] { "tan", "plan", "plant" })
			{
				Say(game, word);
			}
			game.Wait(3f);

			Assert.Contains("LevelSuccessPopUp", game.Open);
			Assert.True(set.GetLevelData(new LevelInfo(0, 1, 1)).completed);
			// the coin tiles; the daily bonus still ends the pack (the level was not perfect: one
			// invalid, one repeat)
			Assert.Equal(coins + tiles, CoinsManager.Instance.Coins);
			Assert.Equal(50, PointsManager.Instance.Points);
			LevelSuccessPopUp popUp = LevelSuccessPopUp.Instance;
			Assert.Equal("Green Valley", popUp.titleText.text);
			Assert.Equal("High Noon", popUp.universityText.text);
			Assert.Equal("2/2", popUp.progressText.text);
			Assert.Equal("SCORE: 50", popUp.scoreText.text);
			Assert.False(popUp.GetComponent<Animator>().GetBool("IsPerfect"));

			game.Do("LevelSuccessPopUp NextButton", "LevelSuccessPopUp HidePopUpAction");
			game.Wait(2f);
			Assert.DoesNotContain("LevelSuccessPopUp", game.Open);
			Assert.Equal(new LevelInfo(0, 1, 2), set.GetCurrentLevel());
			Assert.True(GameWindow.Instance.board.boardSpecial.specialWelcome.gameObject.activeInHierarchy);
		}
	}

	[Fact]
	public void ACrosswordLevelRevealsTheSharedCellInTheCrossingWord()
	{
		using (GameDriver game = new GameDriver())
		{
			EnterCrosswordMode(game);
			Assert.True(ApplicationLevelsSettings.Instance.IsCrossMode());
			Level level = ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData();
			Assert.Equal(LevelType.Crossword, level.type);
			// ram (across from 0;0) and arm (down from 1;0) share the A; arm and mar (across from
			// 1;2) share the M.
			BoardWord[] words = GameWindow.Instance.board.GetComponentsInChildren<BoardWord>();
			BoardLetter[] arm = words.Single(w => w.Word == "arm").GetComponentsInChildren<BoardLetter>();
			Assert.All(arm, l => Assert.False(l.IsLetterVisible));

			Say(game, "ram");
			Assert.Equal(new[] { true, false, false }, arm.Select(l => l.IsLetterVisible));
			Say(game, "mar");
			Assert.Equal(new[] { true, false, true }, arm.Select(l => l.IsLetterVisible));
			Assert.False(GameWindow.Instance.board.IsComplete());
			Say(game, "arm");
			game.Wait(3f);

			Assert.Contains("LevelSuccessPopUp", game.Open);
			Assert.Equal("CROSSWORD COMPLETE!", LevelSuccessPopUp.Instance.titleText.text);
			Assert.True(level.completed);
		}
	}

	[Fact]
	public void HintsOnACrossingCellAreKeptAsThatCellOfTheCrossingWord()
	{
		using (GameDriver game = new GameDriver())
		{
			EnterCrosswordMode(game);
			// The shared A is the first letter of arm (down) and the second of ram (across); the
			// chosen tile is the cell's shown one.
			BoardLetter a = Word("arm")[0];
			Assert.Same(Word("ram")[1], a.CrossFriend);
			game.Do("GameWindow ChoiceButton");
			EngineHost.PointerDown(a.gameObject);
			EngineHost.PointerUp(a.gameObject);
			game.Wait(1f);
			Assert.Equal(new[] { false, true, false }, Word("ram").Select(l => l.IsLetterVisible));
			// The revealed M's: the last letter of arm, which is the first of mar, and ram's own.
			game.Do("GameWindow RevealButton");
			GameObject m = GameWindow.Instance.stump.GetComponentsInChildren<StumpLetter>().Single(l => l.Letter == "M").gameObject;
			EngineHost.PointerDown(m);
			game.Wait(0.2f);
			EngineHost.PointerUp(m);
			game.Wait(1f);
			Assert.Equal(new[] { true, false, true }, Word("arm").Select(l => l.IsLetterVisible));
			Assert.Equal(new[] { true, false, false }, Word("mar").Select(l => l.IsLetterVisible));

			game.Start();
			game.Do("MenuWindow CrossButton");
			game.Transition();
			game.Wait(2f);
			Assert.Equal(new[] { true, false, true }, Word("arm").Select(l => l.IsLetterVisible));
			Assert.Equal(new[] { false, true, true }, Word("ram").Select(l => l.IsLetterVisible));
			Assert.Equal(new[] { true, false, false }, Word("mar").Select(l => l.IsLetterVisible));
		}
	}

	[Fact]
	public void TheMenuButtonAndEscapeLeaveALevelAndProgressOutlivesARestart()
	{
		using (GameDriver game = new GameDriver())
		{
			game.Do("MenuWindow PlayButton");
			game.Transition();
			game.Wait(2f);
			PlayFirstLevelAndNext(game);
			Say(game, "eat");
			game.Do("GameWindow MenuButton");
			game.Wait(1f);
			game.Transition();
			Assert.Contains("LevelWindow", game.Open);
			Assert.DoesNotContain("GameWindow", game.Open);
			int coins = CoinsManager.Instance.Coins;
			int points = PointsManager.Instance.Points;
			Assert.Equal(40, points);

			game.Start();
			LevelSet set = ApplicationLevelsSettings.Instance.levelSet;
			Assert.Equal(new[] { "MenuWindow" }, game.Open);
			Assert.Equal(coins, CoinsManager.Instance.Coins);
			Assert.Equal(points, PointsManager.Instance.Points);
			Assert.True(set.GetLevelData(new LevelInfo(0, 0, 0)).completed);
			Assert.False(set.GetLevelData(new LevelInfo(0, 0, 1)).completed);
			game.Do("MenuWindow PlayButton");
			game.Transition();
			game.Wait(2f);
			Assert.Equal(new LevelInfo(0, 0, 1), set.GetCurrentLevel());
			Assert.Equal(new[] { true, true, true }, Word("eat").Select(l => l.IsLetterVisible));
			Assert.Equal(new[] { false, false, false }, Word("mat").Select(l => l.IsLetterVisible));
			game.Do("key Escape");
			game.Wait(1f);
			game.Transition();
			Assert.Contains("LevelWindow", game.Open);
			Assert.DoesNotContain("GameWindow", game.Open);
		}
	}

	[Fact]
	public void InvalidWordsInARowAreCountedAnewInEachLevel()
	{
		using (GameDriver game = new GameDriver())
		{
			game.Do("MenuWindow PlayButton");
			game.Transition();
			game.Wait(2f);
			PlayFirstLevelAndNext(game);
			// Two invalid words in a row in the finished Level 1, played again from the level
			// menu (a finished level shows no tutorial)...
			PlayFromLevelMenu(game, 0);
			Assert.True(ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().completed);
			Say(game, "tsp");
			Say(game, "spt");
			Assert.Equal("Invalid", GameWindow.Instance.board.wordText.GetComponent<Animator>().CurrentState);
			// ...are not the two in a row that call the Inspire tutorial in Level 2.
			PlayFromLevelMenu(game, 1);
			Assert.Equal("Level 2", ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevelData().name);
			Assert.DoesNotContain("TutorialPopUp", game.Open);
			Say(game, "mta");
			Say(game, "tme");
			Assert.Contains("TutorialPopUp", game.Open);
			Assert.Equal("INSPIRE", TutorialPopUp.Instance.title.text);
		}
	}

	[Fact]
	public void AGuessIsValidRepeatBonusInvalidOrNothing()
	{
		using (GameDriver game = new GameDriver())
		{
			ApplicationLevelsSettings.Instance.levelSet.CompleteLevel(new LevelInfo(0, 0, 0), true);
			game.Do("MenuWindow PlayButton");
			game.Transition();
			game.Wait(2f);
			// Level 2: eat, mat, meat, team; tea is in the dictionary but not on the board.
			// A first word ends the swipe tutorial.
			Say(game, "eat");
			Board board = GameWindow.Instance.board;
			Assert.Equal(Board.WordCheckResult.None, board.CheckWord("", LevelType.Normal, -1, true));
			Assert.Equal(Board.WordCheckResult.Valid, board.CheckWord("mAt", LevelType.Normal, -1, true));
			Assert.True(board.GetComponentsInChildren<BoardWord>().Single(w => w.Word == "mat").IsComplete);
			Assert.Equal(Board.WordCheckResult.Repeat, board.CheckWord("MAT", LevelType.Normal, -1, true));
			// a bonus word counts only while the diploma takes words, and once
			Assert.Equal(Board.WordCheckResult.Invalid, board.CheckWord("tea", LevelType.Normal, -1, false));
			Assert.Equal(Board.WordCheckResult.Diploma, board.CheckWord("tea", LevelType.Normal, -1, true));
			Assert.Equal(Board.WordCheckResult.Repeat, board.CheckWord("TEA", LevelType.Normal, -1, true));
			Assert.Equal(Board.WordCheckResult.Invalid, board.CheckWord("tme", LevelType.Normal, -1, true));
			Assert.Equal(Board.WordCheckResult.Invalid, board.CheckWord("at", LevelType.Normal, -1, true));
			// Two-letter words are told invalid but are not counted: two of them in a row do not
			// call the Inspire tutorial that two invalid words in a row call.
			Say(game, "at");
			Assert.Equal("Invalid", board.wordText.GetComponent<Animator>().CurrentState);
			Say(game, "ma");
			Assert.Equal("Invalid", board.wordText.GetComponent<Animator>().CurrentState);
			game.Wait(1f);
			Assert.DoesNotContain("TutorialPopUp", game.Open);
		}
	}

	[Fact]
	public void LevelsFollowInOrderAcrossPacksAndWorldsSkipFinishedSpecialsAndUnlockCrosswords()
	{
		using (GameDriver game = new GameDriver())
		{
			LevelSet set = ApplicationLevelsSettings.Instance.levelSetNormal;
			Assert.Equal(new LevelInfo(0, 0, 0), set.GetTopLevel());
			Assert.False(set.IsLevelUnlocked(new LevelInfo(0, 0, 1)));
			Assert.Equal(new LevelInfo(0, 0, 1), set.GetNextLevel(new LevelInfo(0, 0, 0)));
			Assert.Equal(new LevelInfo(0, 1, 0), set.GetNextLevel(new LevelInfo(0, 0, 2)));
			Assert.Equal(new LevelInfo(1, 0, 0), set.GetNextLevel(new LevelInfo(0, 1, 2)));
			Assert.Equal(new LevelInfo(0, 0, 0), set.GetNextLevel(new LevelInfo(1, 1, 1)));
			Assert.True(set.IsLastLevelInPack(new LevelInfo(0, 0, 2)));
			Assert.False(set.IsLastLevelInWorld(new LevelInfo(0, 0, 2)));
			Assert.True(set.IsLastLevelInWorld(new LevelInfo(0, 1, 2)));
			// the daily bonus after Level 5 comes next until it is done, then it is passed over
			Assert.Equal(new LevelInfo(0, 1, 2), set.GetNextLevel(new LevelInfo(0, 1, 1)));
			set.CompleteLevel(new LevelInfo(0, 1, 2), true);
			Assert.Equal(new LevelInfo(1, 0, 0), set.GetNextLevel(new LevelInfo(0, 1, 1)));

			// The crossword button does nothing until the first pack is done.
			game.Wait(0.2f);
			Assert.Equal(CrossyButtonState.UNACTIVE, CrossyButton.state);
			game.Do("MenuWindow CrossButton");
			Assert.Equal(new[] { "MenuWindow" }, game.Open);
			Assert.False(ApplicationLevelsSettings.Instance.IsCrossMode());
			set.CompleteLevel(new LevelInfo(0, 0, 0), true);
			Assert.True(set.IsLevelUnlocked(new LevelInfo(0, 0, 1)));
			set.CompleteLevel(new LevelInfo(0, 0, 1), true);
			Assert.False(set.worlds[0].levelPacks[0].completed);
			set.CompleteLevel(new LevelInfo(0, 0, 2), true);
			game.Wait(0.2f);
			Assert.True(set.worlds[0].levelPacks[0].completed);
			Assert.Equal(new LevelInfo(0, 1, 0), set.GetTopLevel());
			Assert.Equal(CrossyButtonState.ACTIVE_NEW, CrossyButton.state);
			// its "new" badge goes once a crossword is done
			ApplicationLevelsSettings.Instance.levelSetCross.CompleteLevel(new LevelInfo(0, 0, 0), true);
			game.Wait(0.2f);
			Assert.Equal(CrossyButtonState.ACTIVE, CrossyButton.state);
		}
	}

	private static void PlayFromLevelMenu(GameDriver aGame, int aLevel)
	{
		aGame.Do("GameWindow MenuButton");
		aGame.Wait(1f);
		aGame.Transition();
		GameObject item = LevelWindow.Instance.GetComponentsInChildren<LevelItem>().Single(i => i.levelInfo.currentLevel == aLevel).gameObject;
		EngineHost.PointerDown(item);
		EngineHost.PointerUp(item);
		EngineHost.PointerClick(item);
		aGame.Wait(0.2f);
		aGame.Transition();
		aGame.Wait(2f);
	}

	/// <summary>
	/// Level 1 (letters T O P S, not shuffled on its first play): its three words, then the
	/// success pop-up's Next.
	/// </summary>
	private static void PlayFirstLevelAndNext(GameDriver aGame)
	{
		foreach (string word in new[] { "top", "pot", "stop" })
		{
			Say(aGame, word);
		}
		aGame.Wait(3f);
		Assert.Contains("LevelSuccessPopUp", aGame.Open);
		aGame.Do("LevelSuccessPopUp NextButton", "LevelSuccessPopUp HidePopUpAction");
		aGame.Wait(2f);
		Assert.Equal(new LevelInfo(0, 0, 1), ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevel());
	}

	private static BoardLetter[] Word(string aWord)
	{
		return GameWindow.Instance.board.GetComponentsInChildren<BoardWord>().Single(w => w.Word == aWord).GetComponentsInChildren<BoardLetter>();
	}

	/// <summary>
	/// Crossword mode from the menu, which opens once the normal levels are past the first pack.
	/// </summary>
	private static void EnterCrosswordMode(GameDriver aGame)
	{
		for (int i = 0; i < 3; i++)
		{
			ApplicationLevelsSettings.Instance.levelSet.CompleteLevel(new LevelInfo(0, 0, i), true);
		}
		aGame.Wait(0.2f);
		aGame.Do("MenuWindow CrossButton");
		aGame.Transition();
		aGame.Wait(2f);
	}

	/// <summary>
	/// Spells a word on the wheel after closing any tutorial that a tap closes, the way the player
	/// would (a tap once its clip allows it, then the end of its Hide clip), and lets the feedback
	/// play.
	/// </summary>
	private static void Say(GameDriver aGame, string aWord)
	{
		while (aGame.Open.Contains("TutorialPopUp") && TutorialPopUp.Instance.tap.raycastTarget)
		{
			aGame.Do("TutorialPopUp EnableCancel", "click TutorialPopUp", "TutorialPopUp HideWindow");
		}
		aGame.Spell(aWord);
		aGame.Wait(1f);
		// A word the tutorial waited for hides it: its Hide clip ends.
		if (aGame.Open.Contains("TutorialPopUp") && TutorialPopUp.Instance.GetComponent<Animator>().CurrentState == "Hide")
		{
			aGame.Do("TutorialPopUp HideWindow");
		}
	}
}
