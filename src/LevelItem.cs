/*
 * Sets up one level row. Prepare reads the unlocked, current and completed flags from the level
 * set and picks colors and summary text from them. The overlay animation choice is left to
 * AfterPrepareInvoke.
 */
using UnityEngine;
using UnityEngine.UI;

using Facebook.Unity;

public class LevelItem : MonoBehaviour
{
	public Text		levelName;
	public Text		levelSummary;
	public Image	compleated;
	public GameObject mask;

	public Color[]	textSummaryColor;
	public Color[]	textColor;
	public Color[]	textSummaryColorOutline;
	public Color[]	textColorOutline;
	public Color[]	playColor;

	public LevelInfo levelInfo;

	public static float LEVEL_ITEM_HEIGHT = 100.0f;

	public Image playImage;

	public Animator	selectedItemOverlay;

	public bool isUnlocked;
	bool isCurrent;
        bool isCompleted;

	public void Prepare (LevelInfo levelInfo)
	{
		LevelSet pLevelSet	= ELSingleton<ApplicationLevelsSettings>.Instance.levelSet;
		isUnlocked			= pLevelSet.IsLevelUnlocked( levelInfo );
		isCurrent			= pLevelSet.IsLevelCurrent( levelInfo );
                isCompleted                         = pLevelSet.GetLevelData( levelInfo ).completed;

                LevelInfo packTemp      = levelInfo;
                packTemp                = pLevelSet.GetNextPack( packTemp ); //Если мы можем перейти к следующему пэку - то этот пэк завершен.
                // When the next pack is already unlocked, every level of this pack is unlocked,
                // and each uncompleted one is marked current.
                if ( pLevelSet.IsPackUnlocked( packTemp ) )
                {
                    if ( isCompleted == false )
                    {
                        isCurrent       = true;
                    }
                    isUnlocked          = true;
                }

		this.levelInfo		= levelInfo;

		Level pLevel		= ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetLevelData(levelInfo);

		mask.SetActive(!isUnlocked);
		levelName.text					= pLevel.name;
		// The color index is 2 for completed, 1 for current, otherwise 0, so every color array
		// needs at least three entries; completion wins over current.
		levelName.color					= textColor[isCompleted ? 2 : isCurrent ? 1 : 0];
		levelName.GetComponent<Outline>().effectColor = textColorOutline[isCompleted ? 2 : isCurrent ? 1 : 0];

		levelSummary.text				= ELSingleton<LanguageSettings>.Instance.GetString( isCompleted ? LanguageSettings.eString.STRING_101 : LanguageSettings.eString.STRING_100 ) ;
		levelSummary.color				= textSummaryColor[isCompleted ? 2 : isCurrent ? 1 : 0];
		levelSummary.GetComponent<Outline>().effectColor = textSummaryColorOutline[isCompleted ? 2 : isCurrent ? 1 : 0];

		playImage.color					= playColor[isCompleted ? 2 : isCurrent ? 1 : 0];

		compleated.gameObject.SetActive(isCompleted);

		// Invoke with zero delay runs the overlay choice on a later frame rather than inside
		// Prepare.
		Invoke("AfterPrepareInvoke", 0.0f);
	}

	public void AfterPrepareInvoke()
	{
		// Example: an uncompleted level in a pack whose next pack is unlocked is current and
		// blinks.
		selectedItemOverlay.Play( isCurrent ? "Blink" : "Idle" );
	}
}
