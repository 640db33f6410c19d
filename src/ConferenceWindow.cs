/*
 * Builds the scrolling list of conferences. ShowWindow destroys the old rows and creates one
 * ConferenceItem per world, followed by a coming-soon object. It stacks them downward using the
 * height each Prepare returns, sizes the scroll content and scrolls toward the current SchoolItem.
 * UpdateAnimation forwards a mode to the items from the last ShowWindow. In the school-complete
 * start mode, scrolling stays off until StartNewSchoolAnimation turns it back on.
 */
using UnityEngine;
using System.Collections.Generic;

using Facebook.Unity;

using UnityEngine.UI;

public class ConferenceWindow : ELWindow<ConferenceWindow>
{
	public GameObject						content;
	public ScrollRect						scrollRect;
	public ConferenceItem					conferenceItemPrefab;
	public CommonButton[]					buttons;
	/// <summary>
	/// Downward shift for the buttons on iPhone X devices, also added to the list's top margin.
	/// </summary>
	private static float					IPHONEX_BUTTON_OFFSET_Y = 60;

	private List< ConferenceItem >			conferenceItems;
	private Animator						conferenceAnimator;

	public CommonCoinPod					coinsPod;
	public ScoreButton						coinText;
	public GameObject						coinTarget;

	public AudioClip showSound;

	public GameObject commingSoonPrefab;

//------------------------------------------------------------------------------
	public enum eConferenceWindowAnimation
	{
		CONFERENCE_WINDOW_ANIMATION_NONE,
		CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_START,
		CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_UNLOCK_SCHOOL
	}

	private void Awake()
	{
		conferenceItems	= new List<ConferenceItem>();
		conferenceAnimator = GetComponent<Animator>();
	}

	public new void Start()
	{
		base.Start();

		if ( ELSingleton<ApplicationSettings>.Instance.deploymentSettings.isIPhoneXDevice )
		{
			foreach ( CommonButton button in buttons )
			{
				// Start runs once per component, so each button moves down by 60 a single time.
				button.transform.localPosition = new Vector3(button.transform.localPosition.x, button.transform.localPosition.y - IPHONEX_BUTTON_OFFSET_Y, button.transform.localPosition.z);
			}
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

		// Passing true includes inactive children, so hidden items still get a CheckVisible call
		// every frame.
		ConferenceItem[] childItems = gameObject.GetComponentsInChildren<ConferenceItem>(true);
		foreach (ConferenceItem item in childItems)
		{
			if (!item.gameObject.activeInHierarchy)
			{
				item.CheckVisible();
			}
		}
	}

	public void UpdateAnimation(eConferenceWindowAnimation animation)
	{
		foreach ( ConferenceItem item in conferenceItems )
		{
			item.UpdateAnimation(animation);
		}
	}

	public void ShowWindow( eConferenceWindowAnimation animation = eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_NONE )
	{
		base.ShowWindow();

		// Destroy is deferred to the end of the frame, so old rows are deactivated now to hide
		// them before the new ones are built.
		foreach( Transform child in this.content.transform )
		{
			child.gameObject.SetActive(false);
			Destroy( child.gameObject );
		}

		coinText.Reset();
		if (animation == eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_START)
		{
			coinText.SubCoinsNoAnimation( ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsValueConfig.pack );
		}

		scrollRect.enabled	= animation != eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_START;
		conferenceItems.Clear();

		// Top margin of the list: 120, or 180 on iPhone X.
		float pMenuItemsBegin = (120 + ( ELSingleton<ApplicationSettings>.Instance.deploymentSettings.isIPhoneXDevice ? IPHONEX_BUTTON_OFFSET_Y : 0 ) );

		RectTransform rectTransformContent = content.transform.parent.transform.parent.GetComponent<RectTransform>();

		// Called before any item is prepared; the SchoolItem position fields are read only after
		// the loop.
		SchoolItem.ResetPositions();
                float pLevelPackY = 0;
        		for ( int i = 0; i < ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.worlds.Count; ++i )
        		{
			LevelInfo levelInfo	= new LevelInfo();
			levelInfo.currentWorld			= i;

			ConferenceItem conferenceItem = Instantiate( conferenceItemPrefab, content.transform );

			// Each item is centred horizontally below the running height. Example: with a 120
			// margin and Prepare returning 400 then 500, the items sit at y −120 and −520, and the
			// coming-soon object sits at −1020.
			conferenceItem.transform.localPosition = new Vector2( rectTransformContent.sizeDelta.x / 2, -pLevelPackY - pMenuItemsBegin );
			pLevelPackY	+= conferenceItem.Prepare(levelInfo, animation);

			conferenceItems.Add( conferenceItem );
		}

                GameObject commingSoonGO = Instantiate(commingSoonPrefab, content.transform);
                commingSoonGO.transform.localPosition = new Vector2(rectTransformContent.sizeDelta.x / 2, -pLevelPackY - pMenuItemsBegin);

                pLevelPackY += commingSoonGO.GetComponent<RectTransform>().sizeDelta.y + 150.0f;

                // Covers every item, the coming-soon height, 150 more and the top margin.
                float pScrollSize = pLevelPackY + pMenuItemsBegin;

		RectTransform scrollContentRectTransform = content.GetComponent<RectTransform>();
		scrollContentRectTransform.sizeDelta = new Vector2(scrollContentRectTransform.sizeDelta.x, pScrollSize);

		// Turns the current school's relative position into a scroll value. Example: content 2000
		// high in a window 1000 high gives a factor of 2000/1500 ≈ 1.33. A school a quarter of the
		// way from first to last then gives (0.25 − 0.5) × 1.33 + 0.5 ≈ 0.17.
		float pScrollMaxPosition = ( pScrollSize / ( pScrollSize - 0.5f * GetComponent<RectTransform>().sizeDelta.y) );
		float pCurrentCurtainPosition = ( ( SchoolItem.currentItemY - SchoolItem.firstItemY ) / ( SchoolItem.lastItemY - SchoolItem.firstItemY ) );
		pCurrentCurtainPosition = ( ( pCurrentCurtainPosition - 0.5f ) * pScrollMaxPosition ) + 0.5f;

		scrollRect.verticalNormalizedPosition	= Mathf.Clamp01( pCurrentCurtainPosition );

		float delay = 0;
		if (animation == eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_START)
		{
			conferenceAnimator.SetTrigger("Show");
		}

		// Buttons carrying a SchoolItem appear 0.1 s apart in array order; the rest appear at
		// once.
		foreach ( CommonButton button in buttons )
		{
			if ( button.GetComponent<SchoolItem>() )
			{
				button.Show( delay, true );
				delay += 0.1f;
			}
			else
			{
				button.Show( 0.0f, true );
			}
		}
	}

	public void BackButton()
	{
		ELSingleton<ApplicationController>.Instance.ShowMenuAfterConferenceMenu();
	}

	public void StartSchoolFanfare()
	{
		ELSingleton<AudioManager>.Instance.PlaySfx(showSound);
	}

	public void StartNewSchoolAnimation()
	{
		UpdateAnimation(eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_UNLOCK_SCHOOL);
		scrollRect.enabled	= true;
	}

	public void StartPopUps()
	{
		ELSingleton<ShareManager>.Instance.Trigger();
		ELSingleton<RateUsManager>.Instance.Trigger();

		LevelInfo nextLevel = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetNextLevel( ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevel() );
		// Checks run in order and at most one popup is shown. These are: the Crossy popup when the
		// next level is the first of pack 1 in world 0; the thank-you popup once the game is
		// complete; the Facebook popup at the first level of pack 2 in world 0 when Facebook is
		// not initialized or not logged in; then rate-us; then share.
		if ( ( nextLevel.currentWorld == 0 ) && ( nextLevel.currentLevelPack == 1 ) && ( nextLevel.currentLevel == 0 ) )
		{
			ELSingleton<CrossyPopUp>.Instance.ShowPopUp(0.0f);
		}
		else
		if ( ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.IsGameCompleated() )
		{
			ELSingleton<ThankYouPopUp>.Instance.ShowPopUp(0.0f);
		}
		else
		if ( ( nextLevel.currentWorld == 0 ) && ( nextLevel.currentLevelPack == 2 ) && ( nextLevel.currentLevel == 0 ) && ( FB.IsInitialized == false || FB.IsLoggedIn == false) )
		{
			ELSingleton<FBPopUp>.Instance.ShowPopUp(0.0f);
		}
		else
		if ( ELSingleton<RateUsManager>.Instance.ShouldShow() )
		{
			ELSingleton<RateItPopUp>.Instance.ShowPopUp(0.0f);
		}
		else
		if ( ELSingleton<ShareManager>.Instance.ShouldShow() )
		{
			ELSingleton<SharePopUp>.Instance.ShowPopUp(0.0f);
		}
	}

	public void ReleaseCoins()
	{
		coinsPod.ReleaseCoinsRadial(50, transform.position, coinTarget.transform.position, 1.0f, 1.2f, 1.2f, false, 0f);
	}
}
