/*
 * Loads the level configuration for two level sets, normal and cross, from a download, a cached
 * CSV file or a bundled text resource. Each CSV is parsed into worlds, packs, levels and words,
 * and a method named by the caller is then called by reflection. LoadSettings fills levelSetNormal
 * first and names LoadLocalSettingsCross on this object as that step's completion, so the cross
 * set always loads second and only the cross step runs the caller's method. The caller's object
 * and method name are kept in fields between the two steps. Every load path ends in ParseSettings,
 * which fires the completion, and levelSet selects which parsed set is active.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ApplicationLevelsSettings : ELSingleton<ApplicationLevelsSettings>
{
	/// <summary>
	/// Format pattern for a spreadsheet exported as CSV; {0} is replaced by a document id from the
	/// deployment settings.
	/// </summary>
	private string URLTemplate = "https://docs.google.com/spreadsheets/export?format=csv&id={0}";

	/// <summary>
	/// levelDataName and levelCrossDataName each serve three roles: the cache file name prefix, the
	/// Resources name loaded when no cache exists, and the label in log messages.
	/// </summary>
	private string levelDataName = "WorldAll";

	private string levelCrossDataName = "WorldAllCross";

	public Sprite[] iapIcons;

	/// <summary>
	/// When set, the non-Development paths download the spreadsheets even if the deployment
	/// settings do not ask for it.
	/// </summary>
	public bool forceDownload;

	private string persistentLevelDataPath;

	private string persistentLevelCrossDataPath;

	/// <summary>
	/// Caller and method name given to LoadSettings; they are held until the cross set finishes,
	/// since only LoadLocalSettingsCross passes them on.
	/// </summary>
	private MonoBehaviour compleateInvoke;

	private string compleateInvokeMethod;

	public LevelSet levelSetNormal = new LevelSet("w");

	public LevelSet levelSetCross = new LevelSet("wc");

	/// <summary>
	/// The set in use points at one of the two sets above, so IsCrossMode can test it by reference.
	/// </summary>
	public LevelSet levelSet;

	private void Awake()
	{
		// Paths are built here, so LoadSettings must run after Awake. The hex hash of the version
		// string is part of the file name, so a cache written under one app version is normally
		// not found under another, and the bundled resource is used instead.
		persistentLevelDataPath = Application.persistentDataPath + "/" + levelDataName + Application.version.GetHashCode().ToString("X") + ".csv";
		persistentLevelCrossDataPath = Application.persistentDataPath + "/" + levelCrossDataName + Application.version.GetHashCode().ToString("X") + ".csv";
		levelSet = levelSetNormal;
	}

	/// <summary>
	/// Starts the two-step load. Development downloads the normal set from url plus a file name, so
	/// url needs its trailing separator; otherwise a spreadsheet is downloaded if enabled, or local
	/// data is read. In each case the completion is LoadLocalSettingsCross on this object.
	/// </summary>
	public void LoadSettings(MonoBehaviour compleateInvoke, string compleateInvokeMethod, string url)
	{
		this.compleateInvoke = compleateInvoke;
		this.compleateInvokeMethod = compleateInvokeMethod;
		
		if (ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment == DeploymentEnviroment.Development)
		{
			string titleUrl = url + "WorldAll.csv";
			DebugWindow.StaticLog("Downloading: " + titleUrl);
			// Only this Development path uses WaitForLoadLiveSettings, which also writes the
			// downloaded text to the cache file.
			StartCoroutine(WaitForLoadLiveSettings(new WWW(titleUrl), persistentLevelDataPath, levelDataName, levelSetNormal, this, "LoadLocalSettingsCross"));
		}
		else if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.downloadConfigs || forceDownload)
		{
			string docId = ELSingleton<ApplicationSettings>.Instance.deploymentSettings.levelConfigDocId;
			string docUrl = string.Format(URLTemplate,docId);
			DebugWindow.StaticLog("Downloading: " + docUrl);
			StartCoroutine(WaitForLoadSettings(new WWW(docUrl), persistentLevelDataPath, levelDataName, levelSetNormal, this, "LoadLocalSettingsCross"));
		}
		else
		{
			// No network here: the cache is read if present, else the bundled resource.
			LoadLocalSettings(persistentLevelDataPath, levelDataName, levelSetNormal, this, "LoadLocalSettingsCross");
		}
	}

	/// <summary>
	/// Reads cachePath if that file exists, otherwise the TextAsset resource called name, which
	/// must then exist. Either text goes to ParseSettings with the same completion, so the load
	/// chain continues whichever source is used.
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
		// True selects the cross set and false returns to the normal set; both sets stay loaded,
		// so switching needs no reload.
		levelSet = ((!active) ? levelSetNormal : levelSetCross);
	}

	public bool IsCrossMode()
	{
		return levelSet == levelSetCross;
	}

	/// <summary>
	/// Second step of the chain, found by reflection when the normal set finishes parsing, which is
	/// why it must stay public and parameterless. It does not check the Development environment, so
	/// there the cross set follows downloadConfigs and forceDownload like any other build. Its
	/// completion is the caller's stored method.
	/// </summary>
	public void LoadLocalSettingsCross()
	{
		if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.downloadConfigs || forceDownload)
		{
			string docId = ELSingleton<ApplicationSettings>.Instance.deploymentSettings.levelConfigCrossDocId;
			string url = string.Format(URLTemplate,docId);
			DebugWindow.StaticLog("Downloading: " + url);
			StartCoroutine(WaitForLoadSettings(new WWW(url), persistentLevelCrossDataPath, levelCrossDataName, levelSetCross, compleateInvoke, compleateInvokeMethod));
		}
		else
		{
			LoadLocalSettings(persistentLevelCrossDataPath, levelCrossDataName, levelSetCross, compleateInvoke, compleateInvokeMethod);
		}
	}

	/// <summary>
	/// Waits for the request. On success it parses first and then writes the raw text to cachePath,
	/// so the completion method has already run before the cache file is written. On error it logs
	/// and falls back to LoadLocalSettings with the same arguments.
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
			// WriteLine adds a line break after the text; on the next read that gives a last row
			// with one empty cell, which ParseSettings drops for having fewer than 4 cells.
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
	/// Same as WaitForLoadLiveSettings, except that this coroutine never writes cachePath; only
	/// WaitForLoadLiveSettings does.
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

	/// <summary>
	/// Splits CSV text into rows of cells. Commas and line breaks inside quotes stay in the cell, a
	/// doubled quote inside quotes yields one quote, and every carriage return is dropped, even
	/// inside quotes. Example: a,"b,""c""" then a line break, then d, gives [[a, b,"c"], [d]]. Text
	/// ending in a line break yields a last row with one empty cell; empty text yields one row with
	/// one empty cell.
	/// </summary>
	private List<List<string>> ParseCSV(string srcCSV)
	{
		List<List<string>> result = new List<List<string>>();
		int length = srcCSV.Length;
		int i = 0;
		List<string> row = new List<string>();
		string cell = string.Empty;
		bool inQuotes = false;
		while (i < length)
		{
			char c = srcCSV[i++];
			switch (c)
			{
			case '"':
				if (!inQuotes)
				{
					inQuotes = true;
				}
				else if (i < length)
				{
					if (srcCSV[i] == '"')
					{
						cell += "\"";
						i++;
					}
					else
					{
						inQuotes = false;
					}
				}
				break;
			case ',':
				if (inQuotes)
				{
					cell += c;
				}
				else
				{
					row.Add(cell);
					cell = string.Empty;
				}
				break;
			case '\n':
				if (inQuotes)
				{
					cell += c;
				}
				else
				{
					row.Add(cell);
					result.Add(row);
					row = new List<string>();
					cell = string.Empty;
				}
				break;
			default:
				if (c != '\r')
				{
					cell += c;
				}
				break;
			}
		}
		// Flushes the last cell and row, which have no line break after them.
		row.Add(cell);
		result.Add(row);
		row = new List<string>();
		return result;
	}

	/// <summary>
	/// Maps each non-empty header cell to its column index. A repeated header name throws from
	/// Dictionary.Add. Lookups such as columnIndexByTitle["Name"] throw if that column is absent.
	/// </summary>
	private Dictionary<string, int> ParseCSVTitles(List<List<string>> csvArray)
	{
		Dictionary<string, int> columnIndexByTitle = new Dictionary<string, int>();
		// Row 0 is the header row; an empty list throws here.
		List<string> titles = csvArray[0];
		int columnIndex = 0;
		foreach (string item in titles)
		{
			if (item != null && item.Length > 0)
			{
				columnIndexByTitle.Add(item, columnIndex);
			}
			// The index advances even for empty header cells, so each title keeps its real column
			// position.
			columnIndex++;
		}
		return columnIndexByTitle;
	}

	/// <summary>
	/// Builds the fixed pop quiz level: type SpecialVersion1, number -1, specialIndexMax 3, a
	/// single 30-second time entry, and four words of lengths 3 to 6 with index 0 to 3, added in
	/// length order like parsed words. It sits in one pack inside an unnamed world stored in
	/// set.popQuizWorld, not in set.worlds.
	/// </summary>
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
		// Replaces any earlier pop quiz world, since ParseSettings calls this on every parse.
		set.popQuizWorld = levelWorld;
	}

	/// <summary>
	/// Parses the CSV text into set and then invokes completeMet on completeInv. The tokenizer
	/// matches ParseCSV, except that it drops rows shorter than 4 cells.
	/// </summary>
	public void ParseSettings(string data, LevelSet set, MonoBehaviour completeInv, string completeMet)
	{
		SetupDailyLevel(set);
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		List<List<string>> rows = new List<List<string>>();
		int length = data.Length;
		int i = 0;
		List<string> currentRow = new List<string>();
		string cell = string.Empty;
		bool inQuotes = false;
		while (i < length)
		{
			char c = data[i++];
			switch (c)
			{
			case '"':
				if (!inQuotes)
				{
					inQuotes = true;
				}
				else if (i < length)
				{
					if (data[i] == '"')
					{
						cell += "\"";
						i++;
					}
					else
					{
						inQuotes = false;
					}
				}
				break;
			case ',':
				if (inQuotes)
				{
					cell += c;
				}
				else
				{
					currentRow.Add(cell);
					cell = string.Empty;
				}
				break;
			case '\n':
				if (inQuotes)
				{
					cell += c;
				}
				else
				{
					currentRow.Add(cell);
					// Rows with fewer than 4 cells are dropped here. That lets the loop below read
					// row[0..3] without a bounds check. The header row must still reach 4 cells,
					// or a data row becomes rows[0].
					if (currentRow.Count >= 4)
					{
						rows.Add(currentRow);
					}
					currentRow = new List<string>();
					cell = string.Empty;
				}
				break;
			default:
				if (c != '\r')
				{
					cell += c;
				}
				break;
			}
		}
		currentRow.Add(cell);
		if (currentRow.Count >= 4)
		{
			rows.Add(currentRow);
		}
		currentRow = new List<string>();
		Debug.Log("Time CSV parse: " + (Time.realtimeSinceStartup - realtimeSinceStartup));
		int levelNumber = 0;
		// In the Live environment labels are matched by their first character only, and case
		// matters; other environments need the full label text, such as "Level Pack".
		bool isLiveFormat = ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment == DeploymentEnviroment.Live;
		// rows[0] is the header; later lookups such as columnIndexByTitle["Letters"] need those
		// titles.
		Dictionary<string, int> columnIndexByTitle = ParseCSVTitles(rows);
		LevelWorld levelWorld = null;
		LevelPack levelPack = null;
		Level level = null;
		SingleWord singleWord = null;
		int wordCount = 0;
		// Rows are read in file order and build a hierarchy through the running levelWorld,
		// levelPack and level variables. A World row must come before its Level Pack row, and both
		// before any Level row, or the null world or pack makes attaching the level throw. Word
		// rows attach to the latest level.
		for (int j = 1; j < rows.Count; j++)
		{
			List<string> row = rows[j];
			// Columns 0 to 3 hold world, pack, level and word labels. Empty cells are skipped; the
			// first label that matches its column's kind ends the row, and a label that matches
			// nothing moves on to the next column.
			for (int k = 0; k < 4; k++)
			{
				string label = row[k];
				if (label == null || label.Length <= 0)
				{
					continue;
				}
				
				if (k == 0 && (isLiveFormat && label[0] == 'C' || !isLiveFormat && string.Equals(label, "World")))
				{
					levelWorld = new LevelWorld();
					levelWorld.name = row[columnIndexByTitle["Name"]];
					levelWorld.levelPacks = new List<LevelPack>();
					levelWorld.completed = false;
					break;
				}
				
				if (k == 1 && (isLiveFormat && label[0] == 'P' || !isLiveFormat && string.Equals(label, "Level Pack")))
				{
					levelPack = new LevelPack();
					levelPack.name = row[columnIndexByTitle["Name"]];
					levelPack.levels = new List<Level>();
					levelPack.completed = false;
					break;
				}
				
				if (k == 2 && (isLiveFormat && label[0] == 'L' || !isLiveFormat && string.Equals(label, "Level")))
				{
					level = new Level();
					// Only normal and crossword levels use and advance the counter, so the first
					// one gets levelNumber 0 and the name Level 1; special levels use -1 or -2 and
					// leave it unchanged.
					level.levelNumber = levelNumber;
					levelNumber++;
					level.name = "Level " + levelNumber;
					level.letters = row[columnIndexByTitle["Letters"]];
					level.words = new List<SingleWord>();
					level.type = LevelType.Normal;
					level.completed = false;
					level.specialIndexMax = -1;
					level.specialTime = null;
					level.specialLetters = new List<string>();
					level.wordsAlredyUsed = new List<string>();
					level.specialWordsCreated = null;
					// A world is added once, on its first level, and only while set.worlds has
					// fewer than set.visibleIndex entries; later worlds are still built but never
					// reach set.worlds.
					if (!set.worlds.Contains(levelWorld) && set.worlds.Count < set.visibleIndex)
					{
						set.worlds.Add(levelWorld);
					}
					// The pack joins its world on its first level, so a pack with no levels never
					// appears.
					if (!levelWorld.levelPacks.Contains(levelPack))
					{
						levelWorld.levelPacks.Add(levelPack);
					}
					levelPack.levels.Add(level);
					break;
				}

				if (k == 2 && (isLiveFormat && label[0] == '#' || !isLiveFormat && string.Equals(label, "Crossword Level")))
				{
					level = new Level();
					level.levelNumber = levelNumber;
					levelNumber++;
					level.name = "Level " + levelNumber;
					level.letters = row[columnIndexByTitle["Letters"]];
					level.words = new List<SingleWord>();
					level.type = LevelType.Crossword;
					level.completed = false;
					level.specialIndexMax = -1;
					level.specialTime = null;
					level.specialLetters = new List<string>();
					level.wordsAlredyUsed = new List<string>();
					level.specialWordsCreated = null;
					// Vector holds two integers split by a semicolon; 9;7 gives crosswordSize (9,
					// 7), and a cell without both numeric parts throws.
					string[] sizeParts = row[columnIndexByTitle["Vector"]].Split(';');
					level.crosswordSize = new Vector2Int(int.Parse(sizeParts[0]), int.Parse(sizeParts[1]));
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
				
				if (k == 2 && (isLiveFormat && label[0] == '1' || !isLiveFormat && string.Equals(label, "Special Level 1")))
				{
					level = new Level();
					level.name = row[columnIndexByTitle["Name"]];
					level.levelNumber = -1;
					level.letters = row[columnIndexByTitle["Letters"]];
					level.words = new List<SingleWord>();
					level.type = LevelType.SpecialVersion1;
					level.completed = false;
					level.specialIndexMax = int.Parse(row[columnIndexByTitle["Index"]]);
					string timeCell = row[columnIndexByTitle["Time"]];
					// Times are split on commas, so a Time cell with several values must be quoted
					// in the CSV to stay one cell; 30,45 gives specialTime [30, 45].
					string[] timeParts = timeCell.Split(',');
					level.specialTime = new int[timeParts.Length];
					for (int l = 0; l < timeParts.Length; l++)
					{
						level.specialTime[l] = int.Parse(timeParts[l]);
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
				
				if (k == 2 && (isLiveFormat && label[0] == '2' || !isLiveFormat && string.Equals(label, "Special Level 2")))
				{
					level = new Level();
					level.name = row[columnIndexByTitle["Name"]];
					level.levelNumber = -2;
					level.letters = row[columnIndexByTitle["Letters"]];
					level.words = new List<SingleWord>();
					level.type = LevelType.SpecialVersion2;
					level.completed = false;
					level.specialIndexMax = int.Parse(row[columnIndexByTitle["Index"]]);
					string timeCell = row[columnIndexByTitle["Time"]];
					string[] timeParts = timeCell.Split(',');
					level.specialTime = new int[timeParts.Length];
					for (int m = 0; m < timeParts.Length; m++)
					{
						level.specialTime[m] = int.Parse(timeParts[m]);
					}
					level.specialLetters = new List<string>();
					level.wordsAlredyUsed = new List<string>();
					// Only SpecialVersion2 levels get this ten-entry array; the other kinds leave
					// it null.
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
				
				if (k == 3 && (isLiveFormat && label[0] == 's' || !isLiveFormat && string.Equals(label, "Word Special")))
				{
					string letters = row[columnIndexByTitle["Letters"]];
					// Special words go into a bucket chosen by letter count minus 4: 4 letters go
					// to bucket 0, 6 letters to bucket 2. Fewer than 4 letters give a negative
					// index and throw.
					set.specialWords[letters.Length - 4].Add(new SingleSpecialWord(letters, row[columnIndexByTitle["Word"]], set));
					continue;
				}
				
				if (k == 3 && (isLiveFormat && label[0] == 'W' || !isLiveFormat && string.Equals(label, "Word")))
				{
					singleWord = new SingleWord();
					// Spaces are removed from the word; name and word then hold the same text.
					singleWord.name = row[columnIndexByTitle["Word"]].Replace(" ", string.Empty);
					singleWord.word = singleWord.name;
					singleWord.bonus = string.Empty;
					singleWord.UnlockedLettersReset();
					// Only special levels read Index; the others use -1. A word row needs a level
					// row before it, or level is null here.
					if (level.type == LevelType.SpecialVersion1 || level.type == LevelType.SpecialVersion2)
					{
						singleWord.index = int.Parse(row[columnIndexByTitle["Index"]]);
					}
					else
					{
						singleWord.index = -1;
					}
					
					if (level.type == LevelType.Crossword)
					{
						if (row[columnIndexByTitle["Cross"]].Length == 0)
						{
							Debug.Log("Missing crossy word in level " + level.levelNumber + " / " + singleWord.word);
							// A crossword word without a Cross cell is logged and skipped. It is
							// never added to the level, and it is not counted in wordCount.
							break;
						}
						// The first character of the Cross cell is dropped and the rest padded
						// with spaces to the word's length: for HOUSE, a Cross cell xAB gives AB
						// followed by three spaces. A Cross cell more than one character longer
						// than the word throws.
						singleWord.cross = row[columnIndexByTitle["Cross"]].Substring(1);
						singleWord.cross += new string(' ', singleWord.word.Length - singleWord.cross.Length);
						// Only an exact Y marks the word horizontal; anything else, including
						// lowercase y, means vertical.
						singleWord.isHorizontal = row[columnIndexByTitle["Horizontal"]].Equals("Y");
						string[] locationParts = row[columnIndexByTitle["Vector"]].Split(';');
						singleWord.startLocation = new Vector2Int(int.Parse(locationParts[0]), int.Parse(locationParts[1]));
					}
					
					// Inserts before the first longer word, keeping level.words sorted by length
					// with equal lengths in file order; adding DOGS to CAT, HORSE gives CAT, DOGS,
					// HORSE. Setting singleWord to null tells the next step it was already placed.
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
						// For special levels a non-empty Letters cell on a word row is also
						// collected into specialLetters.
						if (row[columnIndexByTitle["Letters"]].Length > 0)
						{
							level.specialLetters.Add(row[columnIndexByTitle["Letters"]]);
						}
					}
					wordCount++;
					break;
				}
			}
		}
		Debug.Log("Time Levels Parse: " + (Time.realtimeSinceStartup - realtimeSinceStartup));
		realtimeSinceStartup = Time.realtimeSinceStartup;
		Debug.Log(set);
		// AfterParseAction runs once every row has been read and before the completion method.
		set.AfterParseAction();
		Debug.Log("Time Other: " + (Time.realtimeSinceStartup - realtimeSinceStartup));
		realtimeSinceStartup = Time.realtimeSinceStartup;
		// completeMet must name a single public method of completeInv's runtime type that takes no
		// arguments; GetMethod returns null for a name that matches no public method, and the
		// Invoke call then throws.
		System.Type type = completeInv.GetType();
		System.Reflection.MethodInfo method = type.GetMethod(completeMet);
		method.Invoke(completeInv, null);
	}
}
