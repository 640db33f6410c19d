/*
 * Drives a login popup: ConnectButton shows a loading indicator and starts a sync through
 * FacebookManager, naming FBDataSyncFinishInvoke as the callback. When the callback runs, the
 * popup closes and reports an error or records the connection for analytics and quests. It then
 * refreshes the menu and quest state in either case.
 */
using UnityEngine;

public class FBPopUp : CommonPopUp<FBPopUp> {

    public GameObject	loading;

    public FBPopUp() {}

    /// <summary>
    /// The loading indicator is cleared so a reopened popup never starts spinning, and the base is
    /// shown without delay whatever aDelay holds.
    /// </summary>
    public void	ShowPopUp(float aDelay = 0f) {
        loading.SetActive(false);
        base.ShowPopUp(0f);
    }

    private void	Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            HidePopUp(0f);
        }
    }

    public void ExitButton() {
        HidePopUp(0f);
    }

    public void ConnectButton() {
        loading.SetActive(true);
        FacebookManager.Instance.FBSynchro(this, "FBDataSyncFinishInvoke");
    }

    /// <summary>
    /// lastError decides between the error message and the success bookkeeping, but the refresh
    /// after it runs either way.
    /// </summary>
    public void	FBDataSyncFinishInvoke() {
        loading.SetActive(false);
        HidePopUp(0f);
        if (FacebookManager.Instance.lastError != null) {
            MessagePopUp.Instance.ShowPopUp(FacebookManager.Instance.lastError, null, 0.5f);
        } else {
            AnalyticsManager.Instance.Event("af_FB_Connect", null);
            FacebookManager.Instance.LogEvent("af_FB_Connect");
            QuestManager.Instance.Increase(QuestManager.QuestType.SocialButterfly, 1);
        }
        MenuWindow.Instance.FBUpdate(false);
        QuestManager.Instance.CheckReady();
        QuestManager.Instance.CheckActive();
        QuestManager.Instance.CheckPriority();
        MenuWindow.Instance.QuestButtonUpdate(0f);

        LevelInfo topLevel = ApplicationLevelsSettings.Instance.levelSetNormal.GetTopLevel();
        // Notifications are registered only once the top level has moved past world 0 or level
        // pack 0.
        if (topLevel.currentWorld > 0 || 
            topLevel.currentLevelPack > 0) {
            NotificationsManager.Instance.RegisterNotifications();
        }
    }
}
