/*
 * Holds a world's ordered level packs and its completion flag. Save and Load follow the same
 * name-keyed binary layout as the packs, and packs with unknown names are consumed by
 * LevelPack.Skip to keep the stream aligned. Level counts and word lookup are summed or searched
 * across packs.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[System.Serializable]
public class LevelWorld {
	public string name;
	public List<LevelPack> levelPacks;

	public bool completed;

	public LevelWorld() {

	}

	public override string ToString() {
		string text = string.Format("Level World: {0} \n", name);
		foreach (LevelPack levelPack in levelPacks) {
			text += levelPack.ToString() + "\n";	
		}
		return text;
	}

	public int GetLevelsCount(bool acompleted) {
		int count = 0;
		foreach (LevelPack lp in levelPacks) {
			count += lp.GetLevelsCount(acompleted);
		}
		return count;
	}

	/// <summary>
	/// Returns the first pack not yet completed, or -1 when all are done or there are none.
	/// </summary>
	public int GetNextPack() {
		for (int i = 0; i < levelPacks.Count; i++) {
			if (!levelPacks[i].completed) {
				return i;
			}
		}
		return -1;
	}
		
	/// <summary>
	/// Pack 0 is always open; later packs need the previous one completed.
	/// </summary>
	public bool isPackUnlocked(int packIndex) {
		return packIndex == 0 || levelPacks[packIndex - 1].completed;
	}

	public void Save(BinaryWriter bw) {
		bw.Write(completed);
		bw.Write((short)levelPacks.Count);
		foreach (LevelPack pack in levelPacks) {
			bw.Write(pack.name);
			pack.Save(bw);
		}
	}

	public void Load(BinaryReader br, int version) {
		if (version >= 100) {
			completed = br.ReadBoolean ();
			int count = br.ReadInt16 ();
			for (int i = 0; i < count; i++) {
				string packName = br.ReadString();

				bool needSkip = true;
				foreach (LevelPack pack in levelPacks) {
					if (pack.name.Equals(packName)) {
						pack.Load(br, version);
						needSkip = false;
						break;
					}
				}

				if (needSkip) {
					// need skip
					LevelPack.Skip(br, version);
				}
			}
		}
	}

	/// <summary>
	/// Consumes a whole world record, including every pack and level inside it, without storing
	/// anything.
	/// </summary>
	public static void Skip(BinaryReader br, int version) {
		if (version >= 100) {
			br.ReadBoolean ();
			int count = br.ReadInt16 ();
			for (int i = 0; i < count; i++) {
				br.ReadString();
				LevelPack.Skip(br, version);
			}
		}
	}

	public bool haveWord(string word) {
		foreach (LevelPack lp in levelPacks) {
			if (lp.haveWord(word)) {
				return true;
			}
		}
		return false;
	}
}
