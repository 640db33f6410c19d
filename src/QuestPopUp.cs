/*
 * Lists the quests in a scroll view each time it opens. It refreshes quest state through
 * QuestManager, replaces all item objects with new ones from the prefab, then lays out only the
 * active ones. BackButton closes it and updates the menu's quest button.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class QuestPopUp : CommonPopUp<QuestPopUp> {
    public GameObject		content;
    public ScrollRect		scrollRect;
    public Text			conferenceText;
    public Image		backFrame;
    public Image		backFrameInside;

    public GameObject		scrollContent;
    public GameObject		levelItemPanel;
    public CommonButton[]	buttons;

    public QuestItem		questItemPrefab;

    public QuestPopUp() {}

    private void	Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            BackButton();
        }
    }

    public void	ShowPopUp(float aDelay = 0f) {
        base.ShowPopUp(aDelay);

        // The ready, active and priority checks run before the items are built, because Setup
        // reads isActive and GetActiveCount.
        QuestManager.Instance.CheckReady();
        QuestManager.Instance.CheckActive();
        QuestManager.Instance.CheckPriority();

        conferenceText.text = LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_QUEST_MENU_TITLE); // QUEST WINDOW

        scrollRect.verticalNormalizedPosition = 1f;

        // Cleanup
        foreach (Transform child in content.transform) {
            // Destroy takes effect only at the end of the frame. Deactivating first keeps the old
            // items out of Setup's GetComponentsInChildren, which skips inactive objects.
            child.gameObject.SetActive(false);
            Destroy(child.gameObject);
        }

        // Create items
        for (int i = 0; i < QuestManager.Instance.Quests.Count; i++) {
            QuestItem questItem = GameObject.Instantiate(questItemPrefab, content.transform);
            questItem.Set(QuestManager.Instance.Quests[i]);
            questItem.Reset();
        }
        Setup();

        // The top position is set again 0.1 s later, after the rebuilt content has had a frame to
        // resize.
        StartCoroutine(ScrollReset());
    }
    public IEnumerator ScrollReset() {
        yield return new WaitForSeconds(0.1f);
        scrollRect.verticalNormalizedPosition = 1f;
    }

    public void	Setup() {
        // The content height is the active count times the item height, plus 10 for 5 units of
        // padding above and below.
        float height = QuestManager.Instance.GetActiveCount() * QuestItem.LEVEL_ITEM_HEIGHT + 10f; // padding
        scrollContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, height);

        int	activeCount = 0;
        QuestItem[] items = content.transform.GetComponentsInChildren<QuestItem>();
        for (int i = 0; i < items.Length; i++) {
            if (items[i].Quest.isActive) {
                items[i].gameObject.SetActive(true);
                // Items are centred in their slots below the top padding. With an item height of
                // 100, the second active item (activeCount 1) sits at -100 - 50 - 5 = -155.
                items[i].transform.localPosition = new Vector2(0f, -activeCount * QuestItem.LEVEL_ITEM_HEIGHT - QuestItem.LEVEL_ITEM_HEIGHT / 2f - 5f);
                activeCount++;
            }
            else {
                items[i].gameObject.SetActive(false);
            }
        }
    }

    public void	BackButton() {
        QuestPopUp.Instance.HidePopUp(0f);
        MenuWindow.Instance.QuestButtonUpdate(0f);
    }
}
