using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ApplicationLevelsSettings : ELSingleton<ApplicationLevelsSettings>
{
	private string URLTemplate = "https://docs.google.com/spreadsheets/export?format=csv&id={0}";

	private string levelDataName = "WorldAll";

	private string levelCrossDataName = "WorldAllCross";

	public Sprite[] iapIcons;

	public bool forceDownload;

	private string persistentLevelDataPath;

	private string persistentLevelCrossDataPath;

	private MonoBehaviour compleateInvoke;

	private string compleateInvokeMethod;

	public LevelSet levelSetNormal = new LevelSet("w");

	public LevelSet levelSetCross = new LevelSet("wc");

	public LevelSet levelSet;

	private void Awake()
	{
		// The file name includes the hex hash of the app version, so each build writes and reads
		// its own cache file. A new version never picks up a CSV cached by an older one.
		persistentLevelDataPath = Application.persistentDataPath + "/" + levelDataName + Application.version.GetHashCode().ToString("X") + ".csv";
		persistentLevelCrossDataPath = Application.persistentDataPath + "/" + levelCrossDataName + Application.version.GetHashCode().ToString("X") + ".csv";
		levelSet = levelSetNormal;
	}

	public void LoadSettings(MonoBehaviour compleateInvoke, string compleateInvokeMethod, string url)
	{
		this.compleateInvoke = compleateInvoke;
		this.compleateInvokeMethod = compleateInvokeMethod;
		
		if (ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment == DeploymentEnviroment.Development)
		{
			string titleUrl = url + "WorldAll.csv";
			DebugWindow.StaticLog("Downloading: " + titleUrl);
			// Both loads run in sequence: the normal set finishes first, then its callback starts
			// the crossword set through LoadLocalSettingsCross. Only the crossword load invokes
			// the caller's completion method.
			StartCoroutine(WaitForLoadLiveSettings(new WWW(titleUrl), persistentLevelDataPath, levelDataName, levelSetNormal, this, "LoadLocalSettingsCross"));
		}
		else if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.downloadConfigs || forceDownload)
		{
			string text = ELSingleton<ApplicationSettings>.Instance.deploymentSettings.levelConfigDocId;
			string url2 = string.Format(URLTemplate,text);
			DebugWindow.StaticLog("Downloading: " + url2);
			StartCoroutine(WaitForLoadSettings(new WWW(url2), persistentLevelDataPath, levelDataName, levelSetNormal, this, "LoadLocalSettingsCross"));
		}
		else
		{
			LoadLocalSettings(persistentLevelDataPath, levelDataName, levelSetNormal, this, "LoadLocalSettingsCross");
		}
	}

	/// <summary>
	/// The cached file takes priority over the bundled Resources asset of the same name. The
	/// bundled asset is used only when no cache file exists.
	/// </summary>
	public void LoadLocalSettings(string cachePath, string name, LevelSet set, MonoBehaviour completeInv, string completeMet)
	{
		if (File.Exists(cachePath))
		{
			DebugWindow.StaticLog("Using cached: " + name + ".csv");
			FileStream fileStream = File.Open(cachePath, FileMode.Open);
			StreamReader streamReader = new StreamReader(fileStream);
			string data = streamReader.ReadToEnd();
			streamReader.Close();
			fileStream.Close();
			ParseSettings(data, set, completeInv, completeMet);
		}
		else
		{
			DebugWindow.StaticLog("Using local: " + name + ".csv");
			TextAsset textAsset = (TextAsset)Resources.Load(name, typeof(TextAsset));
			ParseSettings(textAsset.text, set, completeInv, completeMet);
		}
	}

	public void SetCrossMode(bool active)
	{
		// levelSet is the active set read by the rest of the game. Both sets stay loaded, and this
		// only switches which one is active.
		levelSet = ((!active) ? levelSetNormal : levelSetCross);
	}

	public bool IsCrossMode()
	{
		return levelSet == levelSetCross;
	}

	public void LoadLocalSettingsCross()
	{
		if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.downloadConfigs || forceDownload)
		{
			string text = ELSingleton<ApplicationSettings>.Instance.deploymentSettings.levelConfigCrossDocId;
			string url = string.Format(URLTemplate,text);
			DebugWindow.StaticLog("Downloading: " + url);
			StartCoroutine(WaitForLoadSettings(new WWW(url), persistentLevelCrossDataPath, levelCrossDataName, levelSetCross, compleateInvoke, compleateInvokeMethod));
		}
		else
		{
			LoadLocalSettings(persistentLevelCrossDataPath, levelCrossDataName, levelSetCross, compleateInvoke, compleateInvokeMethod);
		}
	}

	/// <summary>
	/// Only this path writes the downloaded text to the cache. It writes after parsing, so the
	/// completion callback runs before the file exists. On error, it falls back to the cache or the
	/// bundled resource.
	/// </summary>
	private IEnumerator WaitForLoadLiveSettings(WWW www, string cachePath, string name, LevelSet set, MonoBehaviour completeInv, string completeMet)
	{
		yield return www;
		if (www.error == null)
		{
			DebugWindow.StaticLog("Downloading completed", 15f, 0x00FF00FFu);
			ParseSettings(www.text, set, completeInv, completeMet);
			FileStream fileStream = File.Open(cachePath, FileMode.Create);
			StreamWriter streamWriter = new StreamWriter(fileStream);
			streamWriter.WriteLine(www.text);
			streamWriter.Close();
			fileStream.Close();
		}
		else
		{
			DebugWindow.StaticLog(www.error, 15f, 0xFF0000FFu);
			LoadLocalSettings(cachePath, name, set, completeInv, completeMet);
		}
	}

	/// <summary>
	/// A successful download is parsed but not cached, so the fallback on a later failure uses
	/// whatever cache is already on disk.
	/// </summary>
	private IEnumerator WaitForLoadSettings(WWW www, string cachePath, string name, LevelSet set, MonoBehaviour completeInv, string completeMet)
	{
		yield return www;
		if (www.error == null)
		{
			DebugWindow.StaticLog("Downloading completed", 15f, 0x00FF00FFu);
			ParseSettings(www.text, set, completeInv, completeMet);
		}
		else
		{
			DebugWindow.StaticLog(www.error, 15f, 0xFF0000FFu);
			LoadLocalSettings(cachePath, name, set, completeInv, completeMet);
		}
	}

	private List<List<string>> ParseCSV(string srcCSV)
	{
		List<List<string>> result = new List<List<string>>();
		int length = srcCSV.Length;
		int i = 0;
		List<string> list = new List<string>();
		string text = string.Empty;
		bool flag = false;
		while (i < length)
		{
			char c = srcCSV[i++];
			switch (c)
			{
			case '"':
				// A quote at the very end of the input is ignored, because the i < length check
				// stops the lookahead for a doubled quote.
				if (!flag)
				{
					flag = true;
				}
				else if (i < length)
				{
					// Inside a quoted field, a doubled quote ("") produces one literal quote. A
					// single quote closes the field.
					if (srcCSV[i] == '"')
					{
						text += "\"";
						i++;
					}
					else
					{
						flag = false;
					}
				}
				break;
			case ',':
				if (flag)
				{
					text += c;
				}
				else
				{
					list.Add(text);
					text = string.Empty;
				}
				break;
			case '\n':
				if (flag)
				{
					text += c;
				}
				else
				{
					list.Add(text);
					result.Add(list);
					list = new List<string>();
					text = string.Empty;
				}
				break;
			default:
				// Carriage returns are always dropped, so CRLF and LF files parse the same. This
				// also removes CRs inside quoted fields.
				if (c != '\r')
				{
					text += c;
				}
				break;
			}
		}
		// The last field and row are flushed unconditionally. Input ending in a newline therefore
		// yields a trailing row with one empty cell.
		list.Add(text);
		result.Add(list);
		list = new List<string>();
		return result;
	}

	/// <summary>
	/// Maps each non-empty header cell to its column index. A repeated header name throws from
	/// Dictionary.Add. Lookups such as dictionary["Name"] throw if that column is absent.
	/// </summary>
	private Dictionary<string, int> ParseCSVTitles(List<List<string>> csvArray)
	{
		Dictionary<string, int> dictionary = new Dictionary<string, int>();
		List<string> list = csvArray[0];
		int num = 0;
		foreach (string item in list)
		{
			if (item != null && item.Length > 0)
			{
				dictionary.Add(item, num);
			}
			num++;
		}
		return dictionary;
	}

	public void SetupDailyLevel(LevelSet set)
	{
		LevelWorld levelWorld = null;
		LevelPack levelPack = null;
		Level level = null;
		SingleWord word = null;
		level = new Level();
		level.name = "Pop Quiz";
		level.letters = string.Empty;
		level.words = new List<SingleWord>();
		level.type = LevelType.SpecialVersion1;
		level.levelNumber = -1;
		level.completed = false;
		// The daily quiz is a SpecialVersion1 level with a single 30-second time slot. Its
		// placeholder words, of lengths 3 to 6, are indexed 0 to 3, which matches specialIndexMax
		// of 3.
		level.specialIndexMax = 3;
		level.specialTime = new int[1];
		for (int i = 0; i < level.specialTime.Length; i++)
		{
			level.specialTime[i] = 30;
		}
		level.specialLetters = new List<string>();
		level.wordsAlredyUsed = new List<string>();
		level.specialWordsCreated = null;
		word = new SingleWord();
		word.name = "aaa";
		word.word = word.name;
		word.bonus = string.Empty;
		word.UnlockedLettersReset();
		word.index = 0;
		level.words.Add(word);
		word = new SingleWord();
		word.name = "aaaa";
		word.word = word.name;
		word.bonus = string.Empty;
		word.UnlockedLettersReset();
		word.index = 1;
		level.words.Add(word);
		word = new SingleWord();
		word.name = "aaaaa";
		word.word = word.name;
		word.bonus = string.Empty;
		word.UnlockedLettersReset();
		word.index = 2;
		level.words.Add(word);
		word = new SingleWord();
		word.name = "aaaaaa";
		word.word = word.name;
		word.bonus = string.Empty;
		word.UnlockedLettersReset();
		word.index = 3;
		level.words.Add(word);
		levelPack = new LevelPack();
		levelPack.name = "Daily Level";
		levelPack.levels = new List<Level>();
		levelPack.completed = false;
		levelPack.levels.Add(level);
		levelWorld = new LevelWorld();
		levelWorld.name = string.Empty;
		levelWorld.levelPacks = new List<LevelPack>();
		levelWorld.completed = false;
		levelWorld.levelPacks.Add(levelPack);
		level.GenerateCoin(0, 1, 'S');
		set.popQuizWorld = levelWorld;
	}

	public void ParseSettings(string data, LevelSet set, MonoBehaviour completeInv, string completeMet)
	{
		// The daily quiz world is rebuilt before parsing, so every call replaces set.popQuizWorld.
		SetupDailyLevel(set);
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		List<List<string>> list = new List<List<string>>();
		int length = data.Length;
		int i = 0;
		List<string> list2 = new List<string>();
		string text = string.Empty;
		bool flag = false;
		while (i < length)
		{
			char c = data[i++];
			switch (c)
			{
			case '"':
				if (!flag)
				{
					flag = true;
				}
				else if (i < length)
				{
					if (data[i] == '"')
					{
						text += "\"";
						i++;
					}
					else
					{
						flag = false;
					}
				}
				break;
			case ',':
				if (flag)
				{
					text += c;
				}
				else
				{
					list2.Add(text);
					text = string.Empty;
				}
				break;
			case '\n':
				if (flag)
				{
					text += c;
				}
				else
				{
					list2.Add(text);
					// Rows with fewer than 4 cells are dropped here. That lets the loop below read
					// list4[0..3] without a bounds check. The header row must still reach 4 cells,
					// or a data row becomes list[0].
					if (list2.Count >= 4)
					{
						list.Add(list2);
					}
					list2 = new List<string>();
					text = string.Empty;
				}
				break;
			default:
				if (c != '\r')
				{
					text += c;
				}
				break;
			}
		}
		list2.Add(text);
		if (list2.Count >= 4)
		{
			list.Add(list2);
		}
		list2 = new List<string>();
		Debug.Log("Time CSV parse: " + (Time.realtimeSinceStartup - realtimeSinceStartup));
		int num = 0;
		bool flag2 = ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment == DeploymentEnviroment.Live;
		Dictionary<string, int> dictionary = ParseCSVTitles(list);
		LevelWorld levelWorld = null;
		LevelPack levelPack = null;
		Level level = null;
		SingleWord singleWord = null;
		int num2 = 0;
		// Row 0 is the header consumed by ParseCSVTitles, so parsing starts at 1. The world, pack
		// and level from earlier rows stay current until a new one is declared, and later rows
		// attach to them.
		for (int j = 1; j < list.Count; j++)
		{
			List<string> list4 = list[j];
			for (int k = 0; k < 4; k++)
			{
				string text2 = list4[k];
				if (text2 == null || text2.Length <= 0)
				{
					continue;
				}
				
				// Live exports tag each row by its first character only ('C', 'P', 'L', '#', '1',
				// '2', 's', 'W'). Other environments need the full label. The column checked (0 to
				// 3) also decides the row kind.
				if (k == 0 && (flag2 && text2[0] == 'C' || !flag2 && string.Equals(text2, "World")))
				{
					levelWorld = new LevelWorld();
					levelWorld.name = list4[dictionary["Name"]];
					levelWorld.levelPacks = new List<LevelPack>();
					levelWorld.completed = false;
					break;
				}
				
				if (k == 1 && (flag2 && text2[0] == 'P' || !flag2 && string.Equals(text2, "Level Pack")))
				{
					levelPack = new LevelPack();
					levelPack.name = list4[dictionary["Name"]];
					levelPack.levels = new List<Level>();
					levelPack.completed = false;
					break;
				}
				
				if (k == 2 && (flag2 && text2[0] == 'L' || !flag2 && string.Equals(text2, "Level")))
				{
					level = new Level();
					// Only normal and crossword levels take a running number, starting at 0, and
					// the display name is 1-based ("Level 1"). Special levels use the fixed -1 or
					// -2 instead.
					level.levelNumber = num;
					num++;
					level.name = "Level " + num;
					level.letters = list4[dictionary["Letters"]];
					level.words = new List<SingleWord>();
					level.type = LevelType.Normal;
					level.completed = false;
					level.specialIndexMax = -1;
					level.specialTime = null;
					level.specialLetters = new List<string>();
					level.wordsAlredyUsed = new List<string>();
					level.specialWordsCreated = null;
					// A world is registered lazily, when its first level appears, and only while
					// set.worlds is below visibleIndex. Worlds past that limit are still built and
					// filled but are never added to the set.
					if (!set.worlds.Contains(levelWorld) && set.worlds.Count < set.visibleIndex)
					{
						set.worlds.Add(levelWorld);
					}
					// Contains keeps a pack from being added twice, because every level row in
					// that pack reaches this line.
					if (!levelWorld.levelPacks.Contains(levelPack))
					{
						levelWorld.levelPacks.Add(levelPack);
					}
					levelPack.levels.Add(level);
					break;
				}

				if (k == 2 && (flag2 && text2[0] == '#' || !flag2 && string.Equals(text2, "Crossword Level")))
				{
					level = new Level();
					level.levelNumber = num;
					num++;
					level.name = "Level " + num;
					level.letters = list4[dictionary["Letters"]];
					level.words = new List<SingleWord>();
					level.type = LevelType.Crossword;
					level.completed = false;
					level.specialIndexMax = -1;
					level.specialTime = null;
					level.specialLetters = new List<string>();
					level.wordsAlredyUsed = new List<string>();
					level.specialWordsCreated = null;
					string[] array = list4[dictionary["Vector"]].Split(';');
					level.crosswordSize = new Vector2Int(int.Parse(array[0]), int.Parse(array[1]));
					if (!set.worlds.Contains(levelWorld) && set.worlds.Count < set.visibleIndex)
					{
						set.worlds.Add(levelWorld);
					}
					if (!levelWorld.levelPacks.Contains(levelPack))
					{
						levelWorld.levelPacks.Add(levelPack);
					}
					levelPack.levels.Add(level);
					break;
				}
				
				if (k == 2 && (flag2 && text2[0] == '1' || !flag2 && string.Equals(text2, "Special Level 1")))
				{
					level = new Level();
					level.name = list4[dictionary["Name"]];
					level.levelNumber = -1;
					level.letters = list4[dictionary["Letters"]];
					level.words = new List<SingleWord>();
					level.type = LevelType.SpecialVersion1;
					level.completed = false;
					level.specialIndexMax = int.Parse(list4[dictionary["Index"]]);
					string text3 = list4[dictionary["Time"]];
					string[] array2 = text3.Split(',');
					level.specialTime = new int[array2.Length];
					for (int l = 0; l < array2.Length; l++)
					{
						level.specialTime[l] = int.Parse(array2[l]);
					}
					level.specialLetters = new List<string>();
					level.wordsAlredyUsed = new List<string>();
					level.specialWordsCreated = null;
					if (!set.worlds.Contains(levelWorld) && set.worlds.Count < set.visibleIndex)
					{
						set.worlds.Add(levelWorld);
					}
					if (!levelWorld.levelPacks.Contains(levelPack))
					{
						levelWorld.levelPacks.Add(levelPack);
					}
					levelPack.levels.Add(level);
					break;
				}
				
				if (k == 2 && (flag2 && text2[0] == '2' || !flag2 && string.Equals(text2, "Special Level 2")))
				{
					level = new Level();
					level.name = list4[dictionary["Name"]];
					level.levelNumber = -2;
					level.letters = list4[dictionary["Letters"]];
					level.words = new List<SingleWord>();
					level.type = LevelType.SpecialVersion2;
					level.completed = false;
					level.specialIndexMax = int.Parse(list4[dictionary["Index"]]);
					string text4 = list4[dictionary["Time"]];
					string[] array3 = text4.Split(',');
					level.specialTime = new int[array3.Length];
					for (int m = 0; m < array3.Length; m++)
					{
						level.specialTime[m] = int.Parse(array3[m]);
					}
					level.specialLetters = new List<string>();
					level.wordsAlredyUsed = new List<string>();
					level.specialWordsCreated = new int[10];
					if (!set.worlds.Contains(levelWorld) && set.worlds.Count < set.visibleIndex)
					{
						set.worlds.Add(levelWorld);
					}
					if (!levelWorld.levelPacks.Contains(levelPack))
					{
						levelWorld.levelPacks.Add(levelPack);
					}
					levelPack.levels.Add(level);
					break;
				}
				
				if (k == 3 && (flag2 && text2[0] == 's' || !flag2 && string.Equals(text2, "Word Special")))
				{
					string text5 = list4[dictionary["Letters"]];
					// Bucketed by letter count: a 4-letter entry goes to index 0, 5 letters to
					// index 1. Entries shorter than 4 letters give a negative index.
					set.specialWords[text5.Length - 4].Add(new SingleSpecialWord(text5, list4[dictionary["Word"]], set));
					continue;
				}
				
				if (k == 3 && (flag2 && text2[0] == 'W' || !flag2 && string.Equals(text2, "Word")))
				{
					singleWord = new SingleWord();
					singleWord.name = list4[dictionary["Word"]].Replace(" ", string.Empty);
					singleWord.word = singleWord.name;
					singleWord.bonus = string.Empty;
					singleWord.UnlockedLettersReset();
					// Index is read from the sheet only for special levels. Normal and crossword
					// words get -1.
					if (level.type == LevelType.SpecialVersion1 || level.type == LevelType.SpecialVersion2)
					{
						singleWord.index = int.Parse(list4[dictionary["Index"]]);
					}
					else
					{
						singleWord.index = -1;
					}
					
					if (level.type == LevelType.Crossword)
					{
						if (list4[dictionary["Cross"]].Length == 0)
						{
							Debug.Log("Missing crossy word in level " + level.levelNumber + " / " + singleWord.word);
							// A crossword word without a Cross cell is logged and skipped. It is
							// never added to the level, and it is not counted in num2.
							break;
						}
						// The first character of the Cross cell is dropped. The rest is
						// right-padded with spaces to the word's length. If the cell is longer
						// than word+1, the pad count goes negative and the string constructor
						// throws.
						singleWord.cross = list4[dictionary["Cross"]].Substring(1);
						singleWord.cross += new string(' ', singleWord.word.Length - singleWord.cross.Length);
						singleWord.isHorizontal = list4[dictionary["Horizontal"]].Equals("Y");
						string[] array4 = list4[dictionary["Vector"]].Split(';');
						singleWord.startLocation = new Vector2Int(int.Parse(array4[0]), int.Parse(array4[1]));
					}
					
					// Keeps level.words sorted by word length. The new word goes before the first
					// longer word, so words of equal length stay in file order. For example, with
					// lengths [3,4,6], a 4-letter word lands at index 2.
					for (int n = 0; n < level.words.Count; n++)
					{
						if (level.words[n].word.Length > singleWord.word.Length)
						{
							level.words.Insert(n, singleWord);
							singleWord = null;
							break;
						}
					}
					if (singleWord != null)
					{
						level.words.Add(singleWord);
					}
					if (level.type == LevelType.SpecialVersion1 || level.type == LevelType.SpecialVersion2)
					{
						if (list4[dictionary["Letters"]].Length > 0)
						{
							level.specialLetters.Add(list4[dictionary["Letters"]]);
						}
					}
					num2++;
					break;
				}
			}
		}
		Debug.Log("Time Levels Parse: " + (Time.realtimeSinceStartup - realtimeSinceStartup));
		realtimeSinceStartup = Time.realtimeSinceStartup;
		Debug.Log(set);
		set.AfterParseAction();
		Debug.Log("Time Other: " + (Time.realtimeSinceStartup - realtimeSinceStartup));
		realtimeSinceStartup = Time.realtimeSinceStartup;
		// The completion callback is resolved by name through reflection. The method must be
		// public, take no parameters and not be overloaded, otherwise GetMethod returns null or
		// throws.
		System.Type type = completeInv.GetType();
		System.Reflection.MethodInfo method = type.GetMethod(completeMet);
		method.Invoke(completeInv, null);
	}
}
