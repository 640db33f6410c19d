/*
 * An end-to-end test that starts the game through GameDriver and checks that the shipped settings,
 * text and dictionary loaded with only the menu open. It then plays into the first level, halves
 * every save file and starts again to show that loading still completes.
 */
using System.IO;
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
			// World 0, pack 0, level 0 give the expected sum of zero.
			Assert.Equal(0, level.currentWorld + level.currentLevelPack + level.currentLevel);
			Assert.Equal("TOPS", string.Concat(GameWindow.Instance.stump.GetComponentsInChildren<StumpLetter>().Select(l => l.Letter)));

			// Save files cut short, as by a save that was interrupted, still let the game start.
			ApplicationLevelsSettings.Instance.levelSet.CompleteLevel(level, true);
			game.Wait(0.2f);
			string[] saves = Directory.GetFiles(game.DataPath, "*.dat");
			// Completing the level is expected to leave exactly two .dat files in the data path.
			Assert.Equal(2, saves.Length);
			foreach (string save in saves)
			{
				byte[] data = File.ReadAllBytes(save);
				// Keeps the first half of each file, so a 10-byte save becomes 5 bytes.
				File.WriteAllBytes(save, data.Take(data.Length / 2).ToArray());
			}
			game.Start();
			Assert.True(ApplicationSettings.Instance.isLoadCompleted);
			Assert.Equal(new[] { "MenuWindow" }, game.Open);
		}
	}
}
