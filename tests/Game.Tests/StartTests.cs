using System.Linq;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartLoadsTheShippedDataAndShowsTheMenuThenPlayOpensTheFirstLevel()
	{
		using (GameDriver game = new GameDriver())
		{
			Assert.True(ApplicationSettings.Instance.isLoadCompleted);
			Assert.Equal(new[] { "MenuWindow" }, game.Open);
			Assert.Equal("Green Valley", ApplicationLevelsSettings.Instance.levelSetNormal.worlds[0].name);
			Assert.NotEqual("", LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_SCORE));
			Assert.True(DictionarySettings.Instance.CheckWord("stop"));

			game.Do("MenuWindow PlayButton");
			game.Transition();
			game.Wait(2f);

			Assert.Contains("GameWindow", game.Open);
			Assert.DoesNotContain("MenuWindow", game.Open);
			LevelInfo level = ApplicationLevelsSettings.Instance.levelSet.GetCurrentLevel();
			Assert.Equal(0, level.currentWorld + level.currentLevelPack + level.currentLevel);
			Assert.Equal("TOPS", string.Concat(GameWindow.Instance.stump.GetComponentsInChildren<StumpLetter>().Select(l => l.Letter)));
		}
	}
}
