/*
 * Holds one level's words and play progress, and writes and reads that progress as a binary
 * record. Save writes the completed flag, then each word as its name plus its own data, then the
 * used-word list, then the special-mode counts, each list preceded by a 16-bit count. Load reads
 * in the same order and matches saved words to current words by name, skipping unknown ones so the
 * stream stays aligned. Skip reads past a whole record without storing it. The coin methods spread
 * coin markers over the words' bonus strings.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[System.Serializable]
public class Level {

	public string name;
	public string letters;

	public List<SingleWord> words;

	public LevelType type;
	public bool completed;

	public int levelNumber;

	public Vector2Int crosswordSize;

	#region Speciall mode data
	public int specialIndexMax;
	public int[] specialTime;
	public List<string> specialLetters;

	/// <summary>
	/// Indexed by word length in SetSpecialWordsCreated and GetSpecialWordsCreated; Load fills only
	/// slots inside the existing array, so it must be allocated before loading.
	/// </summary>
	public int[] specialWordsCreated;
	#endregion

	// core data
	public List<string> wordsAlredyUsed;

	public Level() {
		
	}

	public override string ToString() {
		// Null or empty letters print as an empty string.
		string text = string.Format("Level: {0} type: {1} letters: {2}\n", name, type, (letters != null && letters.Length > 0 ? letters : string.Empty));
		foreach (SingleWord word in words) {
			text += word.ToString() + "\n";	
		}
		return text;
	}


	public int GetUnlockedLetters() {
		int count = 0;
		foreach (SingleWord word in words) {
			count += word.UnlockedLettersCount();
		}
		return count;
	}

	/// <summary>
	/// Returns the longest word's length, or 0 when the level has no words.
	/// </summary>
	public int GetWordsLen() {
		int len = 0;
		foreach (SingleWord word in words) {
			len = Mathf.Max(word.word.Length, len);
		}
		return len;
	}

	public void Save(BinaryWriter bw) {
		bw.Write(completed);
		// Counts are written as 16-bit values, so Load and Skip must read them with ReadInt16 in
		// this same order.
		bw.Write((short)words.Count);
		foreach (SingleWord word in words) {
			bw.Write(word.name);
			word.Save(bw);
		}

		bw.Write((short)wordsAlredyUsed.Count);
		foreach (string alreadyUsedWord in wordsAlredyUsed) {
			bw.Write (alreadyUsedWord);
		}

		// A null array is written as a count of 0, so Load reads nothing back for it.
		if (specialWordsCreated == null) {
			bw.Write((short)0);
		} else {
			bw.Write((short)specialWordsCreated.Length);
			for (int i = 0; i < specialWordsCreated.Length; i++) {
				bw.Write((short)specialWordsCreated[i]);
			}
		}
	}

	public void Load(BinaryReader br, int version) {
		// Older versions below 100 read nothing, leaving the stream position and all fields
		// unchanged.
		if (version >= 100) {
			completed = br.ReadBoolean ();
			int count = br.ReadInt16 ();
			for (int i = 0; i < count; i++) {
				string wordName = br.ReadString();

				bool needSkip = true;
				foreach (SingleWord word in words) {
					if (word.name.Equals(wordName)) {
						word.Load(br, version);
						needSkip = false;
						break;
					}
				}

				// A saved word with no matching name still has its data consumed, so the next read
				// starts at the next record.
				if (needSkip) {
					// need skip
					SingleWord.Skip(br, version);
				}
			}

			count = br.ReadInt16();
			for (int i = 0; i < count; i++) {
				// Entries are appended, so the list must exist and normally be empty before Load.
				wordsAlredyUsed.Add(br.ReadString());
			}

			count = br.ReadInt16();
			for (int i = 0; i < count; i++) {
				int value = br.ReadInt16();
				// Saved values beyond the current array length are still read, then dropped.
				if (specialWordsCreated != null && i < specialWordsCreated.Length) {
					specialWordsCreated[i] = value;
				}
			}
		}
	}

	public void ResetUnlockedLetters() {
		foreach (SingleWord word in words) {
			word.UnlockedLettersReset();
		}
	}

	/// <summary>
	/// Mirrors Load's read order exactly so a whole level record is consumed.
	/// </summary>
	public static void Skip(BinaryReader br, int version) {
		if (version >= 100) {
			br.ReadBoolean ();
			int count = br.ReadInt16 ();
			for (int i = 0; i < count; i++) {
				br.ReadString ();
				SingleWord.Skip(br, version);
			}

			count = br.ReadInt16();
			for (int i = 0; i < count; i++) {
				br.ReadString ();
			}
			count = br.ReadInt16();
			for (int i = 0; i < count; i++) {
				br.ReadInt16();
			}
		}
	}

	/// <summary>
	/// Special level types force the 'S' marker; startStep is threaded through each word, and each
	/// word's return feeds the next.
	/// </summary>
	public int GenerateCoin(int startStep, int period, char coin) {
		coin = type == LevelType.SpecialVersion1 || type == LevelType.SpecialVersion2 ? 'S' : coin;
		foreach (SingleWord word in words) {
			startStep = word.GenerateCoin(startStep, period, coin);
		}
		return startStep;
	}

	public void GenerateCoin2(ApplicationLiveXmlSettings.CoinsInLevelsConfig config, int index) {
		// True on every bTierEachLevel-th level: with 3, indexes 2, 5, 8 pick the B range.
		// Random.Range on ints excludes the maximum, hence the +1.
		bool generateCoinB = index % config.bTierEachLevel == config.bTierEachLevel - 1;
		int maxPoints = generateCoinB ? Random.Range(config.minCoinsB, config.maxCoinsB + 1) : Random.Range(config.minCoinsA, config.maxCoinsA + 1);
		int bronzeCoins = 0;
		int silverCoins = 0;
		int goldCoins = 0;
		// Greedy split of the points: with gold 10, silver 5, bronze 1 and 17 points, the result
		// is 1 gold, 1 silver and 2 bronze; a leftover smaller than bronze still yields one bronze
		// coin.
		while (maxPoints >= ELSingleton<ApplicationLiveXmlSettings>.Instance.coinConfig.gold) {
			goldCoins++;
			maxPoints -= ELSingleton<ApplicationLiveXmlSettings>.Instance.coinConfig.gold;
		}
		while (maxPoints >= ELSingleton<ApplicationLiveXmlSettings>.Instance.coinConfig.silver) {
			silverCoins++;
			maxPoints -= ELSingleton<ApplicationLiveXmlSettings>.Instance.coinConfig.silver;
		}
		while (maxPoints > 0) {
			bronzeCoins++;
			maxPoints -= ELSingleton<ApplicationLiveXmlSettings>.Instance.coinConfig.bronze;
		}

		// Caps the total random attempts across all three loops at 100, so placement ends even
		// when words have no free slot; any coins not placed by then are dropped, and gold comes
		// last.
		int security = 100;
		while (bronzeCoins > 0 && security > 0) {
			security--;
			if (words[Random.Range(0, words.Count)].GenerateCoin2('Z')) {
				bronzeCoins--;
			}
		}
		while (silverCoins > 0 && security > 0) {
			security--;
			if (words[Random.Range(0, words.Count)].GenerateCoin2('Y')) {
				silverCoins--;
			}
		}
		while (goldCoins > 0 && security > 0) {
			security--;
			if (words[Random.Range(0, words.Count)].GenerateCoin2('X')) {
				goldCoins--;
			}
		}
	}

	/// <summary>
	/// Only raises the stored value and saves the world only when it changes; out-of-range lengths
	/// are ignored.
	/// </summary>
	public void SetSpecialWordsCreated(int aLength, int aCreated, LevelSet set) {
		if (specialWordsCreated != null && aLength >= 0 && aLength < specialWordsCreated.Length && aCreated > specialWordsCreated[aLength]) {
			specialWordsCreated[aLength] = aCreated;
			set.SaveCurrentWorld();
		}
	}

	public int GetSpecialWordsCreated(int aLength) {
		if (specialWordsCreated != null && aLength >= 0 && aLength < specialWordsCreated.Length) {
			return specialWordsCreated[aLength];
		}
		// A missing array or out-of-range length yields int.MaxValue.
		return int.MaxValue;
	}

	public bool haveWord(string word) {
		foreach (SingleWord w in words) {
			if (w.haveWord(word)) {
				return true;
			}
		}
		return false;
	}
}
