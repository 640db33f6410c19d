using UnityEngine;

/// <summary>
/// The first scene object: loads the settings, shows the menu and moves between the windows. Every
/// move runs behind the transition window; its Show clip calls back the matching ...Action method by
/// name, so renaming one breaks the transition.
/// </summary>
public class ApplicationController : ELSingleton<ApplicationController>
{
	private int packsCompletedAtGame;

	/// <summary>
	/// True while a transition covers the screen, so the window shown under it waits.
	/// </summary>
	public bool IsPaused {
		get { return ELSingleton<TransitionWindow>.Instance.isActiveAndEnabled; }
	}

	void Start()
	{
		// The menu's crossword button, which the scene holds and no field names: MenuWindow.CrossButton
		// reads its state.
		GameObject crossyButton = new GameObject("CrossyButton");
		crossyButton.transform.SetParent(ELSingleton<MenuWindow>.Instance.transform, false);
		crossyButton.AddComponent<CrossyButton>();
		// The scene's links and Inspector values: each coin pod flies to its window's counter, each
		// hint button has its hint, and the debug window lists its lines.
		GameWindow gameWindow = ELSingleton<GameWindow>.Instance;
		gameWindow.coinPod.scoreButton = gameWindow.scoreButton;
		ELSingleton<MenuWindow>.Instance.coinsPod.scoreButton = ELSingleton<MenuWindow>.Instance.coinText;
		ELSingleton<ConferenceWindow>.Instance.coinsPod.scoreButton = ELSingleton<ConferenceWindow>.Instance.coinText;
		ELSingleton<LevelWindow>.Instance.coinsPod.scoreButton = ELSingleton<LevelWindow>.Instance.coinText;
		gameWindow.choiceButton.type = HintManager.HintType.Choice;
		gameWindow.wizardButton.type = HintManager.HintType.Wizard;
		gameWindow.revealButton.type = HintManager.HintType.Reveal;
		ELSingleton<DebugWindow>.Instance.maxLines = 20;
		ELSingleton<ApplicationSettings>.Instance.LoadSettings(this, "LoadSettingsCompleted");
	}

	private void LoadSettingsCompleted()
	{
		ELSingleton<MenuWindow>.Instance.ShowWindow();
		ELSingleton<MusicManager>.Instance.PlayMusicMenu();
		if (!ELSingleton<GDPRManager>.Instance.GDPRAction())
		{
			ShowNewConferenceMessageAction();
		}
	}

	/// <summary>
	/// Runs once the start is through (after the GDPR consent where it is asked): the conferences
	/// visible now are remembered, so the next start compares against them.
	/// </summary>
	public void ShowNewConferenceMessageAction()
	{
		ELSingleton<ApplicationSettings>.Instance.applicationSettings.lastVisibleConferences = ELSingleton<ApplicationLevelsSettings>.Instance.levelSetNormal.visibleIndex;
		ELSingleton<ApplicationSettings>.Instance.Save();
	}

	private void OnApplicationPause(bool aIsPaused)
	{
		if (aIsPaused)
		{
			ELSingleton<NotificationsManager>.Instance.ScheduleNotifications();
		}
		else
		{
			ELSingleton<NotificationsManager>.Instance.CancelNotifications();
		}
	}

	private void OnApplicationQuit()
	{
		ELSingleton<NotificationsManager>.Instance.ScheduleNotifications();
	}

	private void Transition(string aMethod)
	{
		ELSingleton<TransitionWindow>.Instance.ShowWindow(this, aMethod);
	}

	private void ShowGame()
	{
		packsCompletedAtGame = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetPacksCompletedCount();
		ELSingleton<GameWindow>.Instance.ShowWindow();
	}

	private void ShowConferenceMenu()
	{
		ELSingleton<ConferenceWindow>.Instance.ShowWindow();
	}

	private void ShowLevelMenu()
	{
		ELSingleton<LevelWindow>.Instance.ShowWindow(ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevel());
	}

	public void ShowGameAfterMenu()
	{
		Transition("ShowGameAfterMenuAction");
	}

	private void ShowGameAfterMenuAction()
	{
		ELSingleton<MenuWindow>.Instance.HideWindow();
		ShowGame();
	}

	public void ShowConferenceMenuAfterMenu()
	{
		Transition("ShowConferenceMenuAfterMenuAction");
	}

	private void ShowConferenceMenuAfterMenuAction()
	{
		ELSingleton<MenuWindow>.Instance.HideWindow();
		ShowConferenceMenu();
	}

	public void ShowMenuAfterConferenceMenu()
	{
		Transition("ShowMenuAfterConferenceMenuAction");
	}

	private void ShowMenuAfterConferenceMenuAction()
	{
		ELSingleton<ConferenceWindow>.Instance.HideWindow();
		ELSingleton<MenuWindow>.Instance.ShowWindow();
	}

	public void ShowGameAfterConferenceMenu()
	{
		Transition("ShowGameAfterConferenceMenuAction");
	}

	private void ShowGameAfterConferenceMenuAction()
	{
		ELSingleton<ConferenceWindow>.Instance.HideWindow();
		ShowGame();
	}

	public void ShowLevelMenuAfterConferenceMenu()
	{
		Transition("ShowLevelMenuAfterConferenceMenuAction");
	}

	private void ShowLevelMenuAfterConferenceMenuAction()
	{
		ELSingleton<ConferenceWindow>.Instance.HideWindow();
		ShowLevelMenu();
	}

	public void ShowGameAfterLevelMenu()
	{
		Transition("ShowGameAfterLevelMenuAction");
	}

	private void ShowGameAfterLevelMenuAction()
	{
		ELSingleton<LevelWindow>.Instance.HideWindow();
		ShowGame();
	}

	public void ShowConferenceMenuAfterLevelMenu()
	{
		Transition("ShowConferenceMenuAfterLevelMenuAction");
	}

	private void ShowConferenceMenuAfterLevelMenuAction()
	{
		ELSingleton<LevelWindow>.Instance.HideWindow();
		ShowConferenceMenu();
	}

	public void ShowMenuAfterGame()
	{
		Transition("ShowMenuAfterGameAction");
	}

	private void ShowMenuAfterGameAction()
	{
		ELSingleton<GameWindow>.Instance.HideWindow();
		ELSingleton<MenuWindow>.Instance.ShowWindow();
		ELSingleton<MusicManager>.Instance.PlayMusicMenu();
	}

	/// <summary>
	/// When the game just finished a school, the conference menu plays its school-complete start.
	/// </summary>
	public void ShowConferenceMenuAfterGame()
	{
		Transition("ShowConferenceMenuAfterGameAction");
	}

	private void ShowConferenceMenuAfterGameAction()
	{
		bool isSchoolCompleted = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetPacksCompletedCount() > packsCompletedAtGame;
		ELSingleton<GameWindow>.Instance.HideWindow();
		ELSingleton<ConferenceWindow>.Instance.ShowWindow(isSchoolCompleted ? ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_SHOOL_COMPLEATE_START : ConferenceWindow.eConferenceWindowAnimation.CONFERENCE_WINDOW_ANIMATION_NONE);
		ELSingleton<MusicManager>.Instance.PlayMusicMenu();
	}

	public void ShowLevelMenuAfterGame()
	{
		Transition("ShowLevelMenuAfterGameAction");
	}

	private void ShowLevelMenuAfterGameAction()
	{
		ELSingleton<GameWindow>.Instance.HideWindow();
		ShowLevelMenu();
		ELSingleton<MusicManager>.Instance.PlayMusicMenu();
	}
}
