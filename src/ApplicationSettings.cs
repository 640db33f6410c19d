/*
 * Holds the app's saved progress and environment settings, and runs startup loading. LoadSettings
 * starts a chain of config loaders in a fixed order, and each one reports back through a named
 * method of this class. The last step reads the saved binary file into the other managers and then
 * calls the caller's completion method. Save requests are written from Update only once loading
 * has finished, in the field order Load(BinaryReader) reads. The FBData methods snapshot, merge
 * and apply part of the progress against a remote copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ApplicationSettings : ELSingleton<ApplicationSettings>
{
	public DeploymentEnviroment deploymentEnviroment;
	public ShopVersion shopVersion;
	public DeploymentSettings deploymentSettingsLive;
	public DeploymentSettings deploymentSettingsStaging;
	public DeploymentSettings deploymentSettingsDevelopment;

	public CommonSettings applicationSettings;

	/// <summary>
	/// Version stamp written first in every save and compared in Load(BinaryReader), where each
	/// value from 100 up gates one block of fields. A new field goes at the end of
	/// SaveInvoke(BinaryWriter), with this number raised and a matching block added to Load.
	/// </summary>
	const int ApplicationSettingsVersion = 110;
	string ApplicationSettingsFileName;

	/// <summary>
	/// Set by Save and cleared in Update when the write happens, so several Save calls between
	/// frames end in one file write.
	/// </summary>
	bool isSaveRequest;

	/// <summary>
	/// Caller object and method name given to LoadSettings, invoked when the whole load chain
	/// finishes.
	/// </summary>
	MonoBehaviour compleateInvoke;
	string compleateInvokeMethod;

	/// <summary>
	/// Turns true only at the end of LoadSettingCompleted; until then every Save is deferred.
	/// </summary>
	[HideInInspector]
	public bool isLoadCompleted;

	/// <summary>
	/// Text log of how long each load stage took, in seconds of Time.realtimeSinceStartup;
	/// debugTime marks the start of the current stage.
	/// </summary>
	string debugTimeStr = "";
	float debugTime = 0;

	#region Init methods
	void Awake ()
	{
		// Save file path under Unity's persistent data folder; both Load() and SaveInvoke() use
		// it.
		ApplicationSettingsFileName = Application.persistentDataPath + "/wg.dat";
		deploymentSettings.isIPhoneXDevice = false;
		isSaveRequest = false;
	}

	void Update ()
	{
		if (deploymentSettings.debugWindow && !DebugWindow.Instance.isActiveAndEnabled) {
			DebugWindow.Instance.ShowWindow ();
		}
		// A deferred save waits here until loading is done, so a save requested during startup
		// cannot overwrite the file with start values before Load has read it.
		if (isSaveRequest && isLoadCompleted) {
			isSaveRequest = false;
			SaveInvoke ();
		}
	}
	#endregion

	#region Public  methods

	public DeploymentSettings deploymentSettings {
		// Live and Staging pick their own settings; any other environment value falls back to the
		// development settings.
		get { return (deploymentEnviroment == DeploymentEnviroment.Live) ? deploymentSettingsLive :
				(deploymentEnviroment == DeploymentEnviroment.Staging) ? deploymentSettingsStaging :
				deploymentSettingsDevelopment;
		}
	}

	public void LoadSettings (MonoBehaviour compleateInvoke, string compleateInvokeMethod)
	{
		debugTimeStr += "\nScene :" + Time.realtimeSinceStartup + "\n";
		debugTime = Time.realtimeSinceStartup;
		this.compleateInvoke = compleateInvoke;
		this.compleateInvokeMethod = compleateInvokeMethod;
		// First link of the load chain. Each loader gets this object and the name of the method
		// here that runs the next step: live config, levels, language, dictionary, then
		// LoadSettingCompleted. Only this URL gets a version folder, so version "1.4.2" gives
		// configURL + "1_4_2/".
		ApplicationLiveXmlSettings.Instance.LoadSettings (this, "ApplicationLiveSettingsCompleted", "ConfigLiveApplication", deploymentSettings.configURL + Application.version.Replace ('.', '_') + "/");
	}

	public void ApplicationLiveSettingsCompleted ()
	{
		debugTimeStr += "ApplicationLiveXmlSettings :" + (Time.realtimeSinceStartup - debugTime) + "\n";
		debugTime = Time.realtimeSinceStartup;
		ApplicationLevelsSettings.Instance.LoadSettings (this, "LevelSettingsCompleted", deploymentSettings.configURL);
	}

	public void LevelSettingsCompleted ()
	{
		debugTimeStr += "ApplicationLevelsSettings :" + (Time.realtimeSinceStartup - debugTime) + "\n";
		debugTime = Time.realtimeSinceStartup;
		LanguageSettings.Instance.LoadSettings (this, "ConfigLanguageCompleted", "ConfigLanguage", deploymentSettings.configURL);
	}

	public void ConfigLanguageCompleted ()
	{
		debugTimeStr += "LanguageSettings :" + (Time.realtimeSinceStartup - debugTime) + "\n";
		debugTime = Time.realtimeSinceStartup;
		DictionarySettings.Instance.LoadSettings (this, "LoadSettingCompleted", "BaseP", deploymentSettings.configURL);
	}

	// Callback ApplicationSettingss load Compleated
	public void LoadSettingCompleted ()
	{
		
		debugTimeStr += "DictionarySettings :" + (Time.realtimeSinceStartup - debugTime) + "\n";
		debugTime = Time.realtimeSinceStartup;
		// Seeds lastVisibleConferences from the level set before Load() runs; the seed survives
		// only when no file exists or reading stops before that field, since any other file
		// replaces it or sets it to 0.
		applicationSettings.lastVisibleConferences = ApplicationLevelsSettings.Instance.levelSetNormal.visibleIndex;
		Load ();
		// The caller's completion method is scheduled with zero delay before isLoadCompleted turns
		// true.
		compleateInvoke.Invoke (compleateInvokeMethod, 0.0f);
		isLoadCompleted = true;
		debugTimeStr += "Load :" + (Time.realtimeSinceStartup - debugTime) + "\n\n";
		debugTime = Time.realtimeSinceStartup;
	}

	public void Save (bool isNow = false)
	{
		// An immediate write happens only after loading; otherwise the request is left for Update,
		// which also covers isNow calls made during startup.
		if (isNow && isLoadCompleted) {
			SaveInvoke ();
		} else {
			isSaveRequest = true;
		}
	}

	void SaveInvoke (System.IO.BinaryWriter bw)
	{
		// The write order below is the file format: Load(BinaryReader) reads the same fields in
		// the same order and width, so any change here needs the matching change there. Casts such
		// as (short) fix the width on disk.
		bw.Write (ApplicationSettingsVersion);
		bw.Write (PointsManager.Instance.Points);
		bw.Write (CoinsManager.Instance.Coins);
		bw.Write (AudioManager.Instance.sfxMute);
		bw.Write (AudioManager.Instance.musicMute);
		bw.Write (applicationSettings.session);
		bw.Write (DiplomaManager.Instance.IsAvailable);
		bw.Write (DiplomaManager.Instance.Index);
		bw.Write (DiplomaManager.Instance.WordsCurrent);
		bw.Write (DiplomaManager.Instance.IsFirstFull);
		bw.Write (AdsManager.Instance.IsTurnedOn);
		// A constant false is written here, and Load reads and drops it, keeping every later field
		// at its offset.
		bw.Write (false); // ost
		bw.Write (PopQuizManager.Instance.enabled); // popq
		bw.Write (PopQuizManager.Instance.nextAvailableTime.ToBinary ());
		bw.Write (RateUsManager.Instance.consumed);
		bw.Write (RateUsManager.Instance.firstShowed);
		bw.Write ((short)RateUsManager.Instance.trigerCount);
		bw.Write (RateUsManager.Instance.readyToDisplay);
		bw.Write ((short)ShareManager.Instance.consumedCount);
		bw.Write (ShareManager.Instance.firstShowed);
		bw.Write ((short)ShareManager.Instance.trigerCount);
		bw.Write (ShareManager.Instance.readyToDisplay);
		// A null array is stored as length 0; the count comes before the items because Load reads
		// it first to know how many follow.
		if (TutorialManager.Instance.IsConsumed != null) {
			bw.Write (TutorialManager.Instance.IsConsumed.Length);
			for (int i = 0; i < TutorialManager.Instance.IsConsumed.Length; i++) {
				bw.Write (TutorialManager.Instance.IsConsumed [i]);
			}
		} else {
			bw.Write (0);
		}
		bw.Write ((short)ApplicationLevelsSettings.Instance.levelSetNormal.visibleIndex);
		// Count stored as 16 bits to match the ReadInt16 in Load.
		bw.Write ((short)ApplicationLiveXmlSettings.Instance.crossPromotionConfig.Count);
		for (int i = 0; i < ApplicationLiveXmlSettings.Instance.crossPromotionConfig.Count; i++) {
			bw.Write (ApplicationLiveXmlSettings.Instance.crossPromotionConfig [i].consumed);
			bw.Write (ApplicationLiveXmlSettings.Instance.crossPromotionConfig [i].hided);
		}
		bw.Write (AdsManager.Instance.DateInterstitialAdAtPlayLast);
		bw.Write (AdsManager.Instance.DateRewardedVideoAtHintLast);
		bw.Write (AdsManager.Instance.DateRewardedVideoAtCoinsLast);
		bw.Write (GameWindow.Instance.RandomSeed);
		if (QuestManager.Instance.Quests != null) {
			bw.Write (QuestManager.Instance.Quests.Count);
			for (int i = 0; i < QuestManager.Instance.Quests.Count; i++) {
				bw.Write (QuestManager.Instance.Quests [i].value);
				bw.Write (QuestManager.Instance.Quests [i].awarded);
			}
		} else {
			bw.Write (0);
		}
		bw.Write ((QuestManager.Instance.PerfectAttendanceDateLast));
		// A constant zero int, read and discarded in Load right after PerfectAttendanceDateLast.
		bw.Write (0);
		bw.Write ((QuestManager.Instance.HighTwentyFivesDateStart));
		bw.Write ((QuestManager.Instance.HighTwentyFivesDateEnd));
		bw.Write ((MenuWindow.Instance.IsModeClassic));
		bw.Write (RemoveAdsPopUp.Instance.DateShow);
		if (HintManager.Instance.Hints != null) {
			bw.Write (HintManager.Instance.Hints.Count);
			for (int i = 0; i < HintManager.Instance.Hints.Count; i++) {
				bw.Write (HintManager.Instance.Hints [i].amount);
				bw.Write (HintManager.Instance.Hints [i].isAvailable);
			}
		} else {
			bw.Write (0);
		}
		bw.Write (IapManager.Instance.initialOfferConsummed);
	}

	void SaveInvoke ()
	{
		// FileMode.Create replaces any existing file, so each save rewrites the whole state from
		// the start.
		System.IO.FileStream stream = System.IO.File.Open (ApplicationSettingsFileName, System.IO.FileMode.Create);
		System.IO.BinaryWriter bw = new System.IO.BinaryWriter (stream);
		SaveInvoke (bw);
		bw.Flush ();
		bw.Close ();
		stream.Close ();
	}

	public void Load (System.IO.BinaryReader br)
	{
		// section is the version the file was written with; each block below reads only if that
		// version had its fields, and the rest keep their current values. Example: a file at 105
		// fills everything up to RandomSeed, while quests, hints and later fields stay as the
		// managers hold them.
		Int32 section = br.ReadInt32 ();
		if (section >= 100) {
			PointsManager.Instance.Points = br.ReadInt32 ();
			CoinsManager.Instance.Coins = br.ReadInt32 ();
			AudioManager.Instance.sfxMute = br.ReadBoolean ();
			AudioManager.Instance.musicMute = br.ReadBoolean ();
			applicationSettings.session = br.ReadInt32 ();
			// Each load counts as one more session, and the next save stores the raised number.
			applicationSettings.session++;
			DiplomaManager.Instance.IsAvailable = br.ReadBoolean ();
			DiplomaManager.Instance.Index = br.ReadInt32 ();
			DiplomaManager.Instance.WordsCurrent = br.ReadInt32 ();
			DiplomaManager.Instance.IsFirstFull = br.ReadBoolean ();
			AdsManager.Instance.IsTurnedOn = br.ReadBoolean ();
			br.ReadBoolean (); // off sound track
			PopQuizManager.Instance.enabled = br.ReadBoolean (); // popq
			PopQuizManager.Instance.nextAvailableTime = DateTime.FromBinary (br.ReadInt64 ());
			RateUsManager.Instance.consumed = br.ReadBoolean ();
			RateUsManager.Instance.firstShowed = br.ReadBoolean ();
			RateUsManager.Instance.trigerCount = br.ReadInt16 ();
			RateUsManager.Instance.readyToDisplay = br.ReadBoolean ();
			ShareManager.Instance.consumedCount = br.ReadInt16 ();
			ShareManager.Instance.firstShowed = br.ReadBoolean ();
			ShareManager.Instance.trigerCount = br.ReadInt16 ();
			ShareManager.Instance.readyToDisplay = br.ReadBoolean ();
			// Every stored flag is read even when the current array is shorter or null, keeping
			// the stream aligned; only existing indexes are set. Example: 5 stored and 3 in the
			// array means 5 reads and the first 3 set.
			Int32 TutorialIsConsumedLen = br.ReadInt32 ();
			for (int i = 0; i < TutorialIsConsumedLen; i++) {
				bool IsConsumed = br.ReadBoolean ();
				if (TutorialManager.Instance.IsConsumed != null && i < TutorialManager.Instance.IsConsumed.Length) {
					TutorialManager.Instance.IsConsumed [i] = IsConsumed;
				}
			}
		}
		if (section >= 101) {
			applicationSettings.lastVisibleConferences = br.ReadInt16 ();
		} else {
			// Files older than 101 reset the value to 0 instead of keeping the seed from
			// LoadSettingCompleted.
			applicationSettings.lastVisibleConferences = 0;
		}
		if (section >= 102) {
			Int16 crossPromotionConfigLen = br.ReadInt16 ();
			for (int i = 0; i < crossPromotionConfigLen; i++) {
				var consumed = br.ReadBoolean ();
				var hided = br.ReadBoolean ();
				// Both booleans are read for each stored entry, and entries past the current list
				// length are dropped. The copy is stored back at the same index, so the change
				// sticks even if the element type is a struct.
				if (i < ApplicationLiveXmlSettings.Instance.crossPromotionConfig.Count) {
					var cpc = ApplicationLiveXmlSettings.Instance.crossPromotionConfig [i];
					cpc.consumed = consumed;
					cpc.hided = hided;
					ApplicationLiveXmlSettings.Instance.crossPromotionConfig [i] = cpc;
				}
			}
			AdsManager.Instance.DateInterstitialAdAtPlayLast = br.ReadString ();
		}
		if (section >= 103) {
			AdsManager.Instance.DateRewardedVideoAtHintLast = br.ReadString ();
		}
		if (section >= 104) {
			AdsManager.Instance.DateRewardedVideoAtCoinsLast = br.ReadString ();
		}
		if (section >= 105) {
			GameWindow.Instance.RandomSeed = br.ReadInt32 ();
		}
		if (section >= 106) {
			Int32 questsCount = br.ReadInt32 ();
			for (int i = 0; i < questsCount; i++) {
				var value = br.ReadInt32 ();
				var awarded = br.ReadInt32 ();
				if (QuestManager.Instance.Quests != null && i < QuestManager.Instance.Quests.Count) {
					QuestManager.Instance.Quests [i].value = value;
					QuestManager.Instance.Quests [i].awarded = awarded;
				}
			}
			QuestManager.Instance.PerfectAttendanceDateLast = br.ReadString ();
			br.ReadInt32 ();
		}
		if (section >= 107) {
			QuestManager.Instance.HighTwentyFivesDateStart = br.ReadString ();
			QuestManager.Instance.HighTwentyFivesDateEnd = br.ReadString ();
			MenuWindow.Instance.IsModeClassic = br.ReadBoolean ();
		}
		if (section >= 108) {
			RemoveAdsPopUp.Instance.DateShow = br.ReadString ();
		}
		if (section >= 109) {
			Int32 hintsCount = br.ReadInt32 ();
			for (int i = 0; i < hintsCount; i++) {
				var amount = br.ReadInt32 ();
				var isAvailable = br.ReadBoolean ();
				if (HintManager.Instance.Hints != null && i < HintManager.Instance.Hints.Count) {
					HintManager.Instance.Hints [i].amount = amount;
					HintManager.Instance.Hints [i].isAvailable = isAvailable;
				}
			}
		}
		// Keyed to the constant, now 110; when the constant is raised for a new field, this block
		// needs its own fixed number, or files at 110 would skip this field.
		if (section >= ApplicationSettingsVersion ) {
			IapManager.Instance.initialOfferConsummed = br.ReadBoolean ();
		}
	}

	public FacebookManager.FBData getFBData ()
	{
		// Quests map one-to-one by index; a null quest list gives an empty list.
		var quests = new List<FacebookManager.FBData.FBQuest> ();
		if (QuestManager.Instance.Quests != null) {
			for (int i = 0; i < QuestManager.Instance.Quests.Count; i++) {
				quests.Add (new FacebookManager.FBData.FBQuest () {
					value = QuestManager.Instance.Quests [i].value,
					awarded = QuestManager.Instance.Quests [i].awarded
				});
			}
		}
		return new FacebookManager.FBData () {
			levelInfo = ApplicationLevelsSettings.Instance.levelSetNormal.FBGet (),
			levelCrossyInfo = ApplicationLevelsSettings.Instance.levelSetCross.FBGet (),
			points = PointsManager.Instance.Points,
			diplomaIndex = DiplomaManager.Instance.Index,
			rateUsConsumed = RateUsManager.Instance.consumed,
			shareConsumedCount = ShareManager.Instance.consumedCount,
			quests = quests,
		};
	}

	/// <summary>
	/// Builds merged data from the remote copy and local state without changing any local manager.
	/// </summary>
	public FacebookManager.FBData updateFBData (FacebookManager.FBData data)
	{
		var quests = new List<FacebookManager.FBData.FBQuest> ();
		int questCount = 0;
		if (QuestManager.Instance.Quests != null)
			questCount = Math.Max (questCount, QuestManager.Instance.Quests.Count);
		if (data.quests != null)
			questCount = Math.Max (questCount, data.quests.Count);
		// The merged list is as long as the longer side, and an index missing on one side counts
		// as value 0, awarded 0. More awarded wins with its own value; a tie keeps awarded and
		// takes the larger value. Example: local (5, awarded 2) and remote (9, awarded 1) give (5,
		// 2); local (3, 1) and remote (7, 1) give (7, 1).
		for (int i = 0; i < questCount; i++) {
			int localValue = (QuestManager.Instance.Quests == null) ? 0 : (i >= QuestManager.Instance.Quests.Count) ? 0 : QuestManager.Instance.Quests [i].value;
			int remoteValue = (data.quests == null) ? 0 : (i >= data.quests.Count) ? 0 : data.quests [i].value;
			int localAwarded = (QuestManager.Instance.Quests == null) ? 0 : (i >= QuestManager.Instance.Quests.Count) ? 0 : QuestManager.Instance.Quests [i].awarded;
			int remoteAwarded = (data.quests == null) ? 0 : (i >= data.quests.Count) ? 0 : data.quests [i].awarded;
			int mergedValue = 0;
			int mergedAwarded = 0;
			if (localAwarded > remoteAwarded) {
				mergedAwarded = localAwarded;
				mergedValue = localValue;
			} else if (remoteAwarded > localAwarded) {
				mergedAwarded = remoteAwarded;
				mergedValue = remoteValue;
			} else {
				mergedAwarded = localAwarded;
				mergedValue = Math.Max (localValue, remoteValue);
			}
			quests.Add (new FacebookManager.FBData.FBQuest () {
				value = mergedValue,
				awarded = mergedAwarded,
			});
		}
		// Scalars take the larger of the two sides, and rateUsConsumed is true if either side is;
		// level info merging is left to GetMaxLevelInfo.
		return new FacebookManager.FBData () {
			levelInfo = ApplicationLevelsSettings.Instance.levelSetNormal.GetMaxLevelInfo (
				ApplicationLevelsSettings.Instance.levelSetNormal.FBGet (),
				data.levelInfo),
			levelCrossyInfo = ApplicationLevelsSettings.Instance.levelSetCross.GetMaxLevelInfo (
				ApplicationLevelsSettings.Instance.levelSetCross.FBGet (),
				data.levelCrossyInfo),
			points = Math.Max (data.points, PointsManager.Instance.Points),
			diplomaIndex = Math.Max (data.diplomaIndex, DiplomaManager.Instance.Index),
			rateUsConsumed = data.rateUsConsumed || RateUsManager.Instance.consumed,
			shareConsumedCount = Math.Max (data.shareConsumedCount, ShareManager.Instance.consumedCount),
			quests = quests,
		};
	}

	/// <summary>
	/// Writes remote data into the local managers. Unlike updateFBData, the quest merge runs only
	/// over the local quest count, so extra remote quests are ignored.
	/// </summary>
	public void applyFBData (FacebookManager.FBData data)
	{
		ApplicationLevelsSettings.Instance.levelSetNormal.FBApply (data.levelInfo);
		ApplicationLevelsSettings.Instance.levelSetCross.FBApply (data.levelCrossyInfo);
		PointsManager.Instance.Points = Math.Max (data.points, PointsManager.Instance.Points);
		// The remote diploma is taken only when its index is higher, and progress inside it then
		// restarts with WordsCurrent 0 and IsFirstFull true.
		if (data.diplomaIndex > DiplomaManager.Instance.Index) {
			DiplomaManager.Instance.Index = data.diplomaIndex;
			DiplomaManager.Instance.WordsCurrent = 0;
			DiplomaManager.Instance.IsFirstFull = true;
		}
		RateUsManager.Instance.consumed |= data.rateUsConsumed;
		ShareManager.Instance.consumedCount = Math.Max (data.shareConsumedCount, ShareManager.Instance.consumedCount);
		TutorialManager.Instance.TurnOff ();
		// Index 0 is read without a check, so at least one cross-promotion entry must exist; it is
		// marked consumed and hidden according to its own hideWhenConsumed.
		var cpc = ApplicationLiveXmlSettings.Instance.crossPromotionConfig [0];
		cpc.consumed = true;
		cpc.hided = cpc.hideWhenConsumed;
		ApplicationLiveXmlSettings.Instance.crossPromotionConfig [0] = cpc;
		//Load quests
		if (QuestManager.Instance.Quests != null) {
			for (int i = 0; i < QuestManager.Instance.Quests.Count; i++) {
				int localValue = QuestManager.Instance.Quests [i].value;
				int remoteValue = (data.quests == null) ? 0 : (i >= data.quests.Count) ? 0 : data.quests [i].value;
				int localAwarded = QuestManager.Instance.Quests [i].awarded;
				int remoteAwarded = (data.quests == null) ? 0 : (i >= data.quests.Count) ? 0 : data.quests [i].awarded;
				int mergedValue = 0;
				int mergedAwarded = 0;
				if (localAwarded > remoteAwarded) {
					mergedAwarded = localAwarded;
					mergedValue = localValue;
				} else if (remoteAwarded > localAwarded) {
					mergedAwarded = remoteAwarded;
					// HighTwentyFives quests get value 0 whenever the remote side wins or ties on
					// awarded; other quests follow the updateFBData rule.
					if (QuestManager.Instance.Quests [i].type == QuestManager.QuestType.HighTwentyFives) {
						mergedValue = 0;
					} else {
						mergedValue = remoteValue;
					}
				} else {
					mergedAwarded = localAwarded;
					if (QuestManager.Instance.Quests [i].type == QuestManager.QuestType.HighTwentyFives) {
						mergedValue = 0;
					} else {
						mergedValue = Math.Max (localValue, remoteValue);
					}
				}
				QuestManager.Instance.Quests [i].value = mergedValue;
				QuestManager.Instance.Quests [i].awarded = mergedAwarded;
			}
		}
		// Save() only sets the deferred flag here, so the file is written on a later Update once
		// loading has completed.
		Save ();
		ApplicationLevelsSettings.Instance.levelSetNormal.SaveAll ();
		ApplicationLevelsSettings.Instance.levelSetCross.SaveAll ();
	}


	#endregion

	public void Load ()
	{
		// Start values from live config come first, so a missing file or one without these fields
		// leaves the configured starting points and coins.
		PointsManager.Instance.Points = ApplicationLiveXmlSettings.Instance.pointsValueConfig.start;
		CoinsManager.Instance.Coins = ApplicationLiveXmlSettings.Instance.coinsValueConfig.start;
		if (System.IO.File.Exists (ApplicationSettingsFileName)) {
			System.IO.FileStream stream = System.IO.File.Open (ApplicationSettingsFileName, System.IO.FileMode.Open);
			System.IO.BinaryReader br = new System.IO.BinaryReader (stream);
			try {
				Load (br);
			} catch (System.IO.EndOfStreamException) {
				// A file cut short keeps the fields read so far, as an older format does.
			} finally {
				br.Close ();
				stream.Close ();
			}
			// Any existing file clears firstSession, even one that stopped early.
			applicationSettings.firstSession = false;
		} else {
			applicationSettings.firstSession = true;
		}
		// These checks run after the file has been read, or found missing, so they see the loaded
		// values.
		DiplomaManager.Instance.Check ();
		AdsManager.Instance.CheckOfferWallCoins ();
		PopQuizManager.Instance.Check (MenuWindow.Instance, "PopQuizUpdate");
		if (ApplicationSettings.Instance.deploymentSettings.debug) {
			ApplicationLevelsSettings.Instance.levelSetCross.ValideCrossyLevels ();
		}
		QuestManager.Instance.Check ();
	}

	public static long GetEpochTime ()
	{ 
		// Whole seconds since the Unix epoch in UTC; the cast to long drops the fraction, so 12.9
		// s gives 12.
		var origin = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		var diff = (long)(DateTime.UtcNow - origin).TotalSeconds;
		return diff;
	}
}
