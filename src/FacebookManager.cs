/*
 * Keeps a player's progress in step with a remote sync server through a Facebook login. A Facebook
 * access token is traded for a server token pair, and that pair authorizes the GET and POST calls
 * on the user's data. The data travels as a Base64 string of the binary layout that FBSave writes
 * and FBLoad reads. Each network step runs as a coroutine and starts the next one by passing a
 * method name to Invoke, so those strings must match method names in this class. Each chain ends
 * in FBSynchroLog with finish set, which runs the caller's callback stored by FBSynchro once and
 * then clears it.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using System.Collections.Generic;
using System.IO;
using UnityEngine.Networking;
using System;

public class FacebookManager : ELSingleton<FacebookManager>
{
    /// <summary>
    /// Running text log, kept only outside Live; StageDebug sends it by mail.
    /// </summary>
    private string fbLog = string.Empty;

    [HideInInspector]
    public string lastError;

    #region Local
	[Serializable]
	public class LoginResponse {
        public string token;
        public string refresh_token;
    }
	/// <summary>
	/// Snapshot of synced progress, moved between ApplicationSettings and the server.
	/// </summary>
	public struct FBData {
		public struct FBQuest {
			public int value;
			public int awarded;
		}
		public LevelInfo levelInfo;
		public LevelInfo levelCrossyInfo;
		public int points;
		public int diplomaIndex;
		public bool rateUsConsumed;
		public int shareConsumedCount;
		/// <summary>
		/// Stays null when the loaded data has a marker below 102. FBSave writes a count of 0 for
		/// null, so a round trip turns it into an empty list.
		/// </summary>
		public List<FBQuest> quests;
	}
	private LoginResponse loginResponse = null;
    /// <summary>
    /// Object and method called by name when a FBSynchro chain finishes. Both are cleared after the
    /// call, so the callback runs at most once.
    /// </summary>
    private MonoBehaviour finishInvoke = null;
    private string finishInvokeMethod = null;
    /// <summary>
    /// Method on this object that is invoked by name once server tokens are obtained.
    /// </summary>
    private string fbGetTokensInvoke = null;
    /// <summary>
    /// Method on this object that is invoked by name after a token refresh succeeds, to retry the
    /// step that got a 401.
    /// </summary>
    private string fBSynchroTokenRefreshInvoke = null;
    /// <summary>
    /// Last data handed to FBUpdate, kept so the parameterless FBUpdate can resend it after a
    /// refresh.
    /// </summary>
    private FBData fbUpdateData;
	private Dictionary<string, object> FBUserDetails;
    #endregion

    /// <summary>
    /// Writes an Int32 format marker of 102, then the fields in a fixed order that FBLoad must read
    /// back the same way. Most fields are cast to short, so values outside -32768..32767 do not
    /// survive the round trip. Quests are written as a short count followed by value and awarded
    /// pairs.
    /// </summary>
    public void FBSave(BinaryWriter bw, FBData data) {
		bw.Write(102);
		bw.Write((short) data.levelInfo.currentWorld);
        bw.Write((short) data.levelInfo.currentLevelPack);
        bw.Write((short) data.levelInfo.currentLevel);
		bw.Write(data.points);
		bw.Write(data.diplomaIndex);
		bw.Write(data.rateUsConsumed);
		bw.Write((short) data.shareConsumedCount);
		bw.Write((short) data.levelCrossyInfo.currentWorld);
		bw.Write((short) data.levelCrossyInfo.currentLevelPack);
		bw.Write((short) data.levelCrossyInfo.currentLevel);
		if (data.quests != null) {
			bw.Write((short)data.quests.Count);
			for(int i = 0 ; i < data.quests.Count ; ++i) {
                bw.Write((short) data.quests[i].value);
				bw.Write((short) data.quests[i].awarded);
            }
		} else {
			bw.Write((short)0);
		}
	}

	/// <summary>
	/// Reads fields gated by the format marker, so older payloads still load. Below 100 the main
	/// fields stay zero; below 101 the second level info defaults to world 0, pack 0, level -1;
	/// below 102 quests stays null. For example, a payload marked 101 fills both level infos and
	/// leaves quests null.
	/// </summary>
	public FBData FBLoad(BinaryReader br) {
		FBData result = new FBData();
		int version = br.ReadInt32();
		if (version >= 100) {
			result.levelInfo.currentWorld = br.ReadInt16();
			result.levelInfo.currentLevelPack = br.ReadInt16();
			result.levelInfo.currentLevel = br.ReadInt16();
			result.points = br.ReadInt32();
			result.diplomaIndex = br.ReadInt32();
			result.rateUsConsumed = br.ReadBoolean();
			result.shareConsumedCount = br.ReadInt16();
		}
		if (version >= 101) {
			result.levelCrossyInfo.currentWorld = br.ReadInt16();
			result.levelCrossyInfo.currentLevelPack = br.ReadInt16();
			result.levelCrossyInfo.currentLevel = br.ReadInt16();
		} else {
			result.levelCrossyInfo.currentWorld = 0;
			result.levelCrossyInfo.currentLevelPack = 0;
			result.levelCrossyInfo.currentLevel = -1;
		}
		if (version >= 102) {
			int count = br.ReadInt16();
			result.quests = new List<FBData.FBQuest>();
			for(int i = 0 ; i < count ; ++i) {
				int value = br.ReadInt16(); 
                int awarded = br.ReadInt16();
                result.quests.Add(new FBData.FBQuest { value = value, awarded = awarded });
			}
		}
		return result;
	}

	#region Login
    /// <summary>
    /// Initializes the SDK on first use, or only reports app activation when it is already
    /// initialized.
    /// </summary>
    private void Awake() {
        if (!FB.IsInitialized) {
            FB.Init(InitCallback, OnHideUnity);
        } else {
            FB.ActivateApp();
        }
    }

    private void InitCallback() {
        if (FB.IsInitialized) {
            FB.ActivateApp();
        }
        else {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Pauses game time while the SDK's UI hides the game and resumes it when the game is shown
    /// again.
    /// </summary>
    private void OnHideUnity(bool isGameShown) {
        if (!isGameShown) {
            Time.timeScale = 0;
        }
        else {
            Time.timeScale = 1;
        }
    }
    #endregion

    #region Manager
    /// <summary>
    /// Common end point for each step: it logs the message, records or clears lastError, and when
    /// finish is set runs the stored completion callback.
    /// </summary>
    public void FBSynchroLog(string msg, bool finish, bool error) {
        Debug.Log("FacebookManager: " + msg);
		if(ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment != DeploymentEnviroment.Live) {
            fbLog = fbLog + msg + "\n";
		}
        lastError = error ? msg : null;
        if(finish && finishInvoke != null && finishInvokeMethod != null) {
            finishInvoke.Invoke(finishInvokeMethod, 0f);
            finishInvoke = null;
            finishInvokeMethod = null;
        }
    }

    /// <summary>
    /// init decides whether a login dialog may be shown. With init false only an existing session
    /// is used, and a logged-out user ends the chain with an error.
    /// </summary>
    public void FBGetTokens(string fbGetTokensInvoke, bool init) {
        this.fbGetTokensInvoke = fbGetTokensInvoke;
        if (!FB.IsInitialized) {
            FBSynchroLog("Failed to Initialize the Facebook SDK", true, true);
        } else {
            if (FB.IsLoggedIn) {
                FBGetTokens1();
            } else if(init) {
                var permissions = new List<string>() { "public_profile", "email" };
                FB.LogInWithReadPermissions(permissions, FBGetTokensAuthCallback);
            } else {
                FBSynchroLog("User is not logged in", true, true);
            }
        }
    }

    private void FBGetTokensAuthCallback(ILoginResult result) {
        if (FB.IsLoggedIn) {
            FBGetTokens1();
        } else {
            FBSynchroLog("User cancelled login", true, true);
        }
    }

    public void FBGetTokens1() {
        StartCoroutine(FBGetTokens1Request());
    }

    // exchanges the Facebook access token for the sync server tokens
    private IEnumerator FBGetTokens1Request() {
		AccessToken accessToken = Facebook.Unity.AccessToken.CurrentAccessToken;
        WWWForm form = new WWWForm();
        form.AddField("token",  accessToken.TokenString);
        UnityWebRequest www = UnityWebRequest.Post(ELSingleton<ApplicationSettings>.Instance.deploymentSettings.fbSync + "/login/facebook", form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();

		if (www.isNetworkError || www.isHttpError) {
            if(ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment == DeploymentEnviroment.Live) {
                FBSynchroLog(www.error + "(" + www.responseCode + ")", true, true);
            } else {
                FBSynchroLog(www.url + " " + www.error + "(" + www.responseCode + ")", true, true);
            }
		}
		else {
            // A successful response is parsed into the token pair. The chain continues with the
            // stored method name only when both tokens are present.
            loginResponse = JsonUtility.FromJson<LoginResponse>(www.downloadHandler.text);
            if (loginResponse == null || loginResponse.token == null || loginResponse.refresh_token == null)
            {
                FBSynchroLog("Word U login failed", true, true);
            }
            else if(fbGetTokensInvoke != null) {
                Invoke(fbGetTokensInvoke, 0f);
            }
        }
        www.Dispose();
	}
    #endregion

    /// <summary>
    /// Entry point for a full restore. It stores the completion callback, then gets tokens (a login
    /// dialog is allowed) before FBSynchro1, or calls FBSynchro1 directly when tokens already
    /// exist.
    /// </summary>
    public void FBSynchro(MonoBehaviour finishInvoke, string finishInvokeMethod)
    {
        this.finishInvoke = finishInvoke;
        this.finishInvokeMethod = finishInvokeMethod;
        if (loginResponse == null || loginResponse.token == null || loginResponse.refresh_token == null) {
            FBGetTokens("FBSynchro1", true);
        }
        else {
            FBSynchro1();
        }
    }

    public void FBSynchro1()
    {
        StartCoroutine(FBSynchro1Request());
    }

    // Updates the Current ELSingleton<ApplicationSettings>.Instance from server
    private IEnumerator FBSynchro1Request()
    {
        UnityWebRequest www = UnityWebRequest.Get(ELSingleton<ApplicationSettings>.Instance.deploymentSettings.fbSync + "/user/me/data");
        www.SetRequestHeader("Authorization", string.Format("Bearer {0}", loginResponse.token));
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();

        // A 401 refreshes the token and then retries this request by name. Other failures end the
        // chain with the error, and outside Live the URL is added to the message.
        if (www.isNetworkError || www.isHttpError)
        {
            if(www.responseCode == 404) {
                // data not located on server - just transfer the data
                FBUpdate(ELSingleton<ApplicationSettings>.Instance.getFBData());
            } else if (www.responseCode == 401) {
                FBSynchroTokenRefresh("FBSynchro1");
            } else if (ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment == DeploymentEnviroment.Live) {
                FBSynchroLog(www.error + "(" + www.responseCode + ")", true, true);
            } else {
                FBSynchroLog(www.url + " " + www.error + "(" + www.responseCode + ")", true, true);
            }
        }
        else
        {
            FBSynchroLog("Word U restore complete", false, false);
            FBSynchroLog(www.downloadHandler.text, false, false);
            // The server data replaces local state through applyFBData, and the local data that
            // results is then uploaded, so the server ends up matching the device.
            byte[] bms = Convert.FromBase64String(www.downloadHandler.text);
            BinaryReader br = new BinaryReader(new MemoryStream(bms));
            ELSingleton<ApplicationSettings>.Instance.applyFBData(FBLoad(br));
            br.Close();
            FBUpdate(ELSingleton<ApplicationSettings>.Instance.getFBData());
        }
        www.Dispose();
    }

    // refresh the user token
    public void FBSynchroTokenRefresh(string invokedAfterRefresh) {
        // The name must match a parameterless method of this class, or Invoke will not find it.
        fBSynchroTokenRefreshInvoke = invokedAfterRefresh;
        StartCoroutine(FBSynchroTokenRefreshRequest());
    }

    /// <summary>
    /// Posts a refresh-token grant and replaces loginResponse with the new pair. On success it
    /// invokes the stored method to retry the step that failed.
    /// </summary>
    private IEnumerator FBSynchroTokenRefreshRequest() {
		AccessToken accessToken = Facebook.Unity.AccessToken.CurrentAccessToken;
        WWWForm form = new WWWForm();
        form.AddField("client_id",  accessToken.UserId);
        form.AddField("response_type",  "token");
        form.AddField("refresh_token",  loginResponse.refresh_token);
        form.AddField("grant_type",  "refresh_token");
        UnityWebRequest www = UnityWebRequest.Post(ELSingleton<ApplicationSettings>.Instance.deploymentSettings.fbSync + "/oauth/token", form);
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError) {
            if (ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment == DeploymentEnviroment.Live) {
                FBSynchroLog(www.error + "(" + www.responseCode + ")", true, true);
            } else {
                FBSynchroLog(www.url + " " + www.error + "(" + www.responseCode + ")", true, true);
            }
        }
        else {
            loginResponse = JsonUtility.FromJson<LoginResponse>(www.downloadHandler.text);
            if (loginResponse == null || loginResponse.token == null || loginResponse.refresh_token == null)
            {
                FBSynchroLog("Word U login failed", true, true);
            }
            else if (fBSynchroTokenRefreshInvoke != null) {
                Invoke(fBSynchroTokenRefreshInvoke, 0f);
            }
        }
        www.Dispose();
    }

    public void FBUpdate(FBData data) {
        // Uploads only when the SDK session and both server tokens exist; otherwise the chain ends
        // with an error.
        if (FB.IsInitialized && FB.IsLoggedIn && loginResponse != null && loginResponse.token != null && loginResponse.refresh_token != null) {
            fbUpdateData = data;
            StartCoroutine(FBUpdateRequest());
        }
        else {
            FBSynchroLog("Word U login failed", true, true);
        }
    }

    /// <summary>
    /// Invoked after a refresh, so it resends the data kept from the last call.
    /// </summary>
    public void FBUpdate() {
        FBUpdate(fbUpdateData);
    }

    private IEnumerator FBUpdateRequest() {
        MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(ms);
        FBSave(bw, fbUpdateData);
		bw.Flush();
        byte[] bms = ms.ToArray();
        string bmsStr = Convert.ToBase64String(bms);
        FBSynchroLog(bmsStr, false, false);
        bw.Close();
        WWWForm form = new WWWForm();
		form.AddField("data",  bmsStr);
        // check is the SHA-256 hex of the Base64 payload, a space and the current bearer token, so
        // its value changes whenever the token is refreshed.
        form.AddField("check",  getHashSha256(bmsStr + " " + loginResponse.token));
        UnityWebRequest www = UnityWebRequest.Post(ELSingleton<ApplicationSettings>.Instance.deploymentSettings.fbSync + "/user/me/data", form);
        www.SetRequestHeader("Authorization", string.Format("Bearer {0}", loginResponse.token));
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            // A 401 refreshes the token and then invokes FBUpdate again with the same stored data.
            if (www.responseCode == 401)
            {
                FBSynchroTokenRefresh("FBUpdate");
            }
            else if(ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment == DeploymentEnviroment.Live)
            {
                FBSynchroLog(www.error + "(" + www.responseCode + ")", true, true);
            } else {
                FBSynchroLog(www.url + " " + www.error + "(" + www.responseCode + ")", true, true);
            }
        }
        else
        {
            // Success finishes the chain and may then send the user's profile once.
            FBSynchroLog("Word U store complete", true, false);
            LogFBEmail();
        }
        www.Dispose();
    }

    /// <summary>
    /// Works like FBSynchro but never shows a login dialog and does not replace the stored
    /// completion callback. Without tokens and without a session it ends with an error.
    /// </summary>
    public void FBSynchoAndUpdate() {
        if (loginResponse == null || loginResponse.token == null || loginResponse.refresh_token == null)
        {
            FBGetTokens("FBSynchoAndUpdate1", false);
        }
        else {
            FBSynchoAndUpdate1();
        }
    }

    public void FBSynchoAndUpdate1() {
        StartCoroutine(FBSynchoAndUpdate1Request());
    }

    private IEnumerator FBSynchoAndUpdate1Request() {
        UnityWebRequest www = UnityWebRequest.Get(ELSingleton<ApplicationSettings>.Instance.deploymentSettings.fbSync + "/user/me/data");
        www.SetRequestHeader("Authorization", string.Format("Bearer {0}", loginResponse.token));
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            if (www.responseCode == 404) {
                // data not located on server - just transfer the data
                FBUpdate(ELSingleton<ApplicationSettings>.Instance.getFBData());
            } else if (www.responseCode == 401) {
                FBSynchroTokenRefresh("FBSynchoAndUpdate1");
            } else if (ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment == DeploymentEnviroment.Live) {
                FBSynchroLog(www.error + "(" + www.responseCode + ")", true, true);
            } else {
                FBSynchroLog(www.url + " " + www.error + "(" + www.responseCode + ")", true, true);
            }
        }
        else
        {
            FBSynchroLog("Word U restore complete", false, false);
            FBSynchroLog(www.downloadHandler.text, false, false);
            byte[] bms = Convert.FromBase64String(www.downloadHandler.text);
			BinaryReader br = new BinaryReader(new MemoryStream(bms));
			FBData data = FBLoad(br);
            br.Close();
            // Unlike FBSynchro1Request, the downloaded data goes through updateFBData, and the
            // value it returns is uploaded instead of replacing local state.
            data = ELSingleton<ApplicationSettings>.Instance.updateFBData(data);
            FBUpdate(data);
            LogFBEmail();
        }
        www.Dispose();
    }

    /// <summary>
    /// Returns lowercase hex with two characters per byte, which is 64 characters for the 32-byte
    /// digest.
    /// </summary>
    private string getHashSha256(string text)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
        System.Security.Cryptography.SHA256Managed sha256 = new System.Security.Cryptography.SHA256Managed();
        byte[] hash = sha256.ComputeHash(bytes);
        string hashString = string.Empty;
        foreach (byte x in hash)
        {
            hashString += string.Format("{0:x2}", x);
        }
        return hashString;
    }

    /// <summary>
    /// Clearing loginResponse makes the next sync request fresh server tokens.
    /// </summary>
    public void FBDisconnect() {
        if (FB.IsInitialized && FB.IsLoggedIn) {
            FB.LogOut();
            loginResponse = null;
        }
    }

    /// <summary>
    /// Appends the current user id and token to fbLog. Outside Live it also opens a mail draft
    /// whose body is the URL-escaped log.
    /// </summary>
    public void StageDebug()
    {
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
			AccessToken accessToken = Facebook.Unity.AccessToken.CurrentAccessToken;
            fbLog += string.Format("\nFB: {0} {1}\n", accessToken.UserId, accessToken.TokenString);
        }
		if (ELSingleton<ApplicationSettings>.Instance.deploymentEnviroment != DeploymentEnviroment.Live)
        {
            Application.OpenURL(string.Format("mailto:?subject=WordU&body={0}", WWW.EscapeURL(fbLog)));
        }
	}

    public void LogEvent(string eventName) {
        FB.LogAppEvent(eventName);
    }

	/// <summary>
	/// Runs only while the LogFBEmail preference is 0. The preference is set to 1 only after the
	/// profile post succeeds, so a failure is retried after a later upload.
	/// </summary>
	void LogFBEmail() {
        if(PlayerPrefs.GetInt("LogFBEmail") == 0) {
            FB.API("/me?fields=name,email", HttpMethod.GET, FetchProfileCallback, new Dictionary<string, string>());
        }
	}

	/// <summary>
	/// Continues only when the Graph result has both name and email. The dictionary is kept in
	/// FBUserDetails for the post that follows.
	/// </summary>
	void FetchProfileCallback(IGraphResult result) {
        Debug.Log(result.RawResult);
		FBUserDetails = (Dictionary<string, object>) result.ResultDictionary;
		if(FBUserDetails != null && FBUserDetails.ContainsKey("name") && FBUserDetails.ContainsKey("email")) {
			StartCoroutine(LogFBEmailCall());
		}
	}

    /// <summary>
    /// Posts the avatar URL, name and email to the server with the bearer token. A failed post does
    /// nothing except leave the flag unset.
    /// </summary>
    IEnumerator LogFBEmailCall() {
        WWWForm form = new WWWForm();
		form.AddField("avatar",  "http://graph.facebook.com/" + FBUserDetails["id"] + "/picture");
		form.AddField("name",  "" + FBUserDetails["name"]);
		form.AddField("email",  "" + FBUserDetails["email"]);
		UnityWebRequest www = UnityWebRequest.Post(ELSingleton<ApplicationSettings>.Instance.deploymentSettings.fbSync + "/user/me", form);
        www.SetRequestHeader("Authorization", string.Format("Bearer {0}", loginResponse.token));
        www.chunkedTransfer = false;
        yield return www.SendWebRequest();
		if (www.isNetworkError || www.isHttpError)
        {
		}
		else
        {
            PlayerPrefs.SetInt("LogFBEmail", 1);
        }
        www.Dispose();
	}
}
