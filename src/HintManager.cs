/*
 * Holds the hint types with their coin cost, stock and unlock state, built from hintConfig in
 * ApplicationLiveXmlSettings. Setup must run after Awake, and the list order must match hintConfig
 * order, because IsHintAvailable reads both with the same index i. Changes to stock or unlock
 * state are saved through ApplicationSettings.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintManager : ELSingleton<HintManager> {

    public enum HintType
    {
        Inspire,
        Choice,
        Wizard,
        Reveal,
        None
    }

    public class Hint
    {
        public HintType type;
        public int coins;
        public int amount;
        public bool isAvailable;
    }

    private List<Hint> hints;
    
    public List<Hint> Hints
    {
        get
        {
            return hints;
        }
    }

    private void Awake() {
        hints = new List<Hint>();
    }

    /// <summary>
    /// Appends one entry per config item with its initial stock, locked. A second call adds
    /// duplicates, and lookups would then return only the first match.
    /// </summary>
    public void Setup()
    {
        for ( int i = 0; i < ELSingleton<ApplicationLiveXmlSettings>.Instance.hintConfig.Count; ++i ) {
            Hint currentHint = new Hint();
            currentHint.type = ELSingleton<ApplicationLiveXmlSettings>.Instance.hintConfig[i].type;
            currentHint.coins = ELSingleton<ApplicationLiveXmlSettings>.Instance.hintConfig[i].coins;
            currentHint.amount = ELSingleton<ApplicationLiveXmlSettings>.Instance.hintConfig[i].initial;
            currentHint.isAvailable = false;
            hints.Add(currentHint);
        }
    }

    /// <summary>
    /// Returns the cost of the first entry with that type, or 0 when no entry has it.
    /// </summary>
    public int GetCoins(HintType aHintType)
    {
        for( int i = 0; i < hints.Count; ++i )
        {
            if (hints[i].type == aHintType)
            {
                return hints[i].coins;
            }
        }
        return 0;
    }

    public int GetAmount(HintType aHintType)
    {
        for( int i = 0; i < hints.Count; ++i )
        {
            if (hints[i].type == aHintType)
            {
                return hints[i].amount;
            }
        }
        return 0;
    }

    /// <summary>
    /// Adds aAmount (negative to spend) and clamps the result at 0: with 2 in stock, a change of -3
    /// leaves 0. It saves once per matching entry.
    /// </summary>
    public void ChangeAmount(HintType aHintType, int aAmount)
    {
        for (int i = 0; i < hints.Count; ++i)
        {
            if (hints[i].type == aHintType)
            {
                hints[i].amount += aAmount;
                if (hints[i].amount < 0)
                {
                    hints[i].amount = 0;
                }
                ELSingleton<ApplicationSettings>.Instance.Save(false);
            }
        }
    }

    /// <summary>
    /// The config world, pack and level are 1-based, while the arguments are 0-based. A hint
    /// unlocks at or after its configured position, comparing world first, then pack, then level.
    /// With config 2/3/5, the indices 1,2,4 or 1,3,0 unlock it, while 1,2,3 does not. Once unlocked
    /// it stays available and is saved.
    /// </summary>
    public bool IsHintAvailable(HintType aHintType, int aWorldIndex, int aPackIndex, int aLevelIndex)
    {
        for(int i = 0; i < hints.Count; ++i)
        {
            if(hints[i].type == aHintType)
            {
                if (!hints[i].isAvailable)
                {
                    if(aWorldIndex > (ELSingleton<ApplicationLiveXmlSettings>.Instance.hintConfig[i].world - 1) ||
                       (
                            aWorldIndex == (ELSingleton<ApplicationLiveXmlSettings>.Instance.hintConfig[i].world - 1) && 
                            (
                                aPackIndex > (ELSingleton<ApplicationLiveXmlSettings>.Instance.hintConfig[i].pack - 1) ||
                                (
                                    aPackIndex == (ELSingleton<ApplicationLiveXmlSettings>.Instance.hintConfig[i].pack - 1) &&
                                    aLevelIndex >= (ELSingleton<ApplicationLiveXmlSettings>.Instance.hintConfig[i].level - 1)
                                )
                            )
                        )
                    )
                    {
                        hints[i].isAvailable = true;
                        ELSingleton<ApplicationSettings>.Instance.Save(false);
                    }
                }
                return hints[i].isAvailable;
            }
        }
        return false;
    }
}
