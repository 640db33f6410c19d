/*
 * Keeps game progress over a tree of worlds, packs and levels, addressed by LevelInfo triples of
 * world, pack and level indices, and tracks which of them is current. Navigation helpers step
 * through that tree in order, wrapping from the last level back to the first and passing over
 * completed levels that are neither Normal nor Crossword. Completion flags are set by
 * CompleteLevel, by SetCurrentLevel when cheats are enabled and by FBApply for a synced position,
 * and each save rewrites one binary file under the persistent data path. The file stores only the
 * position of the last completed level plus up to five level records matched back by name, so
 * loading marks every level up to that position completed. AfterParseAction loads that progress
 * and then places coins with a fixed random seed.
 */
using UnityEngine;

using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

using Object = UnityEngine.Object;
using cInt = System.Int32;

using Stopwatch = System.Diagnostics.Stopwatch;

using EltaTia;
using EltaTia.InputFix;

public class LevelSet
{
    /// <summary>
    /// Marker position for the pop quiz; its world index -1 never indexes worlds, and lookups that
    /// match it through Compare use popQuizWorld or return false instead.
    /// </summary>
    public static LevelInfo popQuizLevel = new LevelInfo(-1, 0, 0);

    /// <summary>
    /// Position the player is on; the parameterless wrappers such as IsLastLevelInPack,
    /// CompleteLevel and GetCurrentLevelData read it, and SetNextLevel, SetCurrentLevel and the
    /// SetNextLevelIn methods write it.
    /// </summary>
    public LevelInfo currentLevel;
    public List<LevelWorld> worlds = new List<LevelWorld>();
    /// <summary>
    /// Highest world index counted as visible: GetLevelsCount includes worlds 0 through
    /// visibleIndex, so 0 counts one world, while GetVisibleWorldsCount returns the value itself
    /// and CompleteLevel compares the next world index against it.
    /// </summary>
    public int visibleIndex = 0;
    public LevelWorld popQuizWorld;

    /// <summary>
    /// Special words grouped by combo length, slot i holding words of length i + 4, so lengths 4 to
    /// 7; the matching slot of specialWordsUsed holds words already handed out. The constructor
    /// fills all four slots of both arrays so no slot is null.
    /// </summary>
    public List<SingleSpecialWord>[] specialWords = new List<SingleSpecialWord>[4];
    public List<SingleSpecialWord>[] specialWordsUsed = new List<SingleSpecialWord>[4];

    // Plik zapisu/odczytu
    private string saveFileName;

    // Konstruktor, nadanie nazwy pliku
    public LevelSet(string saveName)
    {
        specialWords[0] = new List<SingleSpecialWord>();
        specialWords[1] = new List<SingleSpecialWord>();
        specialWords[2] = new List<SingleSpecialWord>();
        specialWords[3] = new List<SingleSpecialWord>();

        specialWordsUsed[0] = new List<SingleSpecialWord>();
        specialWordsUsed[1] = new List<SingleSpecialWord>();
        specialWordsUsed[2] = new List<SingleSpecialWord>();
        specialWordsUsed[3] = new List<SingleSpecialWord>();

        // Only the base name is kept; Save and Load build the full path as
        // persistentDataPath/saveName.dat.
        saveFileName = saveName;
    }

    /// <summary>
    /// Debugowanie - kodowanie zestawu poziomów do tekstu
    /// </summary>
    /// <returns></returns>
    override public string ToString()
    {
        // Reports only the last world's name, so it needs at least one world in the list.
        string result = "Level Set: World " + worlds[worlds.Count - 1].name + " \n\n";
        return result;
    }

    /// <summary>
    /// Draws a random special word of comboLength letters without repeats: the word moves from the
    /// available list to the used list, and once the available list is empty the used list becomes
    /// the pool again, so each word is given once per cycle. comboLength must be 4 to 7 to index
    /// the slots.
    /// </summary>
    public SingleSpecialWord GetSpecialLetterCombo(int comboLength)
    {
        if (specialWords[comboLength - 4].Count == 0)
        {
            // The used list object itself becomes the pool and a fresh used list is started for
            // the new cycle.
            specialWords[comboLength - 4] = specialWordsUsed[comboLength - 4];
            specialWordsUsed[comboLength - 4] = new List<SingleSpecialWord>();
        }
        int randomIndex = UnityEngine.Random.Range(0, specialWords[comboLength - 4].Count);
        SingleSpecialWord word = specialWords[comboLength - 4][randomIndex];
        specialWords[comboLength - 4].Remove(word);
        specialWordsUsed[comboLength - 4].Add(word);
        return word;
    }

    /// <summary>
    /// Counts completed packs across all worlds, including worlds beyond visibleIndex.
    /// </summary>
    public int GetPacksCompletedCount()
    {
        int result = 0;
        foreach (LevelWorld world in worlds)
        {
            foreach (LevelPack pack in world.levelPacks)
            {
                if (pack.completed)
                    result++;
            }
        }
        return result;
    }

    /// <summary>
    /// Sums world.GetLevelsCount(acompleted) over worlds whose index is at most visibleIndex; with
    /// visibleIndex 2 the first three worlds count and later ones are walked but add nothing.
    /// </summary>
    public int GetLevelsCount(bool acompleted)
    {
        int result = 0;
        int index = 0;
        foreach (LevelWorld world in worlds)
        {
            if(index <= visibleIndex)
                result += world.GetLevelsCount(acompleted);
            index++;
        }

        return result;
    }

    /// <summary>
    /// Index of the first world whose completed flag is false, or -1 when every world is completed
    /// or the list is empty.
    /// </summary>
    public int GetNextWorld()
    {
        for (int i = 0; i < worlds.Count; i++)
        {
            if (!worlds[i].completed)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// All progress lives in one file, so saving or loading everything is the world-0 call; the
    /// world argument only has to be non-negative.
    /// </summary>
    public void SaveAll()
    {
        Save(0);
    }

    public void LoadAll()
    {
        Load(0);
    }
    /// <summary>
    /// Zapisanie stanu gry
    /// </summary>
    /// <param name="world"></param>
    public void Save(int world)
    {
        // Otwarcie plikliki i prześlanie do niego danych
        if (world >= 0)
        {
            // FileMode.Create truncates an existing save, so each call rewrites the whole progress
            // rather than appending.
            FileStream fw = File.Open(Application.persistentDataPath + "/" + saveFileName + ".dat", FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fw);
            Save(world, bw);
            // Buffered bytes are flushed before the writer and then the stream are closed.
            bw.Flush();
            bw.Close();
            fw.Close();
        }
    }

    /// <summary>
    /// Finds the level to show as the player's furthest: the last completed Normal or Crossword
    /// level in world, pack, level order, then the one after it via GetNextLevel. With nothing
    /// completed the start is (0, 0, -1) and GetNextLevel yields (0, 0, 0).
    /// </summary>
    public LevelInfo GetTopLevel()
    {
        LevelInfo currentLevel = new LevelInfo(0, 0, -1);
        // juz dokonczone
        for (int w = 0; w < worlds.Count; w++)
        {
            for (int p = 0; p < worlds[w].levelPacks.Count; p++)
            {
                for (int l = 0; l < worlds[w].levelPacks[p].levels.Count; l++)
                {
                    Level level = worlds[w].levelPacks[p].levels[l];
                    if(level.completed)
                    {
                        if (level.type == LevelType.Normal || level.type == LevelType.Crossword)
                        {
                            currentLevel.currentWorld = w;
                            currentLevel.currentLevelPack = p;
                            currentLevel.currentLevel = l;
                        }
                    }
                }
            }
        }

        // Keeps the position before stepping forward so a wrap-around can be detected.
        LevelInfo currentLevelTemp = currentLevel;

        currentLevel = GetNextLevel(currentLevel);

        // GetNextLevel wraps from the game's last level back to world 0; when the last completed
        // level lay in a later world, landing in world 0 means the end was passed, so GetPrevLevel
        // steps back from (0, 0, 0) to the end of the last world.
        if(
            currentLevelTemp.currentWorld != 0 && currentLevel.currentWorld == 0
            )
        {
            currentLevel = GetPrevLevel(currentLevel);
        }

        return currentLevel;
    }

    public Level GetTopLevelData()
    {
        return GetLevelData(GetTopLevel());
    }

    /// <summary>
    /// Returns the position of the last completed level of any type, in world, pack, level order,
    /// or (0, 0, -1) when none is completed; FBApply computes the same value for its comparison.
    /// </summary>
    public LevelInfo FBGet()
    {
        LevelInfo currentLevel = new LevelInfo(0, 0, -1);
        // juz dokonczone
        for (int w = 0; w < worlds.Count; w++)
        {
            for (int p = 0; p < worlds[w].levelPacks.Count; p++)
            {
                for (int l = 0; l < worlds[w].levelPacks[p].levels.Count; l++)
                {
                    Level level = worlds[w].levelPacks[p].levels[l];
                    if (level.completed)
                    {
                        currentLevel.currentWorld = w;
                        currentLevel.currentLevelPack = p;
                        currentLevel.currentLevel = l;
                    }
                }
            }
        }
        return currentLevel;
    }

    /// <summary>
    /// Merges a synced position into local progress: it recomputes the local last completed
    /// position as FBGet does, and only when syncedLevel is strictly later in world, then pack,
    /// then level order does it mark progress forward. An equal or earlier position changes
    /// nothing, so no flag is cleared here.
    /// </summary>
    public void FBApply(LevelInfo syncedLevel)
    {
        LevelInfo currentLevel = new LevelInfo(0, 0, -1);
        // juz dokonczone
        for (int w = 0; w < worlds.Count; w++)
        {
            for (int p = 0; p < worlds[w].levelPacks.Count; p++)
            {
                for (int l = 0; l < worlds[w].levelPacks[p].levels.Count; l++)
                {
                    Level level = worlds[w].levelPacks[p].levels[l];
                    if (level.completed)
                    {
                        currentLevel.currentWorld = w;
                        currentLevel.currentLevelPack = p;
                        currentLevel.currentLevel = l;
                    }
                }
            }
        }
        if (syncedLevel.currentWorld > currentLevel.currentWorld ||
            (syncedLevel.currentWorld == currentLevel.currentWorld &&
            syncedLevel.currentLevelPack > currentLevel.currentLevelPack) ||
            (syncedLevel.currentWorld == currentLevel.currentWorld &&
            syncedLevel.currentLevelPack == currentLevel.currentLevelPack &&
            syncedLevel.currentLevel > currentLevel.currentLevel))
        {
            // Every world before the synced one is fully completed, down to each pack and level.
            for (int w = 0; w < syncedLevel.currentWorld; w++)
            {
                worlds[w].completed = true;
                for (int p = 0; p < worlds[w].levelPacks.Count; p++)
                {
                    worlds[w].levelPacks[p].completed = true;
                    for (int l = 0; l < worlds[w].levelPacks[p].levels.Count; l++)
                    {
                        worlds[w].levelPacks[p].levels[l].completed = true;
                    }
                }
            }
            // In the synced world, packs before the synced pack are fully completed.
            for (int p = 0; p < syncedLevel.currentLevelPack; p++)
            {
                worlds[syncedLevel.currentWorld].levelPacks[p].completed = true;
                for (int l = 0; l < worlds[syncedLevel.currentWorld].levelPacks[p].levels.Count; l++)
                {
                    worlds[syncedLevel.currentWorld].levelPacks[p].levels[l].completed = true;
                }
            }

            // Levels up to and including syncedLevel.currentLevel are completed. The pack, and the world,
            // are flagged only when that index is the last level, or the last pack.
            for (int l = 0; l <= syncedLevel.currentLevel; l++)
            {
                worlds[syncedLevel.currentWorld].levelPacks[syncedLevel.currentLevelPack].levels[l].completed = true;
                if(syncedLevel.currentLevel == worlds[syncedLevel.currentWorld].levelPacks[syncedLevel.currentLevelPack].levels.Count - 1)
                {
                    worlds[syncedLevel.currentWorld].levelPacks[syncedLevel.currentLevelPack].completed = true;
                    if(syncedLevel.currentLevelPack == worlds[syncedLevel.currentWorld].levelPacks.Count - 1)
                    {
                        worlds[syncedLevel.currentWorld].completed = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the save format: a short version 101, then the last completed position as three
    /// shorts, then a short count and that many level records. Each record is the world, pack and
    /// level names followed by the level's own Save data, which Load reads back in the same order.
    /// </summary>
    public void Save(int world, BinaryWriter bw)
    {
        if (world >= 0)
        {
            bw.Write((short)101);

            List<LevelInfo> unlockedLetterLevels = new List<LevelInfo>();
            // (0, 0, -1) is written when nothing is completed; Load's check l <= -1 then marks no
            // level.
            LevelInfo currentLevel = new LevelInfo(0, 0, -1);
            // juz dokonczone
            for (int w = 0; w < worlds.Count; w++)
            {
                for (int p = 0; p < worlds[w].levelPacks.Count; p++)
                {
                    for (int l = 0; l < worlds[w].levelPacks[p].levels.Count; l++)
                    {
                        Level level = worlds[w].levelPacks[p].levels[l];
                        if (level.completed)
                        {
                            currentLevel.currentWorld = w;
                            currentLevel.currentLevelPack = p;
                            currentLevel.currentLevel = l;
                        }
                        // A level gets a record when it has unlocked letters, or when it is
                        // unfinished and already has used words, so completed levels keep only
                        // letter state.
                        if (
                            level.GetUnlockedLetters() > 0
                            ||
                            (
                            !level.completed
                            && level.wordsAlredyUsed.Count > 0
                            )
                            )
                        {
                            // Only the last five qualifying levels in traversal order are kept:
                            // with seven candidates, the first two are dropped as later ones
                            // arrive.
                            if (unlockedLetterLevels.Count >= 5)
                                unlockedLetterLevels.RemoveAt(0);
                            unlockedLetterLevels.Add(new LevelInfo(w, p, l));
                        }
                    }
                }
            }

            // Positions are written as shorts, so each index has to fit in 16 bits for Load to
            // read it back.
            bw.Write((short)currentLevel.currentWorld);
            bw.Write((short)currentLevel.currentLevelPack);
            bw.Write((short)currentLevel.currentLevel);

            bw.Write((short)unlockedLetterLevels.Count);
            foreach (LevelInfo levelInfo in unlockedLetterLevels)
            {
                // Load finds the level by these names rather than by indices; BinaryWriter writes
                // each string length-prefixed.
                bw.Write(worlds[levelInfo.currentWorld].name);
                bw.Write(worlds[levelInfo.currentWorld].levelPacks[levelInfo.currentLevelPack].name);
                bw.Write(worlds[levelInfo.currentWorld].levelPacks[levelInfo.currentLevelPack].levels[levelInfo.currentLevel].name);
                worlds[levelInfo.currentWorld].levelPacks[levelInfo.currentLevelPack].levels[levelInfo.currentLevel].Save(bw);
            }
        }
    }

    /// <summary>
    /// Saves the whole file; a position with world -1, such as popQuizLevel, fails the non-negative
    /// check and writes nothing.
    /// </summary>
    public void SaveCurrentWorld()
    {
        Save(currentLevel.currentWorld);
    }

    public void Load(int world, BinaryReader br)
    {
        // Read as Int16 to match the short Save writes first; files with a version below 100 are
        // read for the version only and leave progress untouched.
        int version = br.ReadInt16();
        if (version >= 100)
        {
            LevelInfo currentLevel = new LevelInfo();
            currentLevel.currentWorld = br.ReadInt16();
            currentLevel.currentLevelPack = br.ReadInt16();
            currentLevel.currentLevel = br.ReadInt16();

            // Rebuilds completion flags from the single stored position: every level up to and
            // including it is marked completed, and a pack or world is flagged only when all its
            // levels or packs were marked. Example: stored (1, 0, 2) completes all of world 0 and
            // levels 0 to 2 of pack 0 in world 1. Flags are only set to true here, never cleared.
            for (int w = 0; w < worlds.Count; w++)
            {
                int completedLevelPacksCount = 0;
                for (int p = 0; p < worlds[w].levelPacks.Count; p++)
                {
                    int completedLevelsCount = 0;
                    for (int l = 0; l < worlds[w].levelPacks[p].levels.Count; l++)
                    {
                        if (w < currentLevel.currentWorld ||
                            (w == currentLevel.currentWorld && p < currentLevel.currentLevelPack) ||
                            (w == currentLevel.currentWorld && p == currentLevel.currentLevelPack && l <= currentLevel.currentLevel))
                        {
                            worlds[w].levelPacks[p].levels[l].completed = true;
                            completedLevelsCount++;
                        }
                    }
                    if (completedLevelsCount == worlds[w].levelPacks[p].levels.Count)
                    {
                        worlds[w].levelPacks[p].completed = true;
                        completedLevelPacksCount++;
                    }
                }
                if (completedLevelPacksCount == worlds[w].levelPacks.Count)
                {
                    worlds[w].completed = true;
                }
            }

            // Each record is matched by world, pack and level name; the search stops at the first
            // world with a matching name and at the first matching pack inside it.
            int unlockedLetterLevelsCount = br.ReadInt16();
            for (int i = 0; i < unlockedLetterLevelsCount; i++)
            {
                string worldName = br.ReadString();
                string levelPackName = br.ReadString();
                string levelName = br.ReadString();

                bool found = false;
                foreach (LevelWorld levelWorld in worlds)
                {
                    if (levelWorld.name.Equals(worldName))
                    {
                        foreach (LevelPack levelPack in levelWorld.levelPacks)
                        {
                            if (levelPack.name.Equals(levelPackName))
                            {
                                foreach (Level level in levelPack.levels)
                                {
                                    if (level.name.Equals(levelName))
                                    {
                                        // Level.Load consumes this record's bytes, keeping the
                                        // reader aligned for the next record's names.
                                        level.Load(br, version);
                                        found = true;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
                if (!found)
                {
                    // An unmatched record still has to be consumed, so Level.Skip reads past it;
                    // otherwise the next names would be read from the middle of level data.
                    Level.Skip(br, version);
                }
            }
        }
    }
    /// <summary>
    /// Odczytanie stanu gry
    /// </summary>
    /// <param name="world"></param>
    public void Load(int world)
    {

        // Same path Save writes; with no file nothing is read and the flags stay as they were.
        string fileName = Application.persistentDataPath + "/" + saveFileName + ".dat";
        if (File.Exists(fileName))
        {
            FileStream fr = File.Open(fileName, FileMode.Open);
            BinaryReader br = new BinaryReader(fr);
            try
            {
                Load(world, br);
            }
            catch (EndOfStreamException)
            {
                // A file cut short keeps the levels read so far.
            }
            finally
            {
                br.Close();
                fr.Close();
            }
        }
    }

    public bool IsLastLevelInPack()
    {
        return IsLastLevelInPack(currentLevel);
    }

    /// <summary>
    /// True when the position's level index is the last of its pack; the pop quiz position is never
    /// last.
    /// </summary>
    public bool IsLastLevelInPack(LevelInfo levelInfo)
    {
        if (levelInfo.Compare(popQuizLevel))
            return false;

        int currentWorld = levelInfo.currentWorld;
        int currentLevelPack = levelInfo.currentLevelPack;

        int levelsCount = worlds[currentWorld].levelPacks[currentLevelPack].levels.Count;

        int currentLevel = levelInfo.currentLevel;
        return currentLevel == levelsCount - 1;
    }

    public bool IsLastLevelInWorld()
    {
        return IsLastLevelInWorld(currentLevel);
    }

    /// <summary>
    /// Last in world means the last level of the last pack in that world; the pop quiz position is
    /// never last.
    /// </summary>
    public bool IsLastLevelInWorld(LevelInfo levelInfo)
    {
        if (levelInfo.Compare(popQuizLevel))
            return false;

        int currentWorld = levelInfo.currentWorld;

        int levelPacksCount = worlds[currentWorld].levelPacks.Count;

        return
            IsLastLevelInPack(levelInfo)
            && levelInfo.currentLevelPack == levelPacksCount - 1;
    }

    /// <summary>
    /// World 0 is always unlocked; any other world unlocks once the previous one is completed.
    /// </summary>
    public bool IsWorldUnlocked(int worldIndex)
    {
        return
            worldIndex == 0 || worlds[worldIndex - 1].completed;
    }

    public bool IsWorldUnlocked(LevelInfo levelInfo)
    {
        return IsWorldUnlocked(levelInfo.currentWorld);
    }

    /// <summary>
    /// Current means a frontier world: world 0 while it is incomplete, or a later world whose
    /// predecessor is completed. A later world stays current after it is completed itself, so with
    /// worlds 0 and 1 done, worlds 1 and 2 both count as current.
    /// </summary>
    public bool IsWorldCurrent(int worldIndex)
    {
        return
            (worldIndex > 0 && worlds[worldIndex - 1].completed)
            || (worldIndex == 0 && !worlds[0].completed);
    }

    public bool IsWorldCurrent(LevelInfo levelInfo)
    {
        return IsWorldCurrent(levelInfo.currentWorld);
    }

    /// <summary>
    /// Unlocked when its world is unlocked and it is pack 0 or the previous pack in the same world
    /// is completed; reaching pack 0 of a later world is governed by the world check alone.
    /// </summary>
    public bool IsPackUnlocked(LevelInfo levelInfo)
    {
        LevelWorld currentWorld = worlds[levelInfo.currentWorld];

        return
            (IsWorldUnlocked(levelInfo))
            && (levelInfo.currentLevelPack == 0 || currentWorld.levelPacks[levelInfo.currentLevelPack - 1].completed);
    }

    /// <summary>
    /// A current pack needs a current world, must itself be incomplete, and must be pack 0 or
    /// follow a completed pack.
    /// </summary>
    public bool IsPackCurrent(LevelInfo levelInfo)
    {
        LevelWorld currentWorld = worlds[levelInfo.currentWorld];

        return
            (IsWorldCurrent(levelInfo))
            && !currentWorld.levelPacks[levelInfo.currentLevelPack].completed && (
            (levelInfo.currentLevelPack > 0 && currentWorld.levelPacks[levelInfo.currentLevelPack - 1].completed)
            || (levelInfo.currentLevelPack == 0));
    }

    /// <summary>
    /// Same rule one level down: the pack is unlocked and the level is the first or follows a
    /// completed level.
    /// </summary>
    public bool IsLevelUnlocked(LevelInfo levelInfo)
    {
        LevelPack currentPack = GetPackData(levelInfo);
        return
            (IsPackUnlocked(levelInfo))
            && (levelInfo.currentLevel == 0 || currentPack.levels[levelInfo.currentLevel - 1].completed);
    }

    /// <summary>
    /// A current level sits in a current pack, is not yet completed, and is first in its pack or
    /// follows a completed level.
    /// </summary>
    public bool IsLevelCurrent(LevelInfo levelInfo)
    {
        LevelPack currentPack = GetPackData(levelInfo);
        return
            (IsPackCurrent(levelInfo)) &&
            !currentPack.levels[levelInfo.currentLevel].completed && (
            (levelInfo.currentLevel > 0 && currentPack.levels[levelInfo.currentLevel - 1].completed)
            || (levelInfo.currentLevel == 0));
    }

    /// <summary>
    /// The game counts as completed when the final level of the final pack of the final world is,
    /// whatever the flags of earlier levels.
    /// </summary>
    public bool IsGameCompleated()
    {
        return worlds[worlds.Count - 1].levelPacks[worlds[worlds.Count - 1].levelPacks.Count - 1].levels[worlds[worlds.Count - 1].levelPacks[worlds[worlds.Count - 1].levelPacks.Count - 1].levels.Count - 1].completed;
    }

    public LevelInfo GetCurrentLevel()
    {
        return currentLevel;
    }

    /// <summary>
    /// Returns level 0 of the pack before the given one, moving to the last pack of the previous
    /// world from a pack 0, and wrapping from world 0 to the last world.
    /// </summary>
    public LevelInfo GetPrevPack(LevelInfo levelInfo)
    {
        int currentWorld = levelInfo.currentWorld;
        int currentLevelPack = levelInfo.currentLevelPack;
        --currentLevelPack;
        if (currentLevelPack < 0)
        {
            --currentWorld;
            if (currentWorld < 0)
            {
                currentWorld = worlds.Count - 1;
            }
            currentLevelPack = worlds[currentWorld].levelPacks.Count - 1;
        }
        LevelInfo prevPack = new LevelInfo();
        prevPack.currentLevel = 0;
        prevPack.currentLevelPack = currentLevelPack;
        prevPack.currentWorld = currentWorld;
        return prevPack;
    }

    /// <summary>
    /// Steps one level back, crossing into the last level of the previous pack and then of the
    /// previous world, wrapping from (0, 0, 0) to the very last level. A completed level that is
    /// neither Normal nor Crossword is passed over by recursing further back; such a level that is
    /// not completed is returned.
    /// </summary>
    public LevelInfo GetPrevLevel(LevelInfo levelInfo)
    {
        int currentWorld = levelInfo.currentWorld;
        int currentLevelPack = levelInfo.currentLevelPack;
        int currentLevel = levelInfo.currentLevel;
        --currentLevel;
        if (currentLevel < 0)
        {
            --currentLevelPack;
            if (currentLevelPack < 0)
            {
                --currentWorld;
                if (currentWorld < 0)
                {
                    currentWorld = worlds.Count - 1;
                }
                currentLevelPack = worlds[currentWorld].levelPacks.Count - 1;
            }
            currentLevel = worlds[currentWorld].levelPacks[currentLevelPack].levels.Count - 1;
        }
        LevelInfo prevLevel = new LevelInfo();
        prevLevel.currentLevel = currentLevel;
        prevLevel.currentLevelPack = currentLevelPack;
        prevLevel.currentWorld = currentWorld;

        Level level = GetLevelData(prevLevel);
        if (level.type != LevelType.Normal && level.type != LevelType.Crossword)
        {
            if (level.completed)
            {
                prevLevel = GetPrevLevel(prevLevel);
            }
        }

        return prevLevel;
    }

    /// <summary>
    /// Steps one level forward, moving to level 0 of the next pack and then world, and wrapping
    /// from the last level of the last world to (0, 0, 0). Example: in a pack of 10 levels, (1, 2,
    /// 9) goes to (1, 3, 0), or to (2, 0, 0) when pack 2 was the last. Completed levels of other
    /// types than Normal and Crossword are passed over as in GetPrevLevel.
    /// </summary>
    public LevelInfo GetNextLevel(LevelInfo levelInfo)
    {
        int currentWorld = levelInfo.currentWorld;
        int countWorlds = worlds.Count;
        int currentLevelPack = levelInfo.currentLevelPack;
        // Counts come from the starting world and pack, since the carry into the next pack and
        // world is decided against them.
        int countLevelPacks = worlds[currentWorld].levelPacks.Count;
        int countLevels = worlds[currentWorld].levelPacks[currentLevelPack].levels.Count;
        int currentLevel = levelInfo.currentLevel;
        ++currentLevel;
        if (currentLevel >= countLevels)
        {
            currentLevel = 0;
            ++currentLevelPack;
            if (currentLevelPack >= countLevelPacks)
            {
                currentLevelPack = 0;
                ++currentWorld;
                if (currentWorld >= countWorlds)
                {
                    currentWorld = 0;
                }
            }
        }
        LevelInfo nextLevel = new LevelInfo();
        nextLevel.currentLevel = currentLevel;
        nextLevel.currentLevelPack = currentLevelPack;
        nextLevel.currentWorld = currentWorld;

        Level level = GetLevelData(nextLevel);
        if (level.type != LevelType.Normal && level.type != LevelType.Crossword)
        {
            if (level.completed)
            {
                nextLevel = GetNextLevel(nextLevel);
            }
        }

        return nextLevel;
    }

    /// <summary>
    /// Like GetNextLevel at pack granularity, with no skipping by level type; the result always
    /// points at level 0.
    /// </summary>
    public LevelInfo GetNextPack(LevelInfo levelInfo)
    {
        int currentWorld = levelInfo.currentWorld;
        int countWorlds = worlds.Count;
        int currentLevelPack = levelInfo.currentLevelPack;
        int countLevelPacks = worlds[currentWorld].levelPacks.Count;
        ++currentLevelPack;
        if (currentLevelPack >= countLevelPacks)
        {
            currentLevelPack = 0;
            ++currentWorld;
            if (currentWorld >= countWorlds)
            {
                currentWorld = 0;
            }
        }
        LevelInfo nextPack = new LevelInfo();
        nextPack.currentLevel = 0;
        nextPack.currentLevelPack = currentLevelPack;
        nextPack.currentWorld = currentWorld;
        return nextPack;
    }

    /// <summary>
    /// Flat index of the pack across all worlds: packs of earlier worlds plus the pack index. With
    /// worlds of 3 and 4 packs, (1, 2, x) gives 3 + 2 = 5.
    /// </summary>
    public int GetLevelPackIndex(LevelInfo levelInfo)
    {
        int index = 0;
        for(int i = 0; i < levelInfo.currentWorld; i++)
        {
            index += worlds[i].levelPacks.Count;
        }

        index += levelInfo.currentLevelPack;

        return index;
    }

    /// <summary>
    /// Type of the level GetNextLevel returns, so completed special levels are already passed over.
    /// </summary>
    public LevelType GetNextLevelType(LevelInfo levelInfo)
    {
        levelInfo = GetNextLevel(levelInfo);
        return worlds[levelInfo.currentWorld].levelPacks[levelInfo.currentLevelPack].levels[levelInfo.currentLevel].type;
    }

    /// <summary>
    /// Orders by world, then pack, then level and returns the later of the two; when all three are
    /// equal, a is returned.
    /// </summary>
    public LevelInfo GetMaxLevelInfo(LevelInfo a, LevelInfo b)
    {
        if (a.currentWorld < b.currentWorld)
        {
            return b;
        }
        else if (a.currentWorld > b.currentWorld)
        {
            return a;
        }
        else
        {
            //world same
            if (a.currentLevelPack < b.currentLevelPack)
            {
                return b;
            }
            else if (a.currentLevelPack > b.currentLevelPack)
            {
                return a;
            }
            else
            {
                //pack same
                if (a.currentLevel < b.currentLevel)
                {
                    return b;
                }
                else
                {
                    return a;
                }
            }
        }
    }

    public LevelType GetLevelType(LevelInfo levelInfo)
    {
        return worlds[levelInfo.currentWorld].levelPacks[levelInfo.currentLevelPack].levels[levelInfo.currentLevel].type;
    }

    /// <summary>
    /// Returns visibleIndex itself, not visibleIndex + 1 as GetLevelsCount counts worlds.
    /// </summary>
    public int GetVisibleWorldsCount()
    {
        return visibleIndex;
    }

    public void CompleteLevel(bool compleateLevel)
    {
        CompleteLevel(currentLevel, compleateLevel);
    }

    /// <summary>
    /// Records the result of playing a level; the pop quiz position is ignored. The first
    /// completion of zero-based level numbers 9, 49, 99 and 199 sends the af_level events for 10,
    /// 50, 100 and 200 to both AnalyticsManager and FacebookManager. The level's unlocked letters
    /// are then reset and its flag set to compleateLevel.
    /// </summary>
    public void CompleteLevel(LevelInfo levelInfo, bool compleateLevel)
    {
        if(!levelInfo.Compare(popQuizLevel))
        {
            if(compleateLevel)
            {
                // The level is looked up through the levelSet of the ApplicationLevelsSettings
                // singleton; its not-yet-completed check runs before the flag is set below, so
                // each milestone event fires only on the first completion.
                Level level = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetLevelData(levelInfo);
                if(!level.completed)
                {
                    if(level.levelNumber == 9)
                    {
                        ELSingleton<AnalyticsManager>.Instance.AppsFlyerEvent("af_level_10");
                        ELSingleton<FacebookManager>.Instance.LogEvent("af_level_10");
                    }
                    else if (level.levelNumber == 49)
                    {
                        ELSingleton<AnalyticsManager>.Instance.AppsFlyerEvent("af_level_50");
                        ELSingleton<FacebookManager>.Instance.LogEvent("af_level_50");
                    }
                    else if (level.levelNumber == 99)
                    {
                        ELSingleton<AnalyticsManager>.Instance.AppsFlyerEvent("af_level_100");
                        ELSingleton<FacebookManager>.Instance.LogEvent("af_level_100");
                    }
                    else if (level.levelNumber == 199)
                    {
                        ELSingleton<AnalyticsManager>.Instance.AppsFlyerEvent("af_level_200");
                        ELSingleton<FacebookManager>.Instance.LogEvent("af_level_200");
                    }
                }
            }

            int globalWorlds = GetVisibleWorldsCount();

            int currentWorld = levelInfo.currentWorld;
            int currentLevelPack = levelInfo.currentLevelPack;
            int localLevelPacks = worlds[currentWorld].levelPacks.Count;
            int localLevels = worlds[currentWorld].levelPacks[currentLevelPack].levels.Count;
            int currentLevel = levelInfo.currentLevel;
            worlds[currentWorld].levelPacks[currentLevelPack].levels[currentLevel].ResetUnlockedLetters();
            worlds[currentWorld].levelPacks[currentLevelPack].levels[currentLevel].completed = compleateLevel;
            // Steps the local copy forward to tell whether this was the last level of its pack and
            // then of its world.
            levelInfo.currentLevel++;

            if (levelInfo.currentLevel >= localLevels)
            {
                worlds[currentWorld].levelPacks[currentLevelPack].completed = true;
                levelInfo.currentLevel = 0; // przejdz na poczatek paczki
                levelInfo.currentLevelPack++;
                // The last pack of the world was just finished, so the world is flagged completed
                // as well.
                if (levelInfo.currentLevelPack >= localLevelPacks)
                {
                    Save(currentWorld);
                    levelInfo.currentLevelPack = 0; // przejdz na poczatke swiata
                    worlds[currentWorld].completed = true;
                    levelInfo.currentWorld++;
                    // The next world index wraps to 0 once it reaches GetVisibleWorldsCount.
                    if (levelInfo.currentWorld >= globalWorlds)
                    {
                        levelInfo.currentWorld = 0; // game complete				
                    }
                }
            }

            // The whole save file is rewritten after every call, then FacebookManager is asked to
            // sync and update.
            Save(currentWorld);

            ELSingleton<FacebookManager>.Instance.FBSynchoAndUpdate();
        }
    }

    /// <summary>
    /// Resolves a position through GetPackData and GetWorldData, so the pop quiz position reads
    /// from popQuizWorld using its pack and level indices.
    /// </summary>
    public Level GetLevelData(LevelInfo levelInfo)
    {
        LevelPack pack = GetPackData(levelInfo);
        return pack.levels[levelInfo.currentLevel];
    }

    public LevelPack GetPackData(LevelInfo levelInfo)
    {
        LevelWorld world = GetWorldData(levelInfo);
        LevelPack pack = world.levelPacks[levelInfo.currentLevelPack];
        return pack;
    }

    public LevelWorld GetWorldData(LevelInfo levelInfo)
    {
        // popQuizLevel is checked first because its world index -1 cannot index worlds.
        if (levelInfo.Compare(popQuizLevel))
            return popQuizWorld;

        LevelWorld world = worlds[levelInfo.currentWorld];
        return world;
    }

    public Level GetNextLevelData(LevelInfo levelInfo)
    {
        // The data comes from the position GetNextLevel picks, wrap-around and skipped special
        // levels included.
        levelInfo = GetNextLevel(levelInfo);
        LevelPack pack = GetPackData(levelInfo);
        return pack.levels[levelInfo.currentLevel];
    }

    public LevelPack GetNextPackData(LevelInfo levelInfo)
    {
        levelInfo = GetNextPack(levelInfo);
        LevelWorld world = GetWorldData(levelInfo);
        LevelPack pack = world.levelPacks[levelInfo.currentLevelPack];
        return pack;
    }

    public Level GetPrevLevelData(LevelInfo levelInfo)
    {
        // The data comes from the position GetPrevLevel picks, wrap-around and skipped special
        // levels included.
        levelInfo = GetPrevLevel(levelInfo);
        LevelPack pack = GetPackData(levelInfo);
        return pack.levels[levelInfo.currentLevel];
    }

    public LevelPack GetPrevPackData(LevelInfo levelInfo)
    {
        levelInfo = GetPrevPack(levelInfo);
        LevelWorld world = GetWorldData(levelInfo);
        LevelPack pack = world.levelPacks[levelInfo.currentLevelPack];
        return pack;
    }

    /// <summary>
    /// Returns 1 when b comes after a in world, pack, level order, 0 when all three indices are
    /// equal, and -1 when a comes after b. Example: a (0, 3, 5) and b (1, 0, 0) give 1.
    /// </summary>
    public int CompareLevels(LevelInfo a, LevelInfo b)
    {
		if(
            b.currentWorld > a.currentWorld ||
            (a.currentWorld == b.currentWorld &&
            b.currentLevelPack > a.currentLevelPack) ||
            (a.currentWorld == b.currentWorld &&
            a.currentLevelPack == b.currentLevelPack &&
            b.currentLevel > a.currentLevel)
          )
        {
            return 1;
        }
        else if (
            a.currentWorld == b.currentWorld &&
            a.currentLevelPack == b.currentLevelPack &&
            a.currentLevel == b.currentLevel
          )
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Same ordering as CompareLevels with level indices ignored, so two levels in one pack compare
    /// as 0.
    /// </summary>
    public int ComparePacks(LevelInfo a, LevelInfo b)
    {
        if (
            b.currentWorld > a.currentWorld ||
            (a.currentWorld == b.currentWorld &&
            b.currentLevelPack > a.currentLevelPack)
          )
        {
            return 1;
        }
        else if (
            a.currentWorld == b.currentWorld &&
            a.currentLevelPack == b.currentLevelPack
          )
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }

    public LevelWorld GetCurrentWorldData()
    {
        return GetWorldData(currentLevel);
    }

    public LevelPack GetCurrentPackData()
    {
        return GetPackData(currentLevel);
    }

    public Level GetCurrentLevelData()
    {
        return GetLevelData(currentLevel);
    }

    /// <summary>
    /// Leaving the pop quiz, picks the first uncompleted level found by scanning worlds and packs
    /// not flagged completed, falling back to (0, 0, 0) when none is found; otherwise it advances
    /// with GetNextLevel.
    /// </summary>
    public void SetNextLevel()
    {
        if(currentLevel.Compare(popQuizLevel))
        {
            for (int iW = 0; iW < worlds.Count; iW++)
            {
                if (!worlds[iW].completed)
                {
                    for (int iP = 0; iP < worlds[iW].levelPacks.Count; iP++)
                    {
                        if (!worlds[iW].levelPacks[iP].completed)
                        {
                            for (int iL = 0; iL < worlds[iW].levelPacks[iP].levels.Count; iL++)
                            {
                                if (!worlds[iW].levelPacks[iP].levels[iL].completed)
                                {
                                    currentLevel = new LevelInfo(iW, iP, iL);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            currentLevel = new LevelInfo(0, 0, 0);
        }
        else
        {
            currentLevel = GetNextLevel(currentLevel);
        }
    }

    /// <summary>
    /// With cheats enabled, jumping to a level first marks everything before it completed: all
    /// earlier worlds, earlier packs in its world and earlier levels in its pack, then saves. The
    /// target level and its own pack and world flags stay as they are, and currentLevel is set in
    /// either case.
    /// </summary>
    public void SetCurrentLevel(LevelInfo levelInfo)
    {
        if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.enableCheats)
        {
            for (int w = 0; w < levelInfo.currentWorld; w++)
            {
                worlds[w].completed = true;
                for (int p = 0; p < worlds[w].levelPacks.Count; p++)
                {
                    worlds[w].levelPacks[p].completed = true;
                    for (int l = 0; l < worlds[w].levelPacks[p].levels.Count; l++)
                    {
                        worlds[w].levelPacks[p].levels[l].completed = true;
                    }
                }
            }
            for (int p = 0; p < levelInfo.currentLevelPack; p++)
            {
                worlds[levelInfo.currentWorld].levelPacks[p].completed = true;
                for (int l = 0; l < worlds[levelInfo.currentWorld].levelPacks[p].levels.Count; l++)
                {
                    worlds[levelInfo.currentWorld].levelPacks[p].levels[l].completed = true;
                }
            }
            for (int l = 0; l < levelInfo.currentLevel; l++)
            {
                worlds[levelInfo.currentWorld].levelPacks[levelInfo.currentLevelPack].levels[l].completed = true;
            }
            SaveAll();
        }

        currentLevel = levelInfo;
    }

    /// <summary>
    /// Same scan as the pop quiz branch of SetNextLevel, but returns false and leaves currentLevel
    /// unchanged when no uncompleted level is found.
    /// </summary>
    public bool SetNextLevelInWorlds()
    {
        for (int iW = 0; iW < worlds.Count; iW++)
        {
            if (!worlds[iW].completed)
            {
                for (int iP = 0; iP < worlds[iW].levelPacks.Count; iP++)
                {
                    if (!worlds[iW].levelPacks[iP].completed)
                    {
                        for (int iL = 0; iL < worlds[iW].levelPacks[iP].levels.Count; iL++)
                        {
                            if (!worlds[iW].levelPacks[iP].levels[iL].completed)
                            {
                                currentLevel = new LevelInfo(iW, iP, iL);
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Chooses a level inside the given pack. With debugLevelPacks it jumps to the last level if
    /// that one is uncompleted; otherwise it takes the first uncompleted level. Every choice goes
    /// through SetCurrentLevel, so cheat marking applies, and when nothing qualifies the given
    /// position becomes current and false is returned.
    /// </summary>
    public bool SetNextLevelInPack(LevelInfo levelInfo)
    {
        LevelInfo result = levelInfo;
        if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debugLevelPacks)
        {
            int lastLevelIndex = worlds[levelInfo.currentWorld].levelPacks[levelInfo.currentLevelPack].levels.Count - 1;
            if (!worlds[levelInfo.currentWorld].levelPacks[levelInfo.currentLevelPack].levels[lastLevelIndex].completed)
            {
                result.currentLevel = lastLevelIndex;
                SetCurrentLevel(result);
                return true;
            }
        }
        else
        {
            for (int iL = 0; iL < worlds[levelInfo.currentWorld].levelPacks[levelInfo.currentLevelPack].levels.Count; iL++)
            {
                if (!worlds[levelInfo.currentWorld].levelPacks[levelInfo.currentLevelPack].levels[iL].completed)
                {
                    result.currentLevel = iL;
                    SetCurrentLevel(result);
                    return true;
                }
            }
        }
        SetCurrentLevel(result);
        return false;
    }

    public bool IsWordUsedInCurrentLevel(string aWord)
    {
        return GetCurrentLevelData().wordsAlredyUsed.Contains(aWord);
    }

    public void AddWordUsedInCurrentLevel(string aWord)
    {
        GetCurrentLevelData().wordsAlredyUsed.Add(aWord);
        // Saving at once keeps the used word across restarts, since Save records unfinished levels
        // with used words, within its five-record limit.
        SaveCurrentWorld();
    }

    /// <summary>
    /// Places coins in every level with a fixed seed, so the same level data always yields the same
    /// placement, and restores the previous Random state afterwards so other random draws are
    /// unaffected. Configs in coinsInLevelsConfig are used in order, each covering its schools
    /// count of packs, and the last one repeats for all remaining packs. Example: schools 2 in
    /// config 0 gives packs 0 and 1 config 0 and pack 2 config 1.
    /// </summary>
    public void GenerateCoins()
    {
        UnityEngine.Random.State previousRandomState = UnityEngine.Random.state;
        UnityEngine.Random.InitState(0);
        int configIndex = 0;
        int packsGeneratedInSchool = 0;
        foreach (LevelWorld world in worlds)
        {
            foreach (LevelPack pack in world.levelPacks)
            {
                // levelIndex restarts at 0 for each pack, so GenerateCoin2 receives the level's
                // position within its pack.
                int levelIndex = 0;
                foreach (Level level in pack.levels)
                {
                    level.GenerateCoin2(ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsInLevelsConfig[configIndex], levelIndex++);
                }
                packsGeneratedInSchool++;
                if (packsGeneratedInSchool >= ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsInLevelsConfig[configIndex].schools)
                {
                    packsGeneratedInSchool = 0;
                    configIndex++;
                    // The clamp keeps configIndex on the last entry once the list runs out.
                    configIndex = Math.Min(configIndex, ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsInLevelsConfig.Count - 1);
                }
            }
        }
        UnityEngine.Random.state = previousRandomState;
    }

	/// <summary>
	/// True when any world reports the word through its own haveWord, false for an empty world
	/// list.
	/// </summary>
	public bool haveWord(string word)
	{
		foreach (LevelWorld world in worlds)
		{
			if (world.haveWord (word))
				return true;
		}
		return false;
	}

    /// <summary>
    /// Saved progress is loaded before the coins are placed.
    /// </summary>
    public void AfterParseAction()
    {
        LoadAll();
        GenerateCoins();
    }

    /// <summary>
    /// Logs an error for each level where one word lies entirely inside another of the same
    /// orientation on the same row or column. Example: horizontal CAT at x 2 and SCATTER at x 1 on
    /// one row give 2 &gt;= 1 and 2 + 3 = 5 &lt;= 1 + 7 = 8, so the level is reported. The logged
    /// number is levelNumber + 1, once per level however many pairs match.
    /// </summary>
    public void ValideCrossyLevels()
    {
        for (int iW = 0; iW < worlds.Count; iW++)
        {
            for (int iP = 0; iP < worlds[iW].levelPacks.Count; iP++)
            {
                for (int iL = 0; iL < worlds[iW].levelPacks[iP].levels.Count; iL++)
                {
                    Level level = worlds[iW].levelPacks[iP].levels[iL];
                    int errorLevel = -1;
                    foreach(SingleWord sw1 in level.words)
                    {
                        foreach(SingleWord sw2 in level.words)
                        {
                            // Reference comparison skips a word paired with itself; every pair is
                            // checked in both orders, so containment either way is found.
                            if(sw1 != sw2)
                            {
                                if(sw1.isHorizontal == true && sw2.isHorizontal == true
                                    && sw1.startLocation.y == sw2.startLocation.y
                                    && sw1.startLocation.x >= sw2.startLocation.x
                                    && sw1.startLocation.x + sw1.word.Length <= sw2.startLocation.x + sw2.word.Length
                                    )
                                {
                                    errorLevel = level.levelNumber + 1;
                                }

                                if (sw1.isHorizontal == false && sw2.isHorizontal == false
                                    && sw1.startLocation.x == sw2.startLocation.x
                                    && sw1.startLocation.y >= sw2.startLocation.y
                                    && sw1.startLocation.y + sw1.word.Length <= sw2.startLocation.y + sw2.word.Length
                                    )
                                {
                                    errorLevel = level.levelNumber + 1;
                                }
                            }
                        }
                    }

                    if(errorLevel != -1)
                    {
                        Debug.LogError("Error Level " + errorLevel );
                    }
                }
            }
        }
    }
}
