/*
 * Decides when to start a tutorial from the live XML tutorial configs and remembers which ones
 * have already run. CheckTrigger walks the configs in order and starts the first unconsumed entry
 * whose conditions all match. Starting one marks it consumed, tells GameWindow to show it (and to
 * block input if configured) and saves the settings. While isWorking is set no new tutorial can
 * start, and Reset clears that running state. Setup sizes the consumed flags to the config count,
 * and TurnOff marks every flag as consumed.
 */
using System;
using UnityEngine;

public class TutorialManager : ELSingleton<TutorialManager>
{
  public enum TutorialType : int
  {
    None = 0,
    Swipe,
    Inspire,
    Shuffle,
    Diploma,
    Dictionary,
    Alphabet,
    Alphabet2,
    RewardedVideoHint,
    Choice,
    Wizard,
    Reveal
  }

  /// <summary>
  /// Indexed in step with tutorialConfigs. It is null until Setup runs, and CheckTrigger matches
  /// nothing while it is null.
  /// </summary>
  private bool[] isConsumed;
  private TutorialType type;
  private bool isWorking;
  private float timer;
  private string word;
  private bool isDiploma;

  public bool[] IsConsumed
  {
    get {return isConsumed;}
  }
  public TutorialType Type
  {
    get {return type;}
  }
  public bool IsWorking
  {
    get {return isWorking;}
    set {isWorking = value;}
  }
  public float Timer
  {
    get {return timer;}
    set {timer = value;}
  }
  public string Word
  {
    get {return word;}
    set {word = value;}
  }
  public bool IsDiploma
  {
    get {return isDiploma;}
    set {isDiploma = value;}
  }

  public void Reset()
  {
    type = TutorialType.None;
    isWorking = false;
    // The timer holds the Time.time at which the state was reset.
    timer = Time.time;
    word = string.Empty;
    isDiploma = false;
  }

  public void Setup()
  {
    // A new array starts all false, so calling this again forgets which tutorials have run.
    isConsumed = new bool[ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs.Count];
  }

  public bool CheckTrigger(LevelType aLevelType, int aWorldIndex, int aPackIndex, int aLevelIndex,
    int aValidWords, int aInvalidWordsRow, float aIdleTime, bool aIsDiploma, string aWord)
  {
    if (!isWorking)
    {
      for (int i = 0; i < ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs.Count; i++)
      {
        // Config entries past the end of isConsumed, such as ones added after Setup, are skipped.
        if ((ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].type != TutorialType.None) &&
            (isConsumed != null) && (i < isConsumed.Length) && (!isConsumed[i]))
        {
          if (aLevelType == ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].levelType)
          {
            // Config world, pack and level are 1-based while the arguments are 0-based, and they
            // are compared in that order. Example: world 2, pack 1, level 3 fires from world index
            // 1, pack 0, level 2 onward, for any later pack in world 1, and for any world index of
            // 2 or more.
            if ((aWorldIndex > ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].world - 1) ||
                ((aWorldIndex == ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].world - 1) &&
                 ((aPackIndex > ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].pack - 1) ||
                  ((aPackIndex == ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].pack - 1) &&
                   (aLevelIndex >= ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].level - 1)))))
            {
              // A config value of -1 turns off this threshold, and the same holds for invalidRow
              // and idleTime below.
              if ((ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].valid == -1) ||
                  (aValidWords >= ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].valid))
              {
                if ((ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].invalidRow == -1) ||
                    (aInvalidWordsRow >= ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].invalidRow))
                {
                  if ((ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].idleTime == -1) ||
                      (aIdleTime >= ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].idleTime))
                  {
                    // The diploma flag must match exactly, so diploma tutorials only fire in the
                    // diploma state and the others only outside it.
                    if (aIsDiploma == ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].isDiploma)
                    {
                      // Rewarded-video-hint tutorials also need the hint button to be enabled.
                      if ((!ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].isRewardedVideoHint) ||
                          ELSingleton<GameWindow>.Instance.hintRewardedVideoButton.isEnabled)
                      {
                        // An empty config word matches any word. Otherwise the two words are
                        // compared case-insensitively through ToUpper.
                        if (string.Equals(ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].word, string.Empty)
                            || (string.Equals(ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].word.ToUpper(), aWord.ToUpper())))
                        {
                          // Only the first matching config starts, and at most one tutorial per
                          // call.
                          type = ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].type;
                          isWorking = true;
                          isConsumed[i] = true;
                          ELSingleton<GameWindow>.Instance.TutorialShow(ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].type,
                            ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].isTap);
                          if (ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].isBlocking)
                          {
                            ELSingleton<GameWindow>.Instance.TutorialBlock(ELSingleton<ApplicationLiveXmlSettings>.Instance.tutorialConfigs[i].type);
                          }
                          ELSingleton<ApplicationSettings>.Instance.Save();
                          return true;
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
    }

    return false;
  }

  public void Cancel()
  {
    // This only forwards to GameWindow. It leaves isWorking and type unchanged, which Reset
    // clears.
    ELSingleton<GameWindow>.Instance.TutorialCancel();
  }

  public void TurnOff()
  {
    // Once every flag is true, CheckTrigger cannot start any tutorial until Setup allocates a new
    // array.
    if (isConsumed != null)
    {
      for (int i = 0; i < isConsumed.Length; i++)
      {
        isConsumed[i] = true;
      }
      ELSingleton<ApplicationSettings>.Instance.Save();
    }
  }
}
