/*
 * Builds and runs one world's panel in the conference window. Prepare looks up the world for a
 * LevelInfo, clears the inside panel, sizes two back frames to the number of level packs, and
 * spawns one SchoolItem per pack whose button calls PlayButton. It then staggers the show
 * animation of the active buttons and returns a height the caller can use for layout.
 * UpdateAnimation passes the window's animation state on to the spawned items and keeps it, so
 * PlayButton can refuse clicks during other animations.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConferenceItem : MonoBehaviour
{
  private bool isVisible;

  public Text textTitle;
  public GameObject insidePanel;
  public SchoolItem schoolItemPrefab;
  public Image backFrame;
  public Image backFrameInside;


  private bool isInitialized;
  private List<SchoolItem> schoolItems;
  private ConferenceWindow.eConferenceWindowAnimation animation;

  private void Awake()
  {
    schoolItems = new List<SchoolItem>();
  }

  private void Update()
  {
    CheckVisible();
  }

  public void CheckVisible()
  {
    Vector3 viewportPoint = Camera.main.WorldToViewportPoint(gameObject.transform.position);
    // Viewport y runs from 0 at the bottom to 1 at the top, so this band keeps the panel on from
    // just below the screen to one and a half screens above it. For example, y = 1.8 stays visible
    // and y = -0.2 is hidden.
    bool isVisibleNext = (viewportPoint.y >= -0.1f && viewportPoint.y <= 2.5f);
    // SetActive is called only when visibility changes, not on every frame.
    if (isVisibleNext != isVisible)
    {
      gameObject.SetActive(isVisibleNext);
    }

    isVisible = isVisibleNext;
  }

  public void UpdateAnimation(ConferenceWindow.eConferenceWindowAnimation animation)
  {
    foreach (SchoolItem item in schoolItems)
    {
      item.UpdateAnimation(animation);
    }
      
    this.animation = animation;
  }

  public float Prepare(LevelInfo levelInfo, ConferenceWindow.eConferenceWindowAnimation animation = ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_NONE)
  {
    this.animation = animation;

    isVisible = true;

    LevelWorld levelWorld = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetWorldData(levelInfo);

    textTitle.text = levelWorld.name;

    // Old items are deactivated before Destroy because Destroy only takes effect at the end of the
    // frame. The activeInHierarchy check further down then skips their buttons.
    foreach (Transform child in insidePanel.transform)
    {
      child.gameObject.SetActive(false);
      Destroy(child.gameObject);
    }

    // The inner content is one ITEM_HEIGHT per pack plus 5 of padding. The outer frame is 130
    // taller than that and the inner frame is 5 taller.
    float backFrameHeight = levelWorld.levelPacks.Count * SchoolItem.ITEM_HEIGHT + 5;
    Vector2 schoolBackFrameSize = backFrame.GetComponent<RectTransform>().sizeDelta;
    schoolBackFrameSize.y = backFrameHeight + 130f;
    backFrame.GetComponent<RectTransform>().sizeDelta = schoolBackFrameSize;
  
    Vector2 schoolBackFrameInsideSize = backFrameInside.GetComponent<RectTransform>().sizeDelta;
    schoolBackFrameInsideSize.y = backFrameHeight + 5f;
    backFrameInside.GetComponent<RectTransform>().sizeDelta = schoolBackFrameInsideSize;

    for (int i = 0; i < levelWorld.levelPacks.Count; i++)
    {
      LevelInfo levelInfoItem = levelInfo;
      // Each item gets the caller's LevelInfo with currentLevelPack set to its own index.
      levelInfoItem.currentLevelPack = i;
      
      SchoolItem si = Instantiate(schoolItemPrefab, insidePanel.transform);
      si.Prepare(ELSingleton<ApplicationLevelsSettings>.Instance.levelSet, levelInfoItem, animation);
      
      // Items stack downward from the top. Item i is centred at -(i*H + H/2 + 5), where H is
      // ITEM_HEIGHT and the 5 matches the padding in backFrameHeight; item 0 sits at -H/2 - 5.
      si.transform.localPosition = new Vector2(0, -i * (SchoolItem.ITEM_HEIGHT) - (SchoolItem.ITEM_HEIGHT / 2) - 5);
      // The lambda captures this iteration's si and reads its levelInfo when the click happens.
      si.transform.Find("Button").GetComponent<CommonButton>().OnClick.AddListener(() => { this.PlayButton(si.levelInfo); });
      si.UpdatePositions();
      schoolItems.Add(si);
    }

    CommonButton[] buttons = gameObject.GetComponentsInChildren<CommonButton>();
    // Active buttons appear from 0.5 s on, each 0.05 s after the one before. During the
    // school-complete start animation they all share 0.5 s.
    float delay = 0.5f;
    foreach(CommonButton button in buttons)
    {
      if (button.gameObject.activeInHierarchy == true)
      {
        button.Show(delay, true);
        if (animation != ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_START)
        {
          delay += 0.05f;
        }
      }
    }

    isInitialized = true;

    // The returned height adds 280 to the content height for the rest of the panel.
    return backFrameHeight + 280;
  }

  public void PlayButton(LevelInfo levelInfo)
  {
    // Clicks only act with no animation or during the unlock-school animation.
    if (animation == ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_NONE ||
        animation == ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_UNLOCK_SCHOOL)
    {
      if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.IsLevelUnlocked(levelInfo) == true ||
          ELSingleton<ApplicationSettings>.Instance.deploymentSettings.enableCheats == true)
      {
        // Notifications are registered for any pack other than the first pack of the first world.
        if (levelInfo.currentWorld > 0 || levelInfo.currentLevelPack > 0)
        {
          ELSingleton<NotificationsManager>.Instance.RegisterNotifications();
        }

        // If SetNextLevelInPack returns true, the game opens directly. Otherwise the clicked level
        // becomes current and the level menu opens.
        if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.SetNextLevelInPack(levelInfo) == true)
        {
          ELSingleton<ApplicationController>.Instance.ShowGameAfterConferenceMenu();
        }
        else
        {
          ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.SetCurrentLevel(levelInfo);
          ELSingleton<ApplicationController>.Instance.ShowLevelMenuAfterConferenceMenu();
        }
      }
    }
  }

  private void OnEnable()
  {
    // Before the first Prepare there are no buttons to reset. After it, every button, including
    // inactive ones, is shown again with no delay.
    if (isInitialized == true)
    {
      CommonButton[] buttons = gameObject.GetComponentsInChildren<CommonButton>(true);
      foreach(CommonButton button in buttons)
      {
        button.Show(0f, false);
      }
    }
  }
}
