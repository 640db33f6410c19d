/*
 * Holds an ordered list of levels and the pack's completion flag. Save and Load use the same
 * name-keyed record as Level: the flag, a 16-bit count, then each level's name and data, with
 * unmatched names consumed by Level.Skip. Counting, word-length and word-lookup methods delegate
 * to each level.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[System.Serializable]
public class LevelPack {
	public string name;
	public List<Level> levels;

	public bool completed;

	public LevelPack() {
		
	}

	public override string ToString() {
		string text = string.Format("Level Pack: {0} \n", name);
		foreach (Level level in levels) {
			text += level.ToString() + "\n";	
		}
		return text;
	}

	/// <summary>
	/// Returns the first level not yet completed, or -1 when all are done or the list is empty.
	/// </summary>
	public int GetNextLevel() {
		for (int i = 0; i < levels.Count; i++) {
			if (!levels[i].completed) {
				return i;
			}
		}
		return -1;
	}

	public int GetWordsLen() {
		int len = 0;
		foreach (Level level in levels) {
			len = Mathf.Max(level.GetWordsLen(), len);
		}
		return len;
	}

	/// <summary>
	/// Only Normal and Crossword levels count; with acompleted false every such level counts, with
	/// true only completed ones.
	/// </summary>
	public int GetLevelsCount(bool acompleted) {
		int count = 0;
		foreach (Level l in levels) {
			if (l.type == LevelType.Normal || l.type == LevelType.Crossword) {
				if (!acompleted || l.completed) {
					count++;
				}
			}
		}
		return count;
	}

	public void Save(BinaryWriter bw) {
		bw.Write(completed);
		bw.Write((short)levels.Count);
		foreach (Level level in levels) {
			bw.Write(level.name);
			level.Save(bw);
		}

	}

	public void Load(BinaryReader br, int version) {
		if (version >= 100) {
			completed = br.ReadBoolean ();
			int count = br.ReadInt16 ();
			for (int i = 0; i < count; i++) {
				string levelName = br.ReadString();

				bool needSkip = true;
				foreach (Level level in levels) {
					if (level.name.Equals(levelName)) {
						level.Load(br, version);
						needSkip = false;
						break;
					}
				}

				if (needSkip) {
					// need skip
					Level.Skip(br, version);
				}
			}
		}
	}

	public static void Skip(BinaryReader br, int version) {
		if (version >= 100) {
			br.ReadBoolean ();
			int count = br.ReadInt16 ();
			for (int i = 0; i < count; i++) {
				br.ReadString();
				Level.Skip(br, version);
			}
		}
	}

	public bool isLevelUnlocked(int levelIndex) {
		// Index 0 short-circuits, so levels[-1] is never read; any other level opens once its
		// predecessor is completed.
		return levelIndex == 0 || levels[levelIndex - 1].completed;
	}

	/// <summary>
	/// startStep carries across levels, so coin spacing continues from one level into the next.
	/// </summary>
	public int GenerateCoin(int startStep, int period, char coin) {
		foreach (Level level in levels) {
			startStep = level.GenerateCoin(startStep, period, coin);
		}
		return startStep;
	}

	public bool haveWord(string word) {
		foreach (Level l in levels) {
			if (l.haveWord(word)) {
				return true;
			}
		}
		return false;
	}
}
