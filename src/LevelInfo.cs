/*
 * Identifies a level by world, pack and level index; Compare is true only when all three fields
 * match.
 */
using UnityEngine;

public struct LevelInfo {
	public int currentWorld;
	public int currentLevelPack;
	public int currentLevel;

	public LevelInfo(int world, int pack, int level) {
		this.currentWorld = world;
		this.currentLevelPack = pack;
		this.currentLevel = level;
	}

	public bool Compare(LevelInfo li) {
		return currentWorld == li.currentWorld && currentLevelPack == li.currentLevelPack && currentLevel == li.currentLevel;
	}
}
