/*
 * Shows the levels of one pack. ShowWindow sets the world and pack titles, scrolls toward the
 * given level and destroys old rows. It then sizes the frames for the Normal and Crossword levels,
 * creates a row for each and reveals the buttons. Clicking an unlocked row, or any row when cheats
 * are enabled, calls PlayButton, which makes that level current before the controller opens the
 * game. BackButton returns to the conference menu.
 */
using UnityEngine;

using Facebook.Unity;

using UnityEngine.UI;

public class LevelWindow : ELWindow<LevelWindow>
{
	public GameObject  	content;
	public ScrollRect	scrollRect;
	public LevelItem	levelItemPrefab;
	public Text			conferenceText;
	public Text			schoolText;
	public Image		backFrame;
	public Image		backFrameInside;
	public GameObject	scrollContent;
	public GameObject	levelItemPanel;

	public CommonCoinPod	coinsPod;
	public ScoreButton		coinText;
	public GameObject		coinTarget;
	public CommonButton[]	buttons;
	static float			IPHONEX_BUTTON_OFFSET_Y = 60.0f;

	public new void Start()
	{
		base.Start();

		if ( ELSingleton<ApplicationSettings>.Instance.deploymentSettings.isIPhoneXDevice )
		{
			foreach ( CommonButton button in buttons )
			{
				// Start runs once, so on iPhone X the buttons and the level panel each move down
				// by 60 a single time.
				button.transform.localPosition = new Vector3(button.transform.localPosition.x, button.transform.localPosition.y - IPHONEX_BUTTON_OFFSET_Y, button.transform.localPosition.z);
			}

			levelItemPanel.transform.localPosition = new Vector3(levelItemPanel.transform.localPosition.x, levelItemPanel.transform.localPosition.y - IPHONEX_BUTTON_OFFSET_Y, levelItemPanel.transform.localPosition.z);
		}
	}

	void Update()
	{
		if ( ( Input.GetKeyDown( KeyCode.Escape ) == true )
			 && ( ELSingleton<ShopPopUp>.Instance.isActiveAndEnabled == false )
			 && ( ELSingleton<MessagePopUp>.Instance.isActiveAndEnabled == false ) )
		{
			BackButton();
		}
	}

	public void ShowWindow(LevelInfo levelInfo)
	{
		ShowWindow();

		LevelWorld conference	= ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetWorldData(levelInfo);
		LevelPack school		= ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetPackData(levelInfo);

		conferenceText.text	= conference.name;
		schoolText.text		= school.name;

		coinText.Reset();

		// Uses the full level count, including level types that get no row. Example: level 5 of 20
		// gives 1 − 5/20 = 0.75.
		scrollRect.verticalNormalizedPosition = Mathf.Clamp01( 1.0f - ( 1.0f * levelInfo.currentLevel / school.levels.Count ) );

		foreach ( Transform child in this.content.transform )
		{
			child.gameObject.SetActive(false);
			Destroy( child.gameObject );
		}

		int count = 0;

		// This first pass only counts rows, so the frames can be sized before any row exists.
		for (int i = 0; i < school.levels.Count; ++i)
		{
			LevelInfo levelData = levelInfo;
			levelData.currentLevel = i;

			Level level = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetLevelData(levelData);

			if ((level.type== LevelType.Normal) || (level.type == LevelType.Crossword))
			{
				++count;
			}
		}

		// Example: 10 rows give 1005, so the outer frame becomes 1175, the scroll content 1405 and
		// the inner frame 1005.
		float pLevelItemsHeight = count * LevelItem.LEVEL_ITEM_HEIGHT + 5;
		Vector2 sizeDelta	= backFrame.GetComponent<RectTransform>().sizeDelta;
		sizeDelta.y			= pLevelItemsHeight + 170;
		backFrame.GetComponent<RectTransform>().sizeDelta = sizeDelta;

		sizeDelta			= scrollContent.GetComponent<RectTransform>().sizeDelta;
		sizeDelta.y			= pLevelItemsHeight + 400;
		scrollContent.GetComponent<RectTransform>().sizeDelta = sizeDelta;

		sizeDelta			= backFrameInside.GetComponent<RectTransform>().sizeDelta;
		sizeDelta.y			= pLevelItemsHeight + 5;
		backFrameInside.GetComponent<RectTransform>().sizeDelta	= sizeDelta;

		// Row x is half the width of content's grandparent rect.
		RectTransform rectTransformContent = content.transform.parent.transform.parent.GetComponent<RectTransform>();
		int row = 0;

		for ( int i = 0; i < school.levels.Count; ++i )
		{
			LevelInfo levelData = levelInfo;
			levelData.currentLevel = i;

			Level level = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetLevelData(levelData);
			if ((level.type == LevelType.Normal) || (level.type == LevelType.Crossword))
			{
				LevelItem levelItem	= Instantiate(levelItemPrefab, content.transform);
				levelItem.Prepare(levelData);
				// Row y comes from the count of rows placed, so skipped levels leave no gap. Example:
				// the first row gives −55 and the fourth −355.
				levelItem.transform.localPosition = new Vector2(rectTransformContent.sizeDelta.x / 2, -row++ * LevelItem.LEVEL_ITEM_HEIGHT - LevelItem.LEVEL_ITEM_HEIGHT / 2 - 5);
				if ((levelItem.isUnlocked == true) || (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.enableCheats))
				{
					// levelItem is declared inside the loop, so each listener captures its own
					// row; locked rows get no listener unless cheats are enabled.
					levelItem.GetComponent<CommonButton>().OnClick.AddListener(()=>
						{
							PlayButton(levelItem.levelInfo);
						});
				}
			}
		}

		// Gathers only active buttons. Level rows appear 0.1 s apart and all others appear at
		// once.
		CommonButton[] childButtons = this.gameObject.GetComponentsInChildren<CommonButton>();
		float delay	= 0.0f;
		foreach ( CommonButton button in childButtons )
		{
			if ( button.gameObject.activeInHierarchy == true )
			{
				if ( button.GetComponent<LevelItem>() )
				{
					button.Show( delay, true );
					delay += 0.1f;
				}
				else
				{
					button.Show( 0, true );
				}
			}
		}
	}

	public void PlayButton(LevelInfo levelInfo)
	{
		ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.SetCurrentLevel( levelInfo );

		ELSingleton<ApplicationController>.Instance.ShowGameAfterLevelMenu();
	}

	public void BackButton()
	{
		ELSingleton<ApplicationController>.Instance.ShowConferenceMenuAfterLevelMenu();
	}
}
