/*
 * Tracks progress for each quest type in the live XML quest config. Setup creates one Quest per
 * config entry. Increase, Reset and Award change a quest's value or award count, and each then
 * reruns CheckReady, CheckActive and CheckPriority and saves the settings. A quest's goal grows
 * with its awards as initial + awarded × increase, and value is capped at that goal. Check is the
 * periodic entry point: it handles the daily PerfectAttendance streak and the 7-day
 * HighTwentyFives window, and it adds progress for Facebook login and for the consumed rate-us
 * prompt. The notification helpers build localized texts keyed by the quest type's numeric value.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class QuestManager : ELSingleton<QuestManager>
{
  public enum QuestType : int
  {
    SocialButterfly,
    GoodVibes,
    Perfectionist,
    JumboCombo,
    BonusMaster,
    Crossroads,
    TheGraduate,
    ThreePointer,
    FourCorners,
    FiveStar,
    SixShooter,
    Brainiac,
    Genius,
    PerfectAttendance,
    HighTwentyFives,
    None
  }

  /// <summary>
  /// Progress state for one quest. value is current progress and awarded counts rewards already
  /// given. isReady stays true from reaching the goal until Award, and isRoundUpdate is set by
  /// Award and never cleared here.
  /// </summary>
  public class Quest
  {
    public QuestType type;
    public int value;
    public int goal;
    public int awarded;
    public bool isReady;
    public bool isActive;
    public bool isPriority;
    public bool isNotified;
    public bool isRoundUpdate;
  }

  private List<Quest> quests;
  /// <summary>
  /// The start dates are kept as "yyyy/MM/dd" strings and compared as text. The HighTwentyFives end
  /// date is written in the culture's short "d" format and is not compared here.
  /// </summary>
  private string perfectAttendanceDateLast;
  private string highTwentyFivesDateStart;
  private string highTwentyFivesDateEnd;

  public List<Quest> Quests
  {
    get {return quests;}
  }
  public string PerfectAttendanceDateLast
  {
    get {return perfectAttendanceDateLast;}
    set {perfectAttendanceDateLast = value;}
  }
  public string HighTwentyFivesDateStart
  {
    get {return highTwentyFivesDateStart;}
    set {highTwentyFivesDateStart = value;}
  }
  public string HighTwentyFivesDateEnd
  {
    get {return highTwentyFivesDateEnd;}
    set {highTwentyFivesDateEnd = value;}
  }

  private void Awake()
  {
    quests = new List<Quest>();
    perfectAttendanceDateLast = string.Empty;
    highTwentyFivesDateStart = string.Empty;
    highTwentyFivesDateEnd = string.Empty;
  }

  public void Setup()
  {
    // Quests keep config order with zeroed progress. Every lookup by type stops at the first
    // matching quest.
    for (int i = 0; i < ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig.Count; i++)
    {
      Quest quest = new Quest();
      quest.type = ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig[i].type;
      quest.value = 0;
      quest.goal = 0;
      quest.awarded = 0;
      quest.isReady = false;
      quest.isActive = false;
      quest.isPriority = false;
      quest.isNotified = false;
      quest.isRoundUpdate = false;
      quests.Add(quest);
    }
  }

  public int GetActiveCount()
  {
    int count = 0;
    for (int i = 0; i < quests.Count; i++)
    {
      if (quests[i].isActive)
      {
        count++;
      }
    }
    return count;
  }

  public int GetActiveAndReadyCount()
  {
    int count = 0;
    for (int i = 0; i < quests.Count; i++)
    {
      if (quests[i].isActive && quests[i].isReady)
      {
        count++;
      }
    }
    return count;
  }

  public void Check()
  {
    // The ready flags are not saved, so they are worked out first: a reset below skips a quest
    // whose reward is earned.
    CheckReady();

    // Dates are compared as "yyyy/MM/dd" strings. An empty last date or yesterday's date extends
    // the streak, today's keeps it; otherwise Reset puts progress back to 1.
    if (string.Equals(perfectAttendanceDateLast, string.Empty) ||
        string.Equals(perfectAttendanceDateLast,
                      DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd")))
    {
      // The streak counts today and moves the last-seen date forward. Repeat calls on the same day
      // fall through both branches.
      perfectAttendanceDateLast = DateTime.Now.ToString("yyyy/MM/dd");
      Increase(QuestType.PerfectAttendance);
    }
    else if (!string.Equals(perfectAttendanceDateLast, DateTime.Now.ToString("yyyy/MM/dd")))
    {
      perfectAttendanceDateLast = DateTime.Now.ToString("yyyy/MM/dd");
      Reset(QuestType.PerfectAttendance);
    }

    // HighTwentyFives runs in 7-day windows. A start date 0 to 6 days ago keeps the current
    // window; otherwise a new window begins today and progress resets unless the quest is ready.
    if (string.Equals(highTwentyFivesDateStart, string.Empty))
    {
      highTwentyFivesDateStart = DateTime.Now.ToString("yyyy/MM/dd");
      // The end date is always written seven days after the day the window starts.
      highTwentyFivesDateEnd = DateTime.Now.AddDays(7).ToString("d");
      Reset(QuestType.HighTwentyFives);
    }
    else
    {
      int daysSinceStart = -1;
      // Example: a start date 3 days ago matches at i = 3 and the window is kept. A start date 8
      // days ago never matches, so a new window begins.
      for (int i = 0; i <= 6; i++)
      {
        if (string.Equals(highTwentyFivesDateStart,
              DateTime.Now.AddDays(-i).ToString("yyyy/MM/dd")))
        {
          daysSinceStart = i;
          break;
        }
      }
      if (daysSinceStart == -1)
      {
        highTwentyFivesDateStart = DateTime.Now.ToString("yyyy/MM/dd");
        highTwentyFivesDateEnd = DateTime.Now.AddDays(7).ToString("d");
        Reset(QuestType.HighTwentyFives);
      }
    }

    if (FB.IsInitialized && FB.IsLoggedIn)
    {
      // This adds one on every Check call while the Facebook SDK is initialized and logged in.
      Increase(QuestType.SocialButterfly);
    }

    if (ELSingleton<RateUsManager>.Instance.consumed)
    {
      Increase(QuestType.GoodVibes);
    }

    CheckReady();
    CheckActive();
    CheckPriority();
  }

  public void CheckReady()
  {
    for (int i = 0; i < quests.Count; i++)
    {
      // Example: initial 5, increase 3 and 2 awards give a goal of 11. A value of 13 is cut back
      // to 11 and marked ready.
      quests[i].goal = GetConfigInitial(quests[i].type) +
                       quests[i].awarded * GetConfigIncrease(quests[i].type);
      if (quests[i].value >= quests[i].goal)
      {
        quests[i].value = quests[i].goal;
        quests[i].isReady = true;
      }
    }
  }

  public void CheckActive()
  {
    for (int i = 0; i < quests.Count; i++)
    {
      // A quest is inactive if its type is None, or if it is one-time and has already been
      // awarded.
      if ((quests[i].type != QuestType.None) &&
          (!GetConfigIsOneTime(quests[i].type) || quests[i].awarded == 0))
      {
        quests[i].isActive = true;
      }
      else
      {
        quests[i].isActive = false;
      }
    }
  }

  public void CheckPriority()
  {
    for (int i = 0; i < quests.Count; i++)
    {
      // A quest is flagged as priority when it is within the configured priority of its goal. With
      // goal 10 and priority 2, values from 8 up are flagged, ready quests included.
      if (quests[i].value >= quests[i].goal - GetConfigPriority(quests[i].type))
      {
        quests[i].isPriority = true;
      }
      else
      {
        quests[i].isPriority = false;
      }
    }
  }

  public void Increase(QuestType aQuestType, int aValue = 1)
  {
    for (int i = 0; i < quests.Count; i++)
    {
      if (quests[i].type == aQuestType)
      {
        // The value may pass the goal here. The CheckReady call that follows caps it.
        quests[i].value += aValue;
        break;
      }
    }

    CheckReady();
    CheckActive();
    CheckPriority();

    ELSingleton<ApplicationSettings>.Instance.Save();
  }

  public bool Award(QuestType aQuestType)
  {
    bool isComplete = false;

    for (int i = 0; i < quests.Count; i++)
    {
      // Awarding needs a ready quest of that type. If none is found, the flags are still
      // rechecked, settings are saved and false is returned.
      if ((quests[i].type == aQuestType) && (quests[i].isReady))
      {
        if (quests[i].type == QuestType.PerfectAttendance)
        {
          // A new PerfectAttendance streak starts at 1, as in Reset.
          quests[i].value = 1;
        }
        else
        {
          quests[i].value = 0;
        }
        // Each award raises the next goal by the configured increase.
        quests[i].awarded++;
        quests[i].isReady = false;
        quests[i].isRoundUpdate = true;
        if (quests[i].type == QuestType.HighTwentyFives)
        {
          // Claiming HighTwentyFives also restarts its 7-day window from today.
          highTwentyFivesDateStart = DateTime.Now.ToString("yyyy/MM/dd");
          highTwentyFivesDateEnd = DateTime.Now.AddDays(7).ToString("d");
        }
        isComplete = true;
        break;
      }
    }

    CheckReady();
    CheckActive();
    CheckPriority();

    ELSingleton<ApplicationSettings>.Instance.Save();

    return isComplete;
  }

  public void Reset(QuestType aQuestType)
  {
    for (int i = 0; i < quests.Count; i++)
    {
      // A ready quest is left alone, so its earned reward survives a broken streak or an expired
      // window.
      if ((quests[i].type == aQuestType) && (!quests[i].isReady))
      {
        if (quests[i].type == QuestType.PerfectAttendance)
        {
          quests[i].value = 1;
        }
        else
        {
          quests[i].value = 0;
        }
        break;
      }
    }

    CheckReady();
    CheckActive();
    CheckPriority();

    ELSingleton<ApplicationSettings>.Instance.Save();
  }

  public void ResetAllNotified()
  {
    for (int i = 0; i < quests.Count; i++)
    {
      quests[i].isNotified = false;
    }
  }

  public int GetConfigInitial(QuestType aQuestType)
  {
    for (int i = 0; i < ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig.Count; i++)
    {
      if (ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig[i].type == aQuestType)
      {
        return ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig[i].initial;
      }
    }
    // A type missing from the config gives -1 here. The other lookups below give 0 or false
    // instead.
    return -1;
  }

  public int GetConfigIncrease(QuestType aQuestType)
  {
    for (int i = 0; i < ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig.Count; i++)
    {
      if (ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig[i].type == aQuestType)
      {
        return ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig[i].increase;
      }
    }
    return 0;
  }

  public int GetConfigPriority(QuestType aQuestType)
  {
    for (int i = 0; i < ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig.Count; i++)
    {
      if (ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig[i].type == aQuestType)
      {
        return ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig[i].priority;
      }
    }
    return 0;
  }

  public int GetConfigCoins(QuestType aQuestType)
  {
    for (int i = 0; i < ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig.Count; i++)
    {
      if (ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig[i].type == aQuestType)
      {
        return ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig[i].coins;
      }
    }
    return 0;
  }

  public bool GetConfigIsOneTime(QuestType aQuestType)
  {
    for (int i = 0; i < ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig.Count; i++)
    {
      if (ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig[i].type == aQuestType)
      {
        return ELSingleton<ApplicationLiveXmlSettings>.Instance.questConfig[i].isOneTime;
      }
    }
    return false;
  }

  public string GetNotificationTextGeneric(QuestType aQuestType)
  {
    if (aQuestType != QuestType.None)
    {
      // The key is the constant combined with the quest type's numeric value; for example,
      // SixShooter is 10.
      return ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_QUEST_NOTIFICATION_GENERIC + (int)aQuestType);
    }
    else
    {
      return string.Empty;
    }
  }

  public string GetNotificationTextPriority(QuestType aQuestType)
  {
    if (aQuestType != QuestType.None)
    {
      // The localized template receives the priority distance as {0} and the coin reward as {1}.
      return string.Format(ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_QUEST_NOTIFICATION_PRIORITY +
        (int)aQuestType), GetConfigPriority(aQuestType), GetConfigCoins(aQuestType));
    }
    else
    {
      return string.Empty;
    }
  }

  public string GetNotificationTextAward(QuestType aQuestType)
  {
    if (aQuestType != QuestType.None)
    {
      // The award template receives the localized quest name, looked up by the same type number.
      return string.Format(ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_QUEST_NOTIFICATION_AWARD),
                           ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_QUEST_NAME + (int)aQuestType));
    }
    else
    {
      return string.Empty;
    }
  }
}
