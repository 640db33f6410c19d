/*
 * Tracks progress toward the current diploma: words found so far against the word target of the
 * live-settings entry at index. AddWords and Collect both pass through Check, which clamps the
 * index into the list, reloads the target and sets the full flag. Collect pays the entry's coins
 * only when full, then moves to the next entry, refreshes the game window's diploma widget and
 * saves settings.
 */
using UnityEngine;

public class DiplomaManager : ELSingleton<DiplomaManager>
{
    private bool isAvailable;
    private int index;
    private int wordsCurrent;
    private int wordsMax;
    private bool isFull;
    private bool isFirstFull;

    public bool IsAvailable
    {
        get
        {
            return this.isAvailable;
        }

        set
        {
            this.isAvailable = value;
        }

    }

    public int Index
    {
        get
        {
            return this.index;
        }

        set
        {
            this.index = value;
        }
    }

    public int WordsCurrent
    {
        get
        {
            return this.wordsCurrent;
        }

        set
        {
            this.wordsCurrent = value;
        }
    }

    /// <summary>
    /// Set only by Check from the settings entry, so it has no setter.
    /// </summary>
    public int WordsMax
    {
        get
        {
            return this.wordsMax;
        }
    }

    public bool IsFull
    {
        get
        {
            return this.isFull;
        }

        set
        {
            this.isFull = value;
        }
    }

    public bool IsFirstFull
    {
        get
        {
            return this.isFirstFull;
        }

        set
        {
            this.isFirstFull = value;
        }
    }

    // Unity Methods

    void Awake()
    {
        this.isAvailable = false;
        this.index = 0;
        this.wordsCurrent = 0;
        this.wordsMax = 0;
        this.isFull = false;
        this.isFirstFull = false;
    }

    // Methods

    public void Check()
    {
        // Clamps the index into the list, e.g. with 5 entries an index of 5 becomes 4, so once
        // past the final diploma the last entry is reused.
        if (this.index < 0)
        {
            this.index = 0;
        }
        else if (this.index >= ELSingleton<ApplicationLiveXmlSettings>.Instance.diplomaConfigs.Count)
        {
            this.index = ELSingleton<ApplicationLiveXmlSettings>.Instance.diplomaConfigs.Count - 1;
        }

        this.wordsMax = ELSingleton<ApplicationLiveXmlSettings>.Instance.diplomaConfigs[this.index].words;

        // Extra words are dropped: with a target of 20 and 23 words, current becomes 20 and the
        // diploma is full. Check only ever sets isFull to true; Collect is what clears it.
        if (this.wordsCurrent >= this.wordsMax)
        {
            this.wordsCurrent = this.wordsMax;
            this.isFull = true;
        }
    }

    public void AddWords(int aWords)
    {
        this.wordsCurrent += aWords;

        this.Check();

        ELSingleton<ApplicationSettings>.Instance.Save(false);
    }

    public void Collect()
    {
        if (this.isFull)
        {
            int coins = ELSingleton<ApplicationLiveXmlSettings>.Instance.diplomaConfigs[this.index].coins;

            if (coins > 0)
            {
                ELSingleton<CoinsManager>.Instance.AddCoins(coins);
                // The balance is credited at once; the fly-out runs from the diploma widget to the
                // score button's coin target.
                ELSingleton<GameWindow>.Instance.coinPod.ReleaseCoinsRadial(coins, ELSingleton<GameWindow>.Instance.diploma.transform.position, ELSingleton<GameWindow>.Instance.scoreButton.coinTarget.transform.position, 1.0f, 1.2f, 1.2f, false, 0.5f);
            }

            // Progress is reset before Check so the next entry's target is read fresh.
            this.index += 1;
            this.wordsCurrent = 0;
            this.wordsMax = 0;
            this.isFull = false;

            this.Check();

            // Called after Check so the widget reflects the new entry's state.
            ELSingleton<GameWindow>.Instance.diploma.CheckFull();

            ELSingleton<ApplicationSettings>.Instance.Save(false);
        }
    }
}
