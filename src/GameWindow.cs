#define LM_ANALYTICS

using UnityEngine;

public class GameWindow : ELWindow<GameWindow>
{
	private static float IPHONEX_BUTTON_OFFSET_Y = 60f;
	private static float STUMP_NORMAL_POS_Y = -390f;
	private static float STUMP_IPHONEX_POS_Y = -450f;
	private static float HINT_REWARDED_VIDEO_NORMAL_POS_Y = -180f;
	private static float HINT_REWARDED_VIDEO_IPHONEX_POS_Y = -210f;
	private static float DIPLOMA_NORMAL_POS_Y = -300f;
	private static float DIPLOMA_IPHONEX_POS_Y = -330f;
	private static int GRAPHIC_TEXT_VALID_IN_ROW_SHOW = 3;

	[System.Serializable]
	public struct AnimationDelay
	{
		public float mainNormal;
		public float mainSpecial;
		public float mainReload;
		public float mainIncrease;
		public float backgroundDim;
		public float boardShow;
		public float boardShowWordsLoad;
		public float boardShowWordsReload;
		public float boardShowWordsIncrease;
		public float stumpShow;
		public float stumpShowLettersLoad;
		public float stumpShowLettersReload;
		public float stumpShowLettersIncrease;
		public float diplomaShow;
		public float menuButtonShow;
		public float scoreButtonShow;
		public float hintRewardedVideoButtonShow;
		public float inspireButtonShow;
		public float choiceButtonShow;
		public float wizzardButtonShow;
		public float revealButtonShow;
		public float shuffleButtonShow;
		public float playButtonShow;
		public float starsSwitchLoad;
		public float starsSwitchReload;
		public float starsSwitchIncrease;
		public float goShow;
		public float titleShow;
		public float roundShow;
		public float ticksShow;
		public float welcomeShow;
	}

	private enum GameState
	{
		Load,
		ShowNormal,
		ShowSpecial,
		ExecuteSpecial,
		ReloadNextWord,
		ShowNextWord,
		Play,
		CompleteNormal,
		CompleteSpecial,
		Idle,
		Hide,
		Reset,
		HideNextWord,
		ResetNextWord
	}

	private struct GameTimer
	{
		public bool isAvailable;
		public bool isEnabled;
		public float origin;
		public float current;
		public float round;
	}

	private struct GameInfo
	{
		public int worldIndex;
		public string worldName;
		public int packIndex;
		public string packName;
		public int levelIndex;
		public string levelName;
		public string levelProgress;
		public LevelType levelTypeCurrent;
		public LevelType levelTypeNext;
		public int levelNumber;
		public bool isSpecial;
		public int specialLevelIndex;
		public int specialLevelMax;
		public int specialLevelWord;
		public int specialLevelNewLetter;
		public int[] specialWordsLength;
		public int[] specialWordsSpelled;
		public bool isLevelAtLoadCompleted;
		public int wordNum;
		public int valid;
		public int invalid;
		public int repeat;
		public int extra;
		public int validInRow;
		public int invalidInRow;
		public int coins;
		public bool isPerfect;
		public bool isPackCoins;
		public bool isTimeUpdate;
		public float timeStart;
		public float timeEnd;
	}

	private GameState state;
	private float delay;
	private bool isMusicPlaying;

	private GameTimer timer;
	private GameInfo info;
	private int randomSeed;
	private int lastConferenceIndex;

	private HintManager.HintType hintType;

	public Background background;
	public Board board;
	public Stump stump;
	public Diploma diploma;
	public GameObject diplomaTarget;
	public CommonCoinPod coinPod;
	public GraphicText graphicText;
	public HintDim hintDim;

	public CommonButton menuButton;
	public CommonButton menuButtonStage;
	public ScoreButton scoreButton;
	public CommonButton hintRewardedVideoButton;
	public HintButton inspireButton;
	public HintButton choiceButton;
	public HintButton wizardButton;
	public HintButton revealButton;
	public CommonButton shuffleButton;
	public CommonButton playButton;
	public CommonButton[] nextButton;
	public CommonButton restartRewardedVideoButton;

	public AudioClip soundHint;
	public AudioClip soundShuffle;
	public AudioClip soundGeneral;

	public AnimationDelay animationDelay;

	public int RandomSeed
	{
		get { return this.randomSeed; }
		set { this.randomSeed = value; }
	}

	private void Awake()
	{
		this.state = GameState.Idle;
		this.randomSeed = UnityEngine.Random.Range(0, int.MaxValue);
		this.lastConferenceIndex = 0;
	}

	public void Start()
	{
		base.Start();
		if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.isIPhoneXDevice)
		{
			this.menuButton.transform.localPosition = new Vector3(this.menuButton.transform.localPosition.x, this.menuButton.transform.localPosition.y - GameWindow.IPHONEX_BUTTON_OFFSET_Y, 0.0f);
			this.menuButtonStage.transform.localPosition = new Vector3(this.menuButtonStage.transform.localPosition.x, this.menuButtonStage.transform.localPosition.y - GameWindow.IPHONEX_BUTTON_OFFSET_Y, 0.0f);
			this.scoreButton.transform.localPosition = new Vector3(this.scoreButton.transform.localPosition.x, this.scoreButton.transform.localPosition.y - GameWindow.IPHONEX_BUTTON_OFFSET_Y, 0.0f);
			this.inspireButton.transform.localPosition = new Vector3(this.inspireButton.transform.localPosition.x, this.inspireButton.transform.localPosition.y + GameWindow.IPHONEX_BUTTON_OFFSET_Y, 0.0f);
			this.choiceButton.transform.localPosition = new Vector3(this.choiceButton.transform.localPosition.x, this.choiceButton.transform.localPosition.y + GameWindow.IPHONEX_BUTTON_OFFSET_Y, 0.0f);
			this.wizardButton.transform.localPosition = new Vector3(this.wizardButton.transform.localPosition.x, this.wizardButton.transform.localPosition.y + GameWindow.IPHONEX_BUTTON_OFFSET_Y, 0.0f);
			this.revealButton.transform.localPosition = new Vector3(this.revealButton.transform.localPosition.x, this.revealButton.transform.localPosition.y + GameWindow.IPHONEX_BUTTON_OFFSET_Y, 0.0f);
			this.shuffleButton.transform.localPosition = new Vector3(this.shuffleButton.transform.localPosition.x, this.shuffleButton.transform.localPosition.y + GameWindow.IPHONEX_BUTTON_OFFSET_Y, 0.0f);
		}
	}

	private void Update()
	{
		if (ELSingleton<ApplicationController>.Instance.IsPaused)
		{
			return;
		}

		if (Input.GetKeyDown(KeyCode.Escape) &&
			!ELSingleton<LevelSuccessPopUp>.Instance.isActiveAndEnabled &&
			!ELSingleton<ShopPopUp>.Instance.isActiveAndEnabled &&
			!ELSingleton<RateItPopUp>.Instance.isActiveAndEnabled &&
			!ELSingleton<SharePopUp>.Instance.isActiveAndEnabled &&
			!ELSingleton<DiplomaPopUp>.Instance.isActiveAndEnabled &&
			!ELSingleton<DictionaryPopUp>.Instance.isActiveAndEnabled &&
			!ELSingleton<MessagePopUp>.Instance.isActiveAndEnabled &&
			!ELSingleton<FBPopUp>.Instance.isActiveAndEnabled &&
			!ELSingleton<RemoveAdsPopUp>.Instance.isActiveAndEnabled)
		{
			this.MenuButton();
		}

		if (this.delay <= 0.0f)
		{
			switch (this.state)
			{
			case GameState.Load:
				this.ResetInfo();
				this.LoadLevel();
				if (this.info.levelTypeCurrent == LevelType.SpecialVersion1 || this.info.levelTypeCurrent == LevelType.SpecialVersion2)
				{
					this.RestoreSpecialCoins();
				}
				if (this.info.isLevelAtLoadCompleted || this.info.worldIndex != 0 || this.info.packIndex != 0 || this.info.levelIndex != 0)
				{
					this.stump.Shuffle();
				}
				if (!this.isMusicPlaying)
				{
					if (this.info.levelTypeCurrent == LevelType.Normal || this.info.levelTypeCurrent == LevelType.Crossword)
					{
						ELSingleton<MusicManager>.Instance.PlayMusicGameNormal();
					}
					else
					{
						ELSingleton<MusicManager>.Instance.PlayMusicGameSpecial();
					}
					this.isMusicPlaying = true;
				}
				if (this.info.isSpecial)
				{
					this.SetState(GameState.ShowSpecial);
				}
				else
				{
					this.SetState(GameState.ShowNormal);
				}
				ELSingleton<AdsManager>.Instance.CheckInterstitalAd();
				ELSingleton<AdsManager>.Instance.CheckOfferWallCoins();
#if LM_ANALYTICS
				if (this.info.levelTypeCurrent == LevelType.Normal)
				{
					ELSingleton<AnalyticsManager>.Instance.AmplitudeEvent("mode_classic");
					ELSingleton<AnalyticsManager>.Instance.AmplitudeEvent(string.Format("level_{0}", this.info.levelNumber + 1));
				}
				else if (this.info.levelTypeCurrent == LevelType.Crossword)
				{
					ELSingleton<AnalyticsManager>.Instance.AmplitudeEvent("mode_crossy");
					ELSingleton<AnalyticsManager>.Instance.AmplitudeEvent(string.Format("level_crossy_{0}", this.info.levelNumber + 1));
				}
#endif
				break;
			case GameState.ShowNormal:
				this.background.Bright(this.animationDelay.backgroundDim);
				this.board.Enable();
				this.board.Show(this.animationDelay.boardShow);
				this.board.ShowWords(this.animationDelay.boardShowWordsLoad);
				this.stump.Enable(this.animationDelay.mainNormal);
				this.stump.Show(false, this.animationDelay.stumpShow);
				this.stump.ShowLetters(this.animationDelay.stumpShowLettersLoad);
				if (!this.info.isLevelAtLoadCompleted)
				{
					this.diploma.Show(this.animationDelay.diplomaShow);
					this.diploma.Enable(this.animationDelay.mainNormal);
				}
				this.menuButton.Enable();
				this.menuButton.Show(this.animationDelay.menuButtonShow);
				if (this.info.levelTypeCurrent == LevelType.Crossword)
				{
					this.menuButtonStage.Enable();
					this.menuButtonStage.Show(this.animationDelay.menuButtonShow);
				}
				this.scoreButton.Enable(this.animationDelay.mainNormal);
				this.scoreButton.Show(this.animationDelay.scoreButtonShow);
				if (ELSingleton<AdsManager>.Instance.ShowRewardedVideoAdAtHint(this.info.worldIndex, this.info.packIndex, this.info.levelIndex))
				{
					this.hintRewardedVideoButton.Enable(this.animationDelay.mainNormal);
					this.hintRewardedVideoButton.Show(this.animationDelay.hintRewardedVideoButtonShow);
				}
				if (ELSingleton<HintManager>.Instance.IsHintAvailable(HintManager.HintType.Inspire, this.info.worldIndex, this.info.packIndex, this.info.levelIndex))
				{
					this.inspireButton.Enable(this.animationDelay.mainNormal);
					this.inspireButton.Show(this.animationDelay.inspireButtonShow);
				}
				if (ELSingleton<HintManager>.Instance.IsHintAvailable(HintManager.HintType.Choice, this.info.worldIndex, this.info.packIndex, this.info.levelIndex))
				{
					this.choiceButton.Enable(this.animationDelay.mainNormal);
					this.choiceButton.Show(this.animationDelay.choiceButtonShow);
				}
				if (ELSingleton<HintManager>.Instance.IsHintAvailable(HintManager.HintType.Wizard, this.info.worldIndex, this.info.packIndex, this.info.levelIndex))
				{
					this.wizardButton.Enable(this.animationDelay.mainNormal);
					this.wizardButton.Show(this.animationDelay.wizzardButtonShow);
				}
				if (ELSingleton<HintManager>.Instance.IsHintAvailable(HintManager.HintType.Reveal, this.info.worldIndex, this.info.packIndex, this.info.levelIndex))
				{
					this.revealButton.Enable(this.animationDelay.mainNormal);
					this.revealButton.Show(this.animationDelay.revealButtonShow);
				}
				this.shuffleButton.Enable(this.animationDelay.mainSpecial);
				this.shuffleButton.Show(this.animationDelay.shuffleButtonShow);
				this.SetState(GameState.Play, this.animationDelay.mainNormal);
				break;
			case GameState.ShowSpecial:
				if (this.info.levelTypeCurrent == LevelType.SpecialVersion2)
				{
					this.background.Dim(this.animationDelay.backgroundDim);
				}
				this.board.Disable();
				this.board.Show(this.animationDelay.boardShow);
				this.board.ShowSpecialWelcome(this.animationDelay.welcomeShow);
				this.menuButton.Enable();
				this.menuButton.Show(this.animationDelay.menuButtonShow);
				this.playButton.Enable(this.animationDelay.playButtonShow);
				this.playButton.Show(this.animationDelay.playButtonShow);
				this.SetState(GameState.Idle);
				break;
			case GameState.ExecuteSpecial:
				this.board.HideSpecialWelcome();
				this.board.ShowSpecialTitle(this.animationDelay.titleShow);
				this.board.ShowSpecialRoundText(this.animationDelay.roundShow);
				this.board.ShowSpecialTicks(this.animationDelay.ticksShow);
				this.board.ShowWords(this.animationDelay.boardShowWordsLoad, this.info.specialLevelIndex);
				this.stump.Enable(this.animationDelay.mainSpecial);
				this.stump.Show(true, this.animationDelay.stumpShow);
				this.stump.ShowLetters(this.animationDelay.stumpShowLettersLoad);
				this.stump.SwitchStarsToLetters(this.animationDelay.starsSwitchLoad);
				this.graphicText.ShowGo(this.animationDelay.goShow);
				this.scoreButton.Enable(this.animationDelay.mainSpecial);
				this.scoreButton.Show(this.animationDelay.scoreButtonShow);
				this.inspireButton.Enable(this.animationDelay.mainNormal);
				this.inspireButton.Show(this.animationDelay.inspireButtonShow);
				this.shuffleButton.Enable(this.animationDelay.mainSpecial);
				this.shuffleButton.Show(this.animationDelay.shuffleButtonShow);
				this.SetState(GameState.Play, this.animationDelay.mainSpecial);
				break;
			case GameState.ReloadNextWord:
				this.LoadNextWord();
				if (this.info.levelTypeCurrent == LevelType.SpecialVersion1 || this.info.levelTypeCurrent == LevelType.SpecialVersion2)
				{
					this.RestoreSpecialCoins();
				}
				this.SetState(GameState.ShowNextWord);
				break;
			case GameState.ShowNextWord:
				float animationDelayMain = this.info.specialLevelNewLetter > 0 ? this.animationDelay.mainIncrease : this.animationDelay.mainReload;
				this.board.ShowWords(this.info.specialLevelNewLetter > 0 ? this.animationDelay.boardShowWordsIncrease : this.animationDelay.boardShowWordsReload, this.info.specialLevelIndex, this.info.specialLevelNewLetter);
				this.board.UpdateRoundText(this.info.specialLevelWord);
				this.stump.Enable(animationDelayMain);
				this.stump.ShowLetters(this.info.specialLevelNewLetter > 0 ? this.animationDelay.stumpShowLettersIncrease : this.animationDelay.stumpShowLettersReload);
				this.stump.SwitchStarsToLetters(this.info.specialLevelNewLetter > 0 ? this.animationDelay.starsSwitchIncrease : this.animationDelay.starsSwitchReload);
				this.menuButton.Enable();
				this.scoreButton.Enable(animationDelayMain);
				this.inspireButton.Enable(animationDelayMain);
				this.choiceButton.Enable(animationDelayMain);
				this.wizardButton.Enable(animationDelayMain);
				this.revealButton.Enable(animationDelayMain);
				this.shuffleButton.Enable(animationDelayMain);
				this.SetState(GameState.Play, animationDelayMain);
				break;
			case GameState.Play:
				if (this.info.isTimeUpdate)
				{
					this.info.isTimeUpdate = false;
					this.info.timeStart = Time.time;
					ELSingleton<TutorialManager>.Instance.Timer = Time.time;
				}
				if ((this.info.levelTypeCurrent == LevelType.Normal || this.info.levelTypeCurrent == LevelType.Crossword) && !this.info.isLevelAtLoadCompleted && !this.hintDim.isActiveAndEnabled)
				{
					ELSingleton<TutorialManager>.Instance.CheckTrigger(this.info.levelTypeCurrent, this.info.worldIndex, this.info.packIndex, this.info.levelIndex, this.info.valid, this.info.invalidInRow, Time.time - ELSingleton<TutorialManager>.Instance.Timer, ELSingleton<TutorialManager>.Instance.IsDiploma, ELSingleton<TutorialManager>.Instance.Word);
				}
				if (!this.info.isSpecial && this.board.IsComplete())
				{
					if (!ELSingleton<TutorialManager>.Instance.IsWorking)
					{
						this.board.Disable();
						this.stump.Disable();
						this.diploma.Disable();
						this.menuButton.Disable();
						this.menuButtonStage.Disable();
						this.scoreButton.Disable();
						this.hintRewardedVideoButton.Disable();
						this.inspireButton.Disable();
						this.choiceButton.Disable();
						this.wizardButton.Disable();
						this.revealButton.Disable();
						this.shuffleButton.Disable();
						float delay = this.board.PopLettersComplete(0.5f) + 0.1f;
						ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.CompleteLevel(true);
						this.info.isPerfect = false;
						if (!this.info.isLevelAtLoadCompleted)
						{
							if (this.info.wordNum > 0 &&
								this.info.invalid == 0 &&
								this.info.repeat == 0 &&
								this.info.validInRow == this.info.wordNum)
							{
								this.info.isPerfect = true;
								ELSingleton<CoinsManager>.Instance.AddCoins(ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsValueConfig.perfect);
								this.InfoAddCoins(ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsValueConfig.perfect);
							}
							if (!this.info.isPackCoins && ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.IsLastLevelInPack())
							{
								this.info.isPackCoins = true;
								if (!ELSingleton<ApplicationLevelsSettings>.Instance.IsCrossMode())
								{
									ELSingleton<CoinsManager>.Instance.AddCoins(ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsValueConfig.pack);
								}
							}
						}
						this.info.timeEnd = Time.time;
						this.TutorialCancel();
						this.CheckQuestAtLevelComplete();
						this.SetState(GameState.CompleteNormal, this.coinPod.HasCoins() || this.graphicText.HasShown ? (delay < 1.8f ? 1.8f : delay) : delay);
					}
				}
				else
				{
					if (this.info.isSpecial &&
						this.info.levelTypeCurrent == LevelType.SpecialVersion1 &&
						(this.timer.current <= 0.0f || this.board.IsComplete(this.info.specialLevelIndex)))
					{
						this.board.Disable();
						this.stump.Disable();
						this.stump.UnclickLetters();
						this.diploma.Disable();
						this.scoreButton.Disable();
						this.hintRewardedVideoButton.Disable();
						this.inspireButton.Disable();
						this.choiceButton.Disable();
						this.wizardButton.Disable();
						this.revealButton.Disable();
						this.shuffleButton.Disable();
						if (this.board.IsComplete(this.info.specialLevelIndex))
						{
							this.board.PassTick(this.info.specialLevelIndex, 1.0f);
						}
						if (this.info.specialLevelIndex >= this.info.specialLevelMax || this.timer.current <= 0.0f)
						{
							ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.CompleteLevel(true);
							if (!this.info.isLevelAtLoadCompleted)
							{
								if (this.info.coins > 0)
								{
									ELSingleton<CoinsManager>.Instance.AddCoins(this.info.coins);
								}
								if (!this.info.isPackCoins && ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.IsLastLevelInPack())
								{
									this.info.isPackCoins = true;
									if (!ELSingleton<ApplicationLevelsSettings>.Instance.IsCrossMode())
									{
										ELSingleton<CoinsManager>.Instance.AddCoins(ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsValueConfig.pack);
									}
								}
							}
							this.info.timeEnd = Time.time;
							this.CheckQuestAtLevelComplete();
							this.SetState(GameState.CompleteSpecial, 3.0f);
						}
						else
						{
							this.SetState(GameState.HideNextWord, 0.6f + this.info.specialWordsLength[this.info.specialLevelIndex] * 0.1f);
						}
					}
					else if (this.info.isSpecial &&
						this.info.levelTypeCurrent == LevelType.SpecialVersion2 &&
						(this.timer.current <= 0.0f || this.board.IsComplete(this.info.specialLevelIndex)))
					{
						this.board.Disable();
						this.stump.Disable();
						this.stump.UnclickLetters();
						this.diploma.Disable();
						this.scoreButton.Disable();
						this.hintRewardedVideoButton.Disable();
						this.inspireButton.Disable();
						this.choiceButton.Disable();
						this.wizardButton.Disable();
						this.revealButton.Disable();
						this.shuffleButton.Disable();
						if (this.board.IsComplete(this.info.specialLevelIndex))
						{
							this.info.specialWordsSpelled[this.info.specialLevelIndex]++;
							Level level = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevelData();
							level.SetSpecialWordsCreated(this.info.specialWordsLength[this.info.specialLevelIndex], this.info.specialWordsSpelled[this.info.specialLevelIndex], ELSingleton<ApplicationLevelsSettings>.Instance.levelSet);
						}
						if (this.timer.current <= 0.0f)
						{
							ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.CompleteLevel(true);
							if (!this.info.isLevelAtLoadCompleted)
							{
								if (this.info.coins > 0)
								{
									ELSingleton<CoinsManager>.Instance.AddCoins(this.info.coins);
								}
								if (!this.info.isPackCoins && ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.IsLastLevelInPack())
								{
									this.info.isPackCoins = true;
									if (!ELSingleton<ApplicationLevelsSettings>.Instance.IsCrossMode())
									{
										ELSingleton<CoinsManager>.Instance.AddCoins(ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsValueConfig.pack);
									}
								}
							}
							this.info.timeEnd = Time.time;
							this.CheckQuestAtLevelComplete();
							this.SetState(GameState.CompleteSpecial, 3.0f);
						}
						else
						{
							this.SetState(GameState.HideNextWord, 0.6f + this.info.specialWordsLength[this.info.specialLevelIndex] * 0.1f);
						}
					}
					else if (this.stump.State == Stump.StumpState.Collect)
					{
						if (this.stump.Word.Length > 0)
						{
							this.board.wordText.Text = ELUtils.Clone(this.stump.Word);
						}
						if (this.stump.Word.Length == 1 && this.hintType == HintManager.HintType.Reveal)
						{
							if (this.board.Hint(this.stump.Word, false))
							{
								if (ELSingleton<HintManager>.Instance.GetAmount(HintManager.HintType.Reveal) > 0)
								{
									ELSingleton<HintManager>.Instance.ChangeAmount(HintManager.HintType.Reveal, -1);
								}
								else if (ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Reveal) > 0)
								{
									if (ELSingleton<CoinsManager>.Instance.Coins >= ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Reveal))
									{
										ELSingleton<CoinsManager>.Instance.AddCoins(-ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Reveal));
										this.scoreButton.AddCoins(-ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Reveal));
									}
								}
								ELSingleton<TutorialManager>.Instance.Timer = Time.time;
								ELSingleton<AudioManager>.Instance.PlaySfx(this.soundHint);
							}
							this.stump.ResetWord();
							this.HintTypeReset();
						}
					}
					else if (this.stump.State == Stump.StumpState.Complete)
					{
						this.board.wordText.Text = ELUtils.Clone(this.stump.Word);
						Board.WordCheckResult result = this.board.CheckWord(this.stump.Word, this.info.levelTypeCurrent, this.info.isSpecial ? this.info.specialLevelIndex : -1, !this.info.isSpecial && ELSingleton<DiplomaManager>.Instance.IsAvailable && !this.info.isLevelAtLoadCompleted);
						if (result == Board.WordCheckResult.Valid)
						{
							this.board.wordText.Valid();
							this.info.valid++;
							this.info.validInRow++;
							this.info.invalidInRow = 0;
							if (this.info.validInRow >= GRAPHIC_TEXT_VALID_IN_ROW_SHOW && !this.info.isSpecial)
							{
								this.graphicText.Show(-1, 0.5f);
							}
							this.TutorialCancel(0.5f);
							if (!this.info.isLevelAtLoadCompleted)
							{
								if (this.info.isSpecial)
								{
									if (this.stump.Word.Length == 3)
									{
										ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.ThreePointer);
									}
									else if (this.stump.Word.Length == 4)
									{
										ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.FourCorners);
									}
									else if (this.stump.Word.Length == 5)
									{
										ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.FiveStar);
									}
									else if (this.stump.Word.Length == 6)
									{
										ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.SixShooter);
									}
								}
								if (!this.info.isSpecial && this.info.validInRow >= GRAPHIC_TEXT_VALID_IN_ROW_SHOW)
								{
									ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.JumboCombo);
								}
							}
						}
						else if (result == Board.WordCheckResult.ValidPartially)
						{
							this.board.wordText.Diploma();
							this.info.valid++;
							this.info.validInRow++;
							this.info.invalidInRow = 0;
							if (this.info.validInRow >= GRAPHIC_TEXT_VALID_IN_ROW_SHOW && !this.info.isSpecial)
							{
								this.graphicText.Show(-1, 0.5f);
							}
						}
						else if (result == Board.WordCheckResult.Invalid)
						{
							this.board.wordText.Invalid();
							if (this.stump.Word.Length > 2)
							{
								this.info.invalid++;
								this.info.validInRow = 0;
								this.info.invalidInRow++;
							}
						}
						else if (result == Board.WordCheckResult.Repeat)
						{
							this.board.wordText.Repeat();
							this.info.repeat++;
							this.info.validInRow = 0;
							this.info.invalidInRow++;
							this.TutorialCancel(0.5f);
						}
						else if (result == Board.WordCheckResult.Diploma)
						{
							this.board.wordText.Diploma();
							this.info.extra++;
							this.coinPod.ReleaseDiplomaWord(this.stump.Word, this.board.wordText.transform.position, this.diplomaTarget.transform.position, 1.0f, 0.0f);
							ELSingleton<DiplomaManager>.Instance.AddWords(1);
							this.TutorialCancel(0.5f);
							if (!this.info.isLevelAtLoadCompleted && !this.info.isSpecial)
							{
								ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.BonusMaster);
							}
						}
						else if (result == Board.WordCheckResult.None)
						{
							this.board.wordText.Init();
						}
						if (this.info.levelTypeCurrent == LevelType.Normal || this.info.levelTypeCurrent == LevelType.Crossword)
						{
							if (!this.info.isLevelAtLoadCompleted)
							{
								if (result == Board.WordCheckResult.Valid)
								{
									ELSingleton<TutorialManager>.Instance.Timer = Time.time;
									ELSingleton<TutorialManager>.Instance.Word = this.stump.Word;
									ELSingleton<TutorialManager>.Instance.IsDiploma = false;
								}
								else if (result == Board.WordCheckResult.Diploma)
								{
									ELSingleton<TutorialManager>.Instance.Timer = Time.time;
									ELSingleton<TutorialManager>.Instance.Word = this.stump.Word;
									ELSingleton<TutorialManager>.Instance.IsDiploma = true;
								}
								else
								{
									ELSingleton<TutorialManager>.Instance.Timer = Time.time;
									ELSingleton<TutorialManager>.Instance.Word = string.Empty;
									ELSingleton<TutorialManager>.Instance.IsDiploma = false;
								}
							}
						}
						this.stump.Enable();
						this.stump.ResetWord();
					}
				}

				if (this.timer.isAvailable && this.timer.isEnabled)
				{
					this.timer.current -= Time.deltaTime;
					if (this.timer.current < 0)
					{
						this.graphicText.ShowTimeIsUp();
						this.timer.current = 0;
					}
					this.stump.UpdateClock(this.timer.current, this.timer.origin);
				}
				break;
			case GameState.CompleteNormal:
				ELSingleton<LevelSuccessPopUp>.Instance.ShowPopUp(this.info.levelTypeCurrent, this.info.levelTypeNext, this.info.worldName, this.info.levelTypeCurrent == LevelType.Crossword ? info.levelName : this.info.packName, this.info.levelProgress, this.info.isPerfect);
				this.SetState(GameState.Idle);
				break;
			case GameState.CompleteSpecial:
				this.board.wordText.Reset();
				this.board.HideWords();
				this.board.PassTest(!this.info.isLevelAtLoadCompleted, 1.0f);
				this.board.ShowSpecialSumUpText(this.info.coins, 3.0f);
				if (this.info.levelTypeCurrent == LevelType.SpecialVersion1)
				{
					this.stump.Hide(2.0f);
					this.hintRewardedVideoButton.Hide(2.3f);
					this.inspireButton.Hide(2.3f);
					this.choiceButton.Hide(2.3f);
					this.wizardButton.Hide(2.3f);
					this.revealButton.Hide(2.3f);
					this.shuffleButton.Hide(2.3f);
					this.nextButton[0].Enable();
					this.nextButton[0].Show(3.25f);
					if (ELSingleton<AdsManager>.Instance.ShowRewardedVideoAdAtDailyBonus())
					{
						this.restartRewardedVideoButton.Enable();
						this.restartRewardedVideoButton.Show(3.5f);
					}
				}
				else if (this.info.levelTypeCurrent == LevelType.SpecialVersion2)
				{
					this.stump.HideCircle(2.0f);
					this.stump.HideClock(2.1f);
					this.stump.FallLetters(2.2f);
					this.stump.ShowSpecialSumUpText0(3.25f);
					this.stump.ShowSpecialSumUpText1(this.info.specialWordsLength, this.info.specialWordsSpelled, 3.5f);
					this.stump.ShowSpecialSumUpText2(this.info.specialWordsSpelled, 3.75f);
					this.hintRewardedVideoButton.Hide(2.3f);
					this.inspireButton.Hide(2.3f);
					this.choiceButton.Hide(2.3f);
					this.wizardButton.Hide(2.3f);
					this.revealButton.Hide(2.3f);
					this.shuffleButton.Hide(2.3f);
					this.nextButton[1].Enable();
					this.nextButton[1].Show(4.0f);
				}
				this.SetState(GameState.Idle);
				break;
			case GameState.Idle:
				break;
			case GameState.Hide:
				this.hintRewardedVideoButton.Hide();
				this.inspireButton.Hide();
				this.choiceButton.Hide();
				this.wizardButton.Hide();
				this.revealButton.Hide();
				this.shuffleButton.Hide();
				for (int i = 0; i < this.nextButton.Length; i++)
				{
					this.nextButton[i].Hide();
				}
				this.restartRewardedVideoButton.Hide();
				this.board.Hide();
				this.stump.Hide();
				this.stump.HideLetters();
				this.diploma.Hide();
				this.SetState(GameState.Reset, 0.5f);
				break;
			case GameState.Reset:
				this.board.Reset();
				this.stump.Reset();
				this.SetState(GameState.Load);
				break;
			case GameState.HideNextWord:
				this.board.Shake();
				this.board.ResetWordText();
				this.board.HideWords(0.0f, this.info.specialLevelIndex);
				this.stump.FallLetters(0.0f);
				this.SetState(GameState.ResetNextWord, 0.25f);
				break;
			case GameState.ResetNextWord:
				this.board.ClearWords();
				this.stump.ClearLetters();
				this.stump.ResetWord();
				this.SetState(GameState.ReloadNextWord);
				break;
			}
		}

		this.delay -= Time.deltaTime;
	}

	public void ShowWindow()
	{
		base.ShowWindow();
		this.Reset();
		LevelInfo levelInfo = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevel();
		Level level = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevelData();
		this.background.SetConference(this.GetConferenceIndex(level.type, level.levelNumber, levelInfo.currentWorld));
		if (ELSingleton<CanvasScreenAutoFix>.Instance.IsIPhoneX)
		{
			this.stump.transform.localPosition = new Vector3(0.0f, GameWindow.STUMP_IPHONEX_POS_Y, 0.0f);
			this.hintRewardedVideoButton.transform.localPosition = new Vector3(this.hintRewardedVideoButton.transform.localPosition.x, GameWindow.HINT_REWARDED_VIDEO_IPHONEX_POS_Y, 0.0f);
			this.diploma.transform.localPosition = new Vector3(this.diploma.transform.localPosition.x, GameWindow.DIPLOMA_IPHONEX_POS_Y, 0.0f);
		}
		else
		{
			this.stump.transform.localPosition = new Vector3(0.0f, GameWindow.STUMP_NORMAL_POS_Y, 0.0f);
			this.hintRewardedVideoButton.transform.localPosition = new Vector3(this.hintRewardedVideoButton.transform.localPosition.x, GameWindow.HINT_REWARDED_VIDEO_NORMAL_POS_Y, 0.0f);
			this.diploma.transform.localPosition = new Vector3(this.diploma.transform.localPosition.x, GameWindow.DIPLOMA_NORMAL_POS_Y, 0.0f);
		}
		this.menuButtonStage.gameObject.SetActive(ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debug);
	}

	public void Reset()
	{
		base.CancelInvoke("MenuButtonInvoke");
		base.CancelInvoke("MenuButtonStageInvoke");
		base.CancelInvoke("ShuffleEndedInvoke");
		base.CancelInvoke("HintRewardedVideoButtonInvoke");
		this.state = GameState.Load;
		this.delay = 0.5f;
		this.isMusicPlaying = false;
		this.hintType = HintManager.HintType.None;
		this.ResetTimer();
		this.ResetInfo();
		this.background.Reset();
		this.board.Reset();
		this.stump.Reset();
		this.diploma.Reset();
		this.coinPod.Reset();
		this.graphicText.Reset();
		this.hintDim.Reset();
		this.menuButton.Reset();
		this.menuButton.Disable();
		this.menuButtonStage.Reset();
		this.menuButtonStage.Disable();
		this.scoreButton.Reset();
		this.scoreButton.Disable();
		this.hintRewardedVideoButton.Reset();
		this.hintRewardedVideoButton.Disable();
		this.inspireButton.Reset();
		this.inspireButton.Disable();
		this.choiceButton.Reset();
		this.choiceButton.Disable();
		this.wizardButton.Reset();
		this.wizardButton.Disable();
		this.revealButton.Reset();
		this.revealButton.Disable();
		this.shuffleButton.Reset();
		this.shuffleButton.Disable();
		this.playButton.Reset();
		this.playButton.Disable();
		for (int i = 0; i < this.nextButton.Length; i++)
		{
			this.nextButton[i].Reset();
			this.nextButton[i].Disable();
		}
		this.restartRewardedVideoButton.Reset();
		this.restartRewardedVideoButton.Disable();
	}

	private void SetState(GameState aState, float aDelay = 0.0f)
	{
		this.state = aState;
		this.delay = aDelay;
	}

	private void ResetTimer()
	{
		this.timer.isAvailable = false;
		this.timer.isEnabled = false;
		this.timer.origin = 0.0f;
		this.timer.current = 0.0f;
	}

	private void ResetInfo()
	{
		this.info.worldIndex = 0;
		this.info.worldName = string.Empty;
		this.info.packIndex = 0;
		this.info.packName = string.Empty;
		this.info.levelIndex = 0;
		this.info.levelName = string.Empty;
		this.info.levelProgress = string.Empty;
		this.info.levelTypeCurrent = LevelType.Normal;
		this.info.levelTypeNext = LevelType.Normal;
		this.info.levelNumber = -1;
		this.info.isSpecial = false;
		this.info.specialLevelIndex = 0;
		this.info.specialLevelMax = 0;
		this.info.specialLevelWord = 0;
		this.info.specialLevelNewLetter = 0;
		this.info.isLevelAtLoadCompleted = false;
		this.info.wordNum = 0;
		this.info.valid = 0;
		this.info.invalid = 0;
		this.info.repeat = 0;
		this.info.extra = 0;
		this.info.validInRow = 0;
		this.info.invalidInRow = 0;
		this.info.coins = 0;
		this.info.isPerfect = false;
		this.info.isPackCoins = false;
		this.info.isTimeUpdate = false;
		this.info.timeStart = 0.0f;
		this.info.timeEnd = 0.0f;
	}

	public void InfoAddCoins(int aCoins)
	{
		this.info.coins += aCoins;
	}

	public int InfoGetCoins()
	{
		return this.info.coins;
	}

	private void LoadLevel()
	{
		LevelInfo levelInfo = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevel();
		LevelWorld levelWorld = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentWorldData();
		LevelPack levelPack = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentPackData();
		Level level = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevelData();
		int levelsCount = levelPack.GetLevelsCount(false);
		this.info.worldIndex = levelInfo.currentWorld;
		this.info.worldName = levelWorld.name;
		this.info.packIndex = levelInfo.currentLevelPack;
		this.info.packName = levelPack.name;
		this.info.levelIndex = levelInfo.currentLevel;
		this.info.levelName = level.name;
		this.info.levelProgress = string.Format("{0}/{1}", levelInfo.currentLevel + 1, levelsCount);
		this.info.levelTypeCurrent = level.type;
		this.info.levelTypeNext = level.type == LevelType.SpecialVersion1 ? level.type : ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetLevelData(ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetNextLevel(levelInfo)).type;
		this.info.levelNumber = level.levelNumber;
		this.info.isLevelAtLoadCompleted = level.completed;
		this.info.wordNum = level.words.Count;
		this.info.coins = 0;
		this.info.isPerfect = false;
		this.info.isPackCoins = false;
		this.info.isTimeUpdate = true;
		this.info.timeStart = 0.0f;
		this.info.timeEnd = 0.0f;
		this.background.SetConference(this.GetConferenceIndex(level.type, level.levelNumber, this.info.worldIndex));
		this.board.SetConference(this.GetConferenceIndex(level.type, level.levelNumber, this.info.worldIndex));
		this.stump.SetConference(this.GetConferenceIndex(level.type, level.levelNumber, this.info.worldIndex));
		if (level.type == LevelType.Normal)
		{
			this.info.isSpecial = false;
			this.info.specialLevelIndex = -1;
			this.info.specialLevelMax = -1;
			this.info.specialLevelWord = -1;
			this.info.specialLevelNewLetter = 0;
			this.info.specialWordsLength = null;
			this.info.specialWordsSpelled = null;
			this.board.SetType(this.info.levelTypeCurrent);
			this.board.SetWordsPuzzle(level.words, levelPack.name, level.completed, level.type, -1, -1, this.GetConferenceIndex(level.type, level.levelNumber, this.info.worldIndex));
			this.stump.SetSpecial(false);
			if (!this.info.isLevelAtLoadCompleted && this.info.worldIndex == 0 && this.info.packIndex == 0 && this.info.levelIndex == 0)
			{
				this.stump.SetLetters(level.letters, false, false);
			}
			else
			{
				this.stump.SetLetters(level.letters, false, true);
			}
			this.ResetTimer();
			this.menuButton.Text = this.info.levelProgress;
		}
		else if (level.type == LevelType.SpecialVersion1 || level.type == LevelType.SpecialVersion2)
		{
			this.info.isSpecial = true;
			this.info.specialLevelIndex = 0;
			this.info.specialLevelMax = level.specialIndexMax;
			this.info.specialLevelWord = 0;
			this.info.specialLevelNewLetter = 0;
			this.info.specialWordsLength = new int[level.specialIndexMax + 1];
			this.info.specialWordsSpelled = new int[level.specialIndexMax + 1];
			for (int i = 0; i < level.words.Count; i++)
			{
				if (i < this.info.specialWordsLength.Length)
				{
					this.info.specialWordsLength[i] = level.words[i].word.Length;
				}
			}
			int specialTimeSum = 0;
			for (int k = 0; k < level.specialTime.Length; k++)
			{
				specialTimeSum += level.specialTime[k];
			}
			this.timer.isAvailable = true;
			this.timer.isEnabled = true;
			this.timer.origin = specialTimeSum;
			this.timer.current = this.timer.origin;
			if (this.info.specialLevelIndex < this.info.specialWordsLength.Length)
			{
				SingleSpecialWord letterCombo = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetSpecialLetterCombo(this.info.specialWordsLength[this.info.specialLevelIndex] + 1);
				this.board.SetType(this.info.levelTypeCurrent);
				this.board.SetWordsPuzzle(level.words, ELSingleton<ApplicationLevelsSettings>.Instance.IsCrossMode() ? ELSingleton<LanguageSettings>.Instance.GetString(LanguageString.CROSS_PUZZLE) : levelPack.name, level.completed, level.type, this.info.specialLevelIndex, this.info.specialLevelMax, 0);
				this.board.RecalculateWords(level.words, level.type, this.info.specialLevelIndex);
				if (letterCombo.words != null && letterCombo.words.Length > 0)
				{
					this.board.SetWord(letterCombo.words[0], this.info.specialLevelIndex);
				}
				this.stump.SetSpecial(true);
				this.stump.SetLetters(letterCombo.letters, true, true);
			}
			this.stump.UpdateClock(specialTimeSum, specialTimeSum, false);
			this.menuButton.Text = string.Empty;
		}
		else if (level.type == LevelType.Crossword)
		{
			this.info.isSpecial = false;
			this.info.specialLevelIndex = -1;
			this.info.specialLevelMax = -1;
			this.info.specialLevelWord = -1;
			this.info.specialLevelNewLetter = 0;
			this.info.specialWordsLength = null;
			this.info.specialWordsSpelled = null;
			this.board.SetType(this.info.levelTypeCurrent);
			this.board.SetWordsCrossword(level, this.GetConferenceIndex(level.type, level.levelNumber, this.info.worldIndex));
			this.stump.SetSpecial(false);
			if (!this.info.isLevelAtLoadCompleted && this.info.worldIndex == 0 && this.info.packIndex == 0 && this.info.levelIndex == 0)
			{
				this.stump.SetLetters(level.letters, false, false);
			}
			else
			{
				this.stump.SetLetters(level.letters, false, true);
			}
			this.ResetTimer();
			this.menuButton.Text = this.info.levelName;
		}
		ELSingleton<TutorialManager>.Instance.Reset();
	}

	private void LoadNextWord()
	{
		this.info.specialLevelWord++;
		Level level = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevelData();
		if (this.info.levelTypeCurrent == LevelType.SpecialVersion1)
		{
			if (this.info.specialLevelIndex < this.info.specialLevelMax)
			{
				this.info.specialLevelIndex++;
				this.info.specialLevelNewLetter = 1;
				if (this.info.specialLevelIndex < this.info.specialWordsLength.Length)
				{
					SingleSpecialWord letterCombo = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetSpecialLetterCombo(this.info.specialWordsLength[this.info.specialLevelIndex] + 1);
					this.board.RecalculateWords(level.words, level.type, this.info.specialLevelIndex);
					if (letterCombo.words != null && letterCombo.words.Length > 0)
					{
						this.board.SetWord(letterCombo.words[0], this.info.specialLevelIndex);
					}
					this.stump.SetLetters(letterCombo.letters, true, true);
				}
			}
		}
		else if (this.info.levelTypeCurrent == LevelType.SpecialVersion2)
		{
			this.info.specialLevelNewLetter = 0;
			float[] timeMaxArray = new float[this.info.specialLevelMax + 1];
			float timeMaxSum = this.timer.origin;
			for (int i = 0; i <= this.info.specialLevelMax; i++)
			{
				if (i < level.specialTime.Length)
				{
					timeMaxSum -= level.specialTime[i];
				}
				timeMaxArray[i] = timeMaxSum;
			}
			for (int k = 0; k <= this.info.specialLevelMax; k++)
			{
				if (this.timer.current > timeMaxArray[k])
				{
					this.info.specialLevelNewLetter = k - this.info.specialLevelIndex;
					this.info.specialLevelIndex = k;
					this.board.RecalculateWords(level.words, level.type, this.info.specialLevelIndex);
					break;
				}
			}
			if (this.info.specialLevelIndex < this.info.specialWordsLength.Length)
			{
				SingleSpecialWord letterCombo = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetSpecialLetterCombo(this.info.specialWordsLength[this.info.specialLevelIndex] + 1);
				if (letterCombo.words != null && letterCombo.words.Length > 0)
				{
					this.board.SetWord(letterCombo.words[0], this.info.specialLevelIndex);
				}
				this.stump.SetLetters(letterCombo.letters, true, true);
			}
		}
	}

	private void RestoreSpecialCoins()
	{
		this.board.RestoreSpecialCoins(this.info.specialLevelIndex);
	}

	public void MenuButton()
	{
		this.menuButton.Disable();
		this.menuButton.Hide();
		this.menuButtonStage.Reset();
		this.menuButtonStage.Disable();
		this.scoreButton.Disable();
		this.scoreButton.Hide();
		this.hintRewardedVideoButton.Disable();
		this.hintRewardedVideoButton.Hide();
		this.inspireButton.Disable();
		this.inspireButton.Hide();
		this.choiceButton.Disable();
		this.choiceButton.Hide();
		this.wizardButton.Disable();
		this.wizardButton.Hide();
		this.revealButton.Disable();
		this.revealButton.Hide();
		this.shuffleButton.Disable();
		this.shuffleButton.Hide();
		this.playButton.Disable();
		this.playButton.Hide();
		for (int i = 0; i < this.nextButton.Length; i++)
		{
			this.nextButton[i].Reset();
			this.nextButton[i].Disable();
		}
		this.restartRewardedVideoButton.Disable();
		this.restartRewardedVideoButton.Hide();
		ELSingleton<LevelSuccessPopUp>.Instance.CancelPopUp();
		ELSingleton<ShopPopUp>.Instance.CancelPopUp();
		ELSingleton<RateItPopUp>.Instance.CancelPopUp();
		ELSingleton<SharePopUp>.Instance.CancelPopUp();
		ELSingleton<DiplomaPopUp>.Instance.CancelPopUp();
		ELSingleton<DictionaryPopUp>.Instance.CancelPopUp();
		ELSingleton<MessagePopUp>.Instance.CancelPopUp();
		ELSingleton<TutorialPopUp>.Instance.CancelPopUp();
		this.board.Hide();
		this.stump.Disable();
		this.stump.Hide();
		this.stump.HideLetters();
		this.diploma.Hide();
		this.graphicText.Reset();
		this.hintDim.Reset();
		this.SetState(GameState.Idle);
		if (!this.info.isPackCoins && ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevelData().type == LevelType.SpecialVersion2)
		{
			ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.CompleteLevel(true);
			this.info.isPackCoins = true;
			if (!ELSingleton<ApplicationLevelsSettings>.Instance.IsCrossMode())
			{
				ELSingleton<CoinsManager>.Instance.AddCoins(ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsValueConfig.pack);
			}
		}
		Invoke("MenuButtonInvoke", 1.0f);
	}

	private void MenuButtonInvoke()
	{
		if (ELSingleton<ApplicationLevelsSettings>.Instance.IsCrossMode())
		{
			ELSingleton<ApplicationController>.Instance.ShowMenuAfterGame();
		}
		else if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevelData().type == LevelType.SpecialVersion2)
		{
			ELSingleton<ApplicationController>.Instance.ShowConferenceMenuAfterGame();
		}
		else if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevel().Compare(LevelSet.popQuizLevel))
		{
			ELSingleton<ApplicationController>.Instance.ShowMenuAfterGame();
		}
		else
		{
			ELSingleton<ApplicationController>.Instance.ShowLevelMenuAfterGame();
		}
	}

	public void MenuButtonStage()
	{
		if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debug)
		{
			this.menuButton.Disable();
			this.menuButton.Hide();
			this.menuButtonStage.Reset();
			this.menuButtonStage.Disable();
			this.scoreButton.Disable();
			this.scoreButton.Hide();
			this.hintRewardedVideoButton.Disable();
			this.hintRewardedVideoButton.Hide();
			this.inspireButton.Disable();
			this.inspireButton.Hide();
			this.choiceButton.Disable();
			this.choiceButton.Hide();
			this.wizardButton.Disable();
			this.wizardButton.Hide();
			this.revealButton.Disable();
			this.revealButton.Hide();
			this.shuffleButton.Disable();
			this.shuffleButton.Hide();
			this.playButton.Disable();
			this.playButton.Hide();
			for (int i = 0; i < this.nextButton.Length; i++)
			{
				this.nextButton[i].Reset();
				this.nextButton[i].Disable();
			}
			this.restartRewardedVideoButton.Disable();
			this.restartRewardedVideoButton.Hide();
			ELSingleton<LevelSuccessPopUp>.Instance.CancelPopUp();
			ELSingleton<ShopPopUp>.Instance.CancelPopUp();
			ELSingleton<RateItPopUp>.Instance.CancelPopUp();
			ELSingleton<SharePopUp>.Instance.CancelPopUp();
			ELSingleton<DiplomaPopUp>.Instance.CancelPopUp();
			ELSingleton<DictionaryPopUp>.Instance.CancelPopUp();
			ELSingleton<MessagePopUp>.Instance.CancelPopUp();
			ELSingleton<TutorialPopUp>.Instance.CancelPopUp();
			this.board.Hide();
			this.stump.Disable();
			this.stump.Hide();
			this.stump.HideLetters();
			this.diploma.Hide();
			this.graphicText.Reset();
			this.hintDim.Reset();
			this.SetState(GameState.Idle);
			if (!this.info.isPackCoins && ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevelData().type == LevelType.SpecialVersion2)
			{
				ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.CompleteLevel(true);
				this.info.isPackCoins = true;
				if (!ELSingleton<ApplicationLevelsSettings>.Instance.IsCrossMode())
				{
					ELSingleton<CoinsManager>.Instance.AddCoins(ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsValueConfig.pack);
				}
			}
			Invoke("MenuButtonStageInvoke", 1.0f);
		}
	}

	private void MenuButtonStageInvoke()
	{
		if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debug)
		{
			if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevelData().type == LevelType.SpecialVersion2)
			{
				ELSingleton<ApplicationController>.Instance.ShowConferenceMenuAfterGame();
			}
			else if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevel().Compare(LevelSet.popQuizLevel))
			{
				ELSingleton<ApplicationController>.Instance.ShowMenuAfterGame();
			}
			else
			{
				ELSingleton<ApplicationController>.Instance.ShowLevelMenuAfterGame();
			}
		}
	}

	public void ScoreButton()
	{
		this.stump.Disable();
		ELSingleton<ShopPopUp>.Instance.ShowPopUp();
		this.TutorialCancel(0.5f);
	}

	public void HintRewardedVideoButton()
	{
		if (ELSingleton<AdsManager>.Instance.ShowRewardedVideoAdAtHint(this.info.worldIndex, this.info.packIndex, this.info.levelIndex, true))
		{
			this.hintRewardedVideoButton.Disable();
			this.hintRewardedVideoButton.Hide();
		}
	}

	public void HintRewardedVideoButtonExecute(float aDelay = 0.0f)
	{
		Invoke("HintRewardedVideoButtonInvoke", aDelay);
	}

	private void HintRewardedVideoButtonInvoke()
	{
		if (this.isActiveAndEnabled && this.state == GameState.Play)
		{
			if (this.board.Hint(this.timer.isAvailable ? this.info.specialLevelIndex : -1))
			{
				this.board.ResetWordText();
				this.stump.ResetWord();
				ELSingleton<TutorialManager>.Instance.Timer = Time.time;
				ELSingleton<AudioManager>.Instance.PlaySfx(this.soundHint);
			}
		}
	}

	public void InspireButton()
	{
		if (ELSingleton<HintManager>.Instance.GetAmount(HintManager.HintType.Inspire) > 0)
		{
			if (this.board.Hint(this.timer.isAvailable ? this.info.specialLevelIndex : -1))
			{
				ELSingleton<HintManager>.Instance.ChangeAmount(HintManager.HintType.Inspire, -1);
				this.board.ResetWordText();
				this.stump.ResetWord();
				ELSingleton<TutorialManager>.Instance.Timer = Time.time;
				ELSingleton<AudioManager>.Instance.PlaySfx(this.soundHint);
			}
		}
		else if (ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Inspire) > 0)
		{
			if (ELSingleton<CoinsManager>.Instance.Coins >= ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Inspire))
			{
				if (this.board.Hint(this.timer.isAvailable ? this.info.specialLevelIndex : -1))
				{
					ELSingleton<CoinsManager>.Instance.AddCoins(-ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Inspire));
					this.scoreButton.AddCoins(-ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Inspire));
				    this.board.ResetWordText();
				    this.stump.ResetWord();
					ELSingleton<TutorialManager>.Instance.Timer = Time.time;
					ELSingleton<AudioManager>.Instance.PlaySfx(this.soundHint);
				}
			}
			else
			{
				this.ScoreButton();
				ELSingleton<AudioManager>.Instance.PlaySfx(this.soundGeneral);
			}
		}
		this.inspireButton.Setup();
		this.TutorialCancel(0.5f);
	}

	public void ChoiceButton()
	{
		if (ELSingleton<HintManager>.Instance.GetAmount(HintManager.HintType.Choice) > 0 ||
			(ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Choice) > 0 &&
			 ELSingleton<CoinsManager>.Instance.Coins >= ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Choice)))
		{
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Disable();
			this.board.ResetWordText();
			this.stump.ResetWord();
			this.hintType = HintManager.HintType.Choice;
			this.hintDim.Dim(this.hintType);
			ELSingleton<AudioManager>.Instance.PlaySfx(this.soundGeneral);
		}
		else
		{
			this.ScoreButton();
			ELSingleton<AudioManager>.Instance.PlaySfx(this.soundGeneral);
		}
	}

	public void WizzardButton()
	{
		if (ELSingleton<HintManager>.Instance.GetAmount(HintManager.HintType.Wizard) > 0 ||
			(ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Wizard) > 0 &&
			 ELSingleton<CoinsManager>.Instance.Coins >= ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Wizard)))
		{
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Disable();
			this.board.ResetWordText();
			this.stump.ResetWord();
			this.hintType = HintManager.HintType.Wizard;
			this.hintDim.Dim(this.hintType);
			ELSingleton<AudioManager>.Instance.PlaySfx(this.soundGeneral);
		}
		else
		{
			this.ScoreButton();
			ELSingleton<AudioManager>.Instance.PlaySfx(this.soundGeneral);
		}
	}

	public void RevealButton()
	{
		if (ELSingleton<HintManager>.Instance.GetAmount(HintManager.HintType.Reveal) > 0 ||
			(ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Reveal) > 0 &&
			 ELSingleton<CoinsManager>.Instance.Coins >= ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Reveal)))
		{
			this.board.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Disable();
			this.board.ResetWordText();
			this.stump.ResetWord();
			this.hintType = HintManager.HintType.Reveal;
			this.hintDim.Dim(this.hintType);
			ELSingleton<AudioManager>.Instance.PlaySfx(this.soundGeneral);
		}
		else
		{
			this.ScoreButton();
			ELSingleton<AudioManager>.Instance.PlaySfx(this.soundGeneral);
		}
	}

	public void ShuffleButton()
	{
		this.shuffleButton.Disable();
		this.board.Shuffle();
		this.board.ResetWordText();
		this.stump.Disable();
		this.stump.ResetWord();
		this.stump.Shuffle(true);
		if (!this.info.isSpecial)
		{
			ELSingleton<AudioManager>.Instance.PlaySfx(this.soundShuffle);
		}
		Invoke("ShuffleEndedInvoke", 1.0f);
		this.TutorialCancel(0.5f);
	}

	private void ShuffleEndedInvoke()
	{
		if (this.isActiveAndEnabled && this.state == GameState.Play)
		{
			this.shuffleButton.Enable();
			this.stump.Enable();
		}
	}

	public void EnableStump()
	{
		if (this.isActiveAndEnabled && this.state == GameState.Play)
		{
			this.stump.Enable();
		}
	}

	public void DiplomaRoll(float aDelay = 0.0f)
	{
		if (this.isActiveAndEnabled)
		{
			this.diploma.Roll(aDelay);
		}
	}

	public void LevelSuccessPopUpNextButton(float aDelay = 0.0f)
	{
		if (!ELSingleton<AdsManager>.Instance.ShowInterstitialAdAtNext(this.info.levelTypeCurrent, this.info.worldIndex, this.info.packIndex, this.info.levelIndex))
		{
			this.LevelSuccessPopUpNextButtonExecute(false, aDelay);
		}
	}

	public void LevelSuccessPopUpNextButtonExecute(bool aIsRemoveAds, float aDelay = 0.0f)
	{
		if (this.isActiveAndEnabled && this.state == GameState.Idle)
		{
			if (ELSingleton<LevelSuccessPopUp>.Instance.isActiveAndEnabled ||
				(this.info.levelTypeCurrent != LevelType.Normal &&
				this.info.levelTypeCurrent != LevelType.Crossword))
			{
				if (this.info.isPerfect)
				{
					this.coinPod.ReleaseCoinsRadial(ELSingleton<ApplicationLiveXmlSettings>.Instance.coinsValueConfig.perfect, ELSingleton<LevelSuccessPopUp>.Instance.transform.position, this.scoreButton.coinTarget.transform.position, 1.0f, 1.5f, 1.5f, true, 0.0f);
				}
				LevelType levelTypePrevious = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevelData().type;
				ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.SetNextLevel();
				LevelType levelTypeCurrent = ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.GetCurrentLevelData().type;
				if (levelTypePrevious != levelTypeCurrent)
				{
					this.isMusicPlaying = false;
				}
				this.menuButton.Enable();
				this.menuButtonStage.Enable();
				ELSingleton<LevelSuccessPopUp>.Instance.HidePopUp(aDelay);
				if (ELSingleton<ApplicationLevelsSettings>.Instance.IsCrossMode() && ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.IsGameCompleated())
				{
					ELSingleton<ApplicationController>.Instance.ShowMenuAfterGame();
					ELSingleton<ThankYouPopUp>.Instance.ShowPopUp(1.0f);
				}
				else
				{
					this.SetState(GameState.Hide, aDelay + 0.6f);
					if (aIsRemoveAds)
					{
						ELSingleton<RemoveAdsPopUp>.Instance.ShowPopUp(aDelay + 0.6f);
					}
				}
			}
		}
	}

	public void PackSuccessPopUpNextButton()
	{
		ELSingleton<ApplicationController>.Instance.ShowConferenceMenuAfterGame();
	}

	public void WorldSuccessPopUpNextButton()
	{
		ELSingleton<ApplicationController>.Instance.ShowConferenceMenuAfterGame();
	}

	public void PlayButton()
	{
		this.playButton.Hide();
		this.playButton.Disable();
		this.SetState(GameState.ExecuteSpecial);
	}

	public void NextButton()
	{
		for (int i = 0; i < this.nextButton.Length; i++)
		{
			this.nextButton[i].Disable();
			this.nextButton[i].Hide();
		}
		this.restartRewardedVideoButton.Disable();
		this.restartRewardedVideoButton.Hide();
		if (ELSingleton<ApplicationLevelsSettings>.Instance.IsCrossMode())
		{
			this.LevelSuccessPopUpNextButton();
		}
		else if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.IsLastLevelInWorld() && !this.info.isLevelAtLoadCompleted)
		{
			this.WorldSuccessPopUpNextButton();
		}
		else if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.IsLastLevelInPack() && !this.info.isLevelAtLoadCompleted)
		{
			this.PackSuccessPopUpNextButton();
		}
		else
		{
			this.LevelSuccessPopUpNextButton();
		}
	}

	public void RestartRewardedVideoButton()
	{
		if (ELSingleton<AdsManager>.Instance.ShowRewardedVideoAdAtDailyBonus(true))
		{
			for (int i = 0; i < this.nextButton.Length; i++)
			{
				this.nextButton[i].Disable();
				this.nextButton[i].Hide();
			}
			this.restartRewardedVideoButton.Disable();
			this.restartRewardedVideoButton.Hide();
		}
	}

	public void RestartRewardedVideoButtonExecute(float aDelay = 0.0f)
	{
		if (this.isActiveAndEnabled && this.state == GameState.Idle)
		{
			this.SetState(GameState.Hide, aDelay);
		}
	}

	public void CoinsRewardedVideoButtonExecute(float aDelay = 0.0f)
	{
		if (this.isActiveAndEnabled)
		{
			ELSingleton<DiplomaPopUp>.Instance.ExitButton();
			int coins = ELSingleton<ApplicationLiveXmlSettings>.Instance.rewardedVideoCoinsConfig.coins;
			if (coins > 0)
			{
				ELSingleton<CoinsManager>.Instance.AddCoins(coins);
				this.coinPod.ReleaseCoinsRadial(coins, base.transform.position, this.scoreButton.coinTarget.transform.position, 1.0f, 1.5f, 1.5f);
			}
		}
	}

	public void BoardLetterClicked(BoardWord aWord, BoardLetter aLetter)
	{
		if (this.state == GameState.Play)
		{
			if (this.info.levelTypeCurrent == LevelType.Normal ||
				this.info.levelTypeCurrent == LevelType.Crossword)
			{
				if (this.hintType == HintManager.HintType.None)
				{
					if (aWord != null &&
						aWord.Word != null &&
						aWord.IsComplete)
					{
						this.stump.Disable();
						ELSingleton<DictionaryPopUp>.Instance.ShowPopUp(aWord.Word);
					}
				}
				else if (this.hintType == HintManager.HintType.Choice)
				{
					if (aWord != null &&
						aLetter != null &&
						this.board.Hint(aWord, aLetter))
					{
						if (ELSingleton<HintManager>.Instance.GetAmount(HintManager.HintType.Choice) > 0)
						{
							ELSingleton<HintManager>.Instance.ChangeAmount(HintManager.HintType.Choice, -1);
						}
						else if (ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Choice) > 0)
						{
							if (ELSingleton<CoinsManager>.Instance.Coins >= ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Choice))
							{
								ELSingleton<CoinsManager>.Instance.AddCoins(-ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Choice));
								this.scoreButton.AddCoins(-ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Choice));
							}
						}
						ELSingleton<TutorialManager>.Instance.Timer = Time.time;
						ELSingleton<AudioManager>.Instance.PlaySfx(this.soundHint);
					}
				}
				else if (this.hintType == HintManager.HintType.Wizard)
				{
					if (aWord != null &&
						this.board.HintAll(aWord))
					{
						if (ELSingleton<HintManager>.Instance.GetAmount(HintManager.HintType.Wizard) > 0)
						{
							ELSingleton<HintManager>.Instance.ChangeAmount(HintManager.HintType.Wizard, -1);
						}
						else if (ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Wizard) > 0)
						{
							if (ELSingleton<CoinsManager>.Instance.Coins >= ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Wizard))
							{
								ELSingleton<CoinsManager>.Instance.AddCoins(-ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Wizard));
								this.scoreButton.AddCoins(-ELSingleton<HintManager>.Instance.GetCoins(HintManager.HintType.Wizard));
							}
						}
						ELSingleton<TutorialManager>.Instance.Timer = Time.time;
						ELSingleton<AudioManager>.Instance.PlaySfx(this.soundHint);
					}
				}
				this.HintTypeReset();
			}
		}
	}

	public void TutorialShow(TutorialManager.TutorialType aType, bool isTapAnywhereToCancel)
	{
		if (aType == TutorialManager.TutorialType.Swipe)
		{
			ELSingleton<TutorialPopUp>.Instance.ShowPopUp(aType, this.stump.transform.localPosition, string.Empty, isTapAnywhereToCancel);
		}
		else if (aType == TutorialManager.TutorialType.Inspire)
		{
			ELSingleton<TutorialPopUp>.Instance.ShowPopUp(aType, this.inspireButton.transform.localPosition, string.Empty, isTapAnywhereToCancel, 0.5f);
		}
		else if (aType == TutorialManager.TutorialType.Shuffle)
		{
			ELSingleton<TutorialPopUp>.Instance.ShowPopUp(aType, this.shuffleButton.transform.localPosition, string.Empty, isTapAnywhereToCancel, 0.5f);
		}
		else if (aType == TutorialManager.TutorialType.Diploma)
		{
			ELSingleton<TutorialPopUp>.Instance.ShowPopUp(aType, this.diploma.transform.localPosition, string.Empty, isTapAnywhereToCancel, 1.0f);
		}
		else if (aType == TutorialManager.TutorialType.Dictionary)
		{
			ELSingleton<TutorialPopUp>.Instance.ShowPopUp(aType, this.board.GetWordPosition(ELSingleton<TutorialManager>.Instance.Word), ELSingleton<TutorialManager>.Instance.Word, isTapAnywhereToCancel, this.graphicText.HasShown ? 1.5f : 1.0f);
		}
		else if (aType == TutorialManager.TutorialType.Alphabet)
		{
			ELSingleton<TutorialPopUp>.Instance.ShowPopUp(aType, this.board.transform.localPosition, string.Empty, isTapAnywhereToCancel, 1.0f);
		}
		else if (aType == TutorialManager.TutorialType.Alphabet2)
		{
			ELSingleton<TutorialPopUp>.Instance.ShowPopUp(aType, this.board.transform.localPosition, string.Empty, isTapAnywhereToCancel, 1.0f);
		}
		else if (aType == TutorialManager.TutorialType.RewardedVideoHint)
		{
			ELSingleton<TutorialPopUp>.Instance.ShowPopUp(aType, this.hintRewardedVideoButton.transform.localPosition, string.Empty, isTapAnywhereToCancel, 0.5f);
		}
		else if (aType == TutorialManager.TutorialType.Choice)
		{
			ELSingleton<TutorialPopUp>.Instance.ShowPopUp(aType, this.choiceButton.transform.localPosition, string.Empty, isTapAnywhereToCancel, 0.5f);
		}
		else if (aType == TutorialManager.TutorialType.Wizard)
		{
			ELSingleton<TutorialPopUp>.Instance.ShowPopUp(aType, this.wizardButton.transform.localPosition, string.Empty, isTapAnywhereToCancel, 0.5f);
		}
		else if (aType == TutorialManager.TutorialType.Reveal)
		{
			ELSingleton<TutorialPopUp>.Instance.ShowPopUp(aType, this.revealButton.transform.localPosition, string.Empty, isTapAnywhereToCancel, 0.5f);
		}
	}

	public void TutorialBlock(TutorialManager.TutorialType aType)
	{
		if (aType == TutorialManager.TutorialType.Swipe)
		{
			this.board.Disable();
			if (!this.board.IsComplete())
			{
				this.stump.Enable();
			}
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Disable();
		}
		else if (aType == TutorialManager.TutorialType.Inspire)
		{
			this.board.Disable();
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Disable();
		}
		else if (aType == TutorialManager.TutorialType.Shuffle)
		{
			this.board.Disable();
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Enable();
			this.diploma.Disable();
		}
		else if (aType == TutorialManager.TutorialType.Diploma)
		{
			this.board.Disable();
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Enable();
		}
		else if (aType == TutorialManager.TutorialType.Dictionary)
		{
			this.board.Enable();
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Disable();
		}
		else if (aType == TutorialManager.TutorialType.Alphabet)
		{
			this.board.Disable();
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Enable();
		}
		else if (aType == TutorialManager.TutorialType.Alphabet2)
		{
			this.board.Disable();
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Enable();
		}
		else if (aType == TutorialManager.TutorialType.RewardedVideoHint)
		{
			this.board.Disable();
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Enable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Disable();
		}
		else if (aType == TutorialManager.TutorialType.Choice)
		{
			this.board.Disable();
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.wizardButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Disable();
		}
		else if (aType == TutorialManager.TutorialType.Wizard)
		{
			this.board.Disable();
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.revealButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Disable();
		}
		else if (aType == TutorialManager.TutorialType.Reveal)
		{
			this.board.Disable();
			this.stump.Disable();
			this.scoreButton.Disable();
			this.hintRewardedVideoButton.Disable();
			this.inspireButton.Disable();
			this.choiceButton.Disable();
			this.wizardButton.Disable();
			this.shuffleButton.Disable();
			this.diploma.Disable();
		}
	}

	public void TutorialCancel(float aDelay = 0.0f)
	{
		if (this.isActiveAndEnabled && ELSingleton<TutorialManager>.Instance.IsWorking)
		{
			if (!this.board.IsComplete())
			{
				this.board.Enable();
				this.stump.Enable();
				this.scoreButton.Enable();
				if (this.info.levelTypeCurrent == LevelType.Normal &&
					ELSingleton<AdsManager>.Instance.ShowRewardedVideoAdAtHint(this.info.worldIndex, this.info.packIndex, this.info.levelIndex))
				{
					this.hintRewardedVideoButton.Enable();
				}
				this.inspireButton.Enable();
				this.choiceButton.Enable();
				this.wizardButton.Enable();
				this.revealButton.Enable();
				this.shuffleButton.Enable();
				this.diploma.Enable();
			}
			ELSingleton<TutorialPopUp>.Instance.HidePopUp(aDelay);
			ELSingleton<TutorialManager>.Instance.Timer = Time.time;
			ELSingleton<TutorialManager>.Instance.Word = string.Empty;
			ELSingleton<TutorialManager>.Instance.IsDiploma = false;
			this.inspireButton.Unclick();
			this.choiceButton.Unclick();
			this.wizardButton.Unclick();
			this.revealButton.Unclick();
			this.hintRewardedVideoButton.Unclick();
			this.shuffleButton.Unclick();
			this.diploma.Unclick();
		}
	}

	private int GetConferenceIndex(LevelType aLevelType, int aLevelNumber, int aConferenceIndex)
	{
		int conferenceIndex = 0;

		if (ELSingleton<ApplicationLevelsSettings>.Instance.IsCrossMode())
		{
			if (aLevelNumber < 0)
			{
				conferenceIndex = this.lastConferenceIndex;
			}
			else if (aLevelNumber < 10)
			{
				conferenceIndex = 4;
			}
			else
			{
				conferenceIndex = (4 + aLevelNumber / 10 * 2 + (int)this.Random(this.randomSeed) % 3 + aLevelNumber / 10 % 2) % this.background.conference.Length;
			}
		}
		else
		{
			conferenceIndex = aConferenceIndex;
		}

		this.lastConferenceIndex = conferenceIndex;
		return conferenceIndex;
	}

	private long Random(int aSeed)
	{
		return (aSeed * 214013L + 2531011L >> 16) & 32767L;
	}

	private void CheckQuestAtLevelComplete()
	{
		if (!this.info.isLevelAtLoadCompleted)
		{
			if (!this.info.isSpecial)
			{
				if (this.info.isPerfect)
				{
					ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.Perfectionist);
				}
				if (this.info.levelTypeCurrent == LevelType.Crossword)
				{
					ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.Crossroads);
				}
				if (this.board.ContainsWordLenght(7))
				{
					ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.Brainiac);
				}
				if (this.board.ContainsWordLenght(8))
				{
					ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.Genius);
				}
			}
			if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.IsLastLevelInPack())
			{
				ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.TheGraduate);
			}
			if (!this.info.isSpecial)
			{
				ELSingleton<QuestManager>.Instance.Increase(QuestManager.QuestType.HighTwentyFives);
			}
		}
	}

	public void HintTypeReset()
	{
		this.inspireButton.Setup();
		this.choiceButton.Setup();
		this.wizardButton.Setup();
		this.revealButton.Setup();
		this.TutorialCancel(0.5f);

		if (this.hintType != HintManager.HintType.None && !this.board.IsComplete())
		{
			this.board.Enable();
			this.stump.Enable();
			this.scoreButton.Enable();
			if (this.info.levelTypeCurrent == LevelType.Normal &&
				ELSingleton<AdsManager>.Instance.ShowRewardedVideoAdAtHint(this.info.worldIndex, this.info.packIndex, this.info.levelIndex))
			{
				this.hintRewardedVideoButton.Enable();
			}
			this.inspireButton.Enable();
			this.choiceButton.Enable();
			this.wizardButton.Enable();
			this.revealButton.Enable();
			this.shuffleButton.Enable();
			this.diploma.Enable();
		}
		this.hintDim.Bright();
		this.hintType = HintManager.HintType.None;
	}
}
