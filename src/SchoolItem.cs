/*
 * List entry for one level pack on the conference screen. Prepare reads the unlocked, current and
 * completed state from the level set, picks an animator trigger and colours, and writes the pack
 * name and a progress summary. During a school-completion animation, Prepare and UpdateAnimation
 * judge state from the next pack, so the item can play its Unlock and Complete triggers. Every
 * item also feeds shared static fields each frame with the lowest and highest Y and the current
 * item's position, which ResetPositions clears.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SchoolItem : MonoBehaviour
{    
    public Text levelName;
    public Text levelSummary;
    public LevelInfo levelInfo;
    private LevelSet levelSet;

    /// <summary>
    /// Each colour array is indexed 2 for completed, else 1 for current, else 0, so each needs at
    /// least three entries.
    /// </summary>
    public Color[] textSummaryColor;
    public Color[] textColor;
    public Color[] textOutlineColor;
    public Color[] textSummaryOutlineColor;

    public Animator selectedItemOverlay;

    /// <summary>
    /// Starts at int.MaxValue as a float, so the first Mathf.Min in UpdatePositions takes any real
    /// Y.
    /// </summary>
    public static float firstItemY = 2147483647.0f;
    public static float lastItemY = 0.0f;
    public static float currentItemY = 0.0f;
    public static Vector3 currentItemPosition;
    public static float ITEM_HEIGHT = 100.0f;

    public Animator schoolItem;
    public bool isUnlocked;
    private bool isCurrent;
    private bool isCompleted;

    private bool isInitialized;

    /// <summary>
    /// The statics are shared by all items, so without this call the extremes from an earlier list
    /// would still count for the next one.
    /// </summary>
    public static void ResetPositions()
    {
        firstItemY = 2147483647.0f;
        lastItemY = 0.0f;
        currentItemY = 0.0f;
    }

    public void UpdateAnimation(ConferenceWindow.eConferenceWindowAnimation animation)
    {
        // This first value decides Unlock: the item that is itself current when the animation
        // starts plays Unlock.
        isCurrent = levelSet.IsPackCurrent(levelInfo);

        if (animation == ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_UNLOCK_SCHOOL)
        {
            if (isCurrent)
            {
                schoolItem.SetTrigger("Unlock");
            }
        }

        if (animation == ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_UNLOCK_SCHOOL)
        {
            LevelInfo aNewLevel = levelSet.GetNextPack(levelInfo);

            // An all-zero next pack together with a completed game counts as current, so the last
            // pack still plays Complete.
            if (aNewLevel.currentLevel == 0 && aNewLevel.currentLevelPack == 0 && aNewLevel.currentWorld == 0 && levelSet.IsGameCompleated())
            {
                isCurrent = true;
            }
            else
            {
                isCurrent = levelSet.IsPackCurrent(aNewLevel);
            }
        }
        else
        {
            isCurrent = levelSet.IsPackCurrent(levelInfo);
        }

        // Complete plays on the item whose next pack is current, which is the pack just finished.
        if (animation == ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_UNLOCK_SCHOOL)
        {
            if (isCurrent)
            {
                schoolItem.SetTrigger("Complete");
            }
        }
    }

    public void Prepare(LevelSet set, LevelInfo levelInfo, ConferenceWindow.eConferenceWindowAnimation animation = ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_NONE)
    {
        levelSet = set;

        this.levelInfo = levelInfo;

        LevelPack aPackData = levelSet.GetPackData(levelInfo);
        // The false count is shown as the maximum and the true count as the current count. Both
        // come from the item's own pack even when its state is later read from the next pack.
        int	aMaximumLevels	=	aPackData.GetLevelsCount(false);
        int    aCurrentLevels  =   aPackData.GetLevelsCount(true);

        // At the start of a school-completion animation the item is first drawn with the state of
        // the pack after it.
        if (animation == ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_START)
        {
            LevelInfo aNewLevel = levelSet.GetNextPack(levelInfo);

            if (aNewLevel.currentLevel == 0 &&
                aNewLevel.currentLevelPack == 0 &&
                aNewLevel.currentWorld == 0)
            {
                // An all-zero next pack draws the item as current and unlocked when the game is
                // completed, otherwise as locked.
                if (levelSet.IsGameCompleated())
                {
                    isUnlocked = true;
                    isCurrent = true;
                    isCompleted = false;
                }
                else
                {
                    isUnlocked = false;
                    isCurrent = false;
                    isCompleted = false;
                }
            }
            else
            {
                aPackData = levelSet.GetPackData(aNewLevel);
                isUnlocked = levelSet.IsPackUnlocked(aNewLevel);
                isCurrent = levelSet.IsPackCurrent(aNewLevel);
                isCompleted = aPackData.completed;
            }
        }
        else
        {
            aPackData = levelSet.GetPackData(levelInfo);
            isUnlocked = levelSet.IsPackUnlocked(levelInfo);
            isCurrent = levelSet.IsPackCurrent(levelInfo);
            isCompleted = aPackData.completed;
        }

        // Current takes priority: a current pack gets SetCurrent, an unlocked non-current pack
        // SetComplete, and all others SetLocked.
        schoolItem.SetTrigger(isCurrent ? "SetCurrent" : (isUnlocked ? "SetComplete" : "SetLocked"));

        // The name always comes from the item's own pack, even when its state was taken from the
        // next one.
        levelName.text = levelSet.GetWorldData(levelInfo).levelPacks[levelInfo.currentLevelPack].name;
        levelName.color = textColor[isCompleted ? 2 : (isCurrent ? 1 : 0)];
        levelName.GetComponent<Outline>().effectColor = textOutlineColor[isCompleted ? 2 : (isCurrent ? 1 : 0)];

        // Equal counts show "Completed" even for a locked pack; otherwise a locked pack shows "Not
        // Solved" and an unlocked one, for example, "3/10".
        levelSummary.text = aMaximumLevels == aCurrentLevels ? "Completed" : (!isUnlocked ? "Not Solved" : String.Format("{0}/{1}", aCurrentLevels, aMaximumLevels));
        levelSummary.color = textSummaryColor[isCompleted ? 2 : (isCurrent ? 1 : 0)];
        levelSummary.GetComponent<Outline>().effectColor = textSummaryOutlineColor[isCompleted ? 2 : (isCurrent ? 1 : 0)];

        isInitialized = true;
        // At the completion-start step no overlay animation is queued; every other mode queues it.
        if (animation != ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_START)
        {
            // A zero-delay Invoke runs AfterPrepareInvoke after this call rather than inside it.
            Invoke("AfterPrepareInvoke", 0.0f);
        }
    }

    /// <summary>
    /// Mirrors the default branch of Prepare, but counts are read fresh and no animator trigger is
    /// set, so the item's current state animation is left alone.
    /// </summary>
    public void UpdateTexts()
    {
        LevelPack aPackData = levelSet.GetPackData(levelInfo);

        isUnlocked = levelSet.IsPackUnlocked(levelInfo);
        isCurrent = levelSet.IsPackCurrent(levelInfo);
        isCompleted = aPackData.completed;

        levelName.text = levelSet.GetWorldData(levelInfo).levelPacks[levelInfo.currentLevelPack].name;
        levelName.color = textColor[isCompleted ? 2 : (isCurrent ? 1 : 0)];
        levelName.GetComponent<Outline>().effectColor = textOutlineColor[isCompleted ? 2 : (isCurrent ? 1 : 0)];

        levelSummary.text = aPackData.GetLevelsCount(true) == aPackData.GetLevelsCount(false) ? "Completed" : (!isUnlocked ? "Not Solved" : String.Format("{0}/{1}", aPackData.GetLevelsCount(true), aPackData.GetLevelsCount(false)));
        levelSummary.color = textSummaryColor[isCompleted ? 2 : (isCurrent ? 1 : 0)];
        levelSummary.GetComponent<Outline>().effectColor = textSummaryOutlineColor[isCompleted ? 2 : (isCurrent ? 1 : 0)];

        Invoke("AfterPrepareInvoke", 0.0f);
    }

    public void AfterPrepareInvoke()
    {
        // Plays only when the overlay is active and enabled: Blink for the current pack, Idle
        // otherwise.
        if (selectedItemOverlay.isActiveAndEnabled)
        {
            selectedItemOverlay.Play(isCurrent ? "Blink" : "Idle");
        }
    }

	private void Update ()
    {
        UpdatePositions();
    }

    /// <summary>
    /// Each item widens the shared extremes every frame; if several items are current, whichever
    /// updates last sets currentItemY and currentItemPosition.
    /// </summary>
    public void UpdatePositions()
    {
        firstItemY = Mathf.Min(transform.position.y, firstItemY);
        lastItemY = Mathf.Max(transform.position.y, lastItemY);

        if (isCurrent)
        {
            currentItemY = transform.position.y;
            currentItemPosition = transform.position;
        }
    }

    private void OnEnable()
    {
        if (isInitialized)
        {
            // Re-enabling re-runs Prepare in the default no-animation mode, so an item disabled
            // mid-animation returns in its plain state.
            Prepare(levelSet, levelInfo);
        }
    }
}
