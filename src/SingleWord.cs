/*
 * Represents one placed word with its text, its per-letter bonus string of coin markers, and a
 * bitmask of revealed letters. Only the mask is saved; version 100 streams stored a count that
 * Load turns into mask bits. The coin methods write markers into bonus slots that hold '0'.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class SingleWord {
	public string cross;

	public Vector2Int startLocation;
	public bool isHorizontal;
	public string word;

	public string bonus;
	
	/// <summary>
	/// Bit i set means letter i is revealed.
	/// </summary>
	int unlockedLettersMask;

	public int index;
	public string name;

	public SingleWord () {
		unlockedLettersMask = 0;
	}

	public override string ToString () {
		return string.Format("Word: {0} bonus: {1}", word , (bonus != null && bonus.Length > 0 ? bonus : string.Empty));
	}

	public void Save(BinaryWriter bw) {
		bw.Write(unlockedLettersMask);
	}

	public void Load(BinaryReader br, int version) {
		// Version 100 stored a count of revealed letters; a count of 3 becomes mask 0b111. From
		// 101 the mask itself is stored.
		if (version == 100) {
			int count = br.ReadInt32();
			for (int i = 0; i < count; i++) {
				UnlockedLettersUnlockOne(i);
			}
		}
		if (version >= 101) {
			unlockedLettersMask = br.ReadInt32();
		}
	}

	public static void Skip(BinaryReader br, int version) {
		if (version >= 100) {
			br.ReadInt32();
		}
	}

	/// <summary>
	/// startStep counts letters since the last coin. With period 10, startStep 7 and a 5-letter
	/// word, iend is 12, a coin goes into the first '0' slot, and 2 is returned; with no '0' slot,
	/// 12 is returned so the next word tries.
	/// </summary>
	public int GenerateCoin(int startStep, int period, char coin) {
		int iend = startStep + word.Length;
		if (coin == 'S') {
			// The 'S' marker fills every slot and leaves startStep unchanged.
			bonus = new string('S', word.Length);
			return startStep;
		} else if (iend > period) {
			// Pads bonus with '0' to the word's length so every letter has a slot.
			if (bonus.Length < word.Length) {
				bonus += new string('0', word.Length - bonus.Length);
			}
			for (int i = 0; i < bonus.Length; i++) {
				if (bonus [i] == '0') {
					bonus = bonus.ReplaceAtIndex (i, coin);
					return iend - period;
				}
			}
		}
		return iend;
	}

	public bool GenerateCoin2(char coin) {
		if (bonus.Length < word.Length) {
			bonus += new string('0', word.Length - bonus.Length);
		}

		// A random start with wraparound lets any free slot be found; a slot is used only if bonus
		// holds '0' there and cross has no letter at that position.
		int start = Random.Range(0, word.Length);
		for (int i = 0; i < bonus.Length; i++) {
			int x = (start + i) % word.Length;
			if (bonus [x] == '0') {
				if (cross == null || cross.Length == 0 || cross.Length <= x || cross [x] == ' ') {
					bonus = bonus.ReplaceAtIndex(x, coin);
					return true;
				}
			}
		}
		return false;
	}

	public bool haveWord(string word) {
		return this.word.Equals(word);
	}

	public void UnlockedLettersReset() {
		unlockedLettersMask = 0;
	}

	public void UnlockedLettersUnlockOne(int aLetterIndex) {
		unlockedLettersMask |= (1 << aLetterIndex);
	}

	public void UnlockedLettersUnlockAll() {
		for (int i = 0; i < word.Length; i++) {
			UnlockedLettersUnlockOne(i);
		}
	}

	public bool IsUnlockedLettersUnlocked(int aLetterIndex) {
		return (unlockedLettersMask & (1 << aLetterIndex)) > 0;
	}

	public int UnlockedLettersCount() {
		int count = 0;
		for (int i = 0; i < word.Length; i++) {
			if ((unlockedLettersMask & (1 << i)) > 0) {
				count++;
			}
		}
		return count;
	}
}
