/*
 * Positions and animates a tutorial overlay: a body holding a pointing hand and a message box,
 * placed around a screen point for each TutorialManager.TutorialType. ShowPopUp lays out the
 * overlay, fills the localized title and message, stores its flags and shows the window. After
 * aDelay it triggers the Animator's Show state with the IsSwipe, IsAlphabet and IsAlphabet2 bools.
 * ClickWord and UnclickWord press or release the game control chosen by TutorialManager's current
 * type. LineReset and LineSetPosition drive a StumpLine that Update keeps on the hand during plain
 * swipes, and EnableCancel lets a pointer press cancel. Hiding goes through HideWindow, which also
 * clears TutorialManager.IsWorking.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class TutorialPopUp : ELWindow<TutorialPopUp>, IPointerDownHandler {
    /// <summary>
    /// Layout is in canvas units; BORDER_SIZE is the usable width and MESSAGE_BOX_SIZE is the
    /// message box width used by the Dictionary clamp.
    /// </summary>
    private static float BORDER_SIZE = 640;
    private static float MESSAGE_BOX_SIZE = 450;
    /// <summary>
    /// Has no initializer, so it stays 0 and swipe and alphabet messages sit at x 160.
    /// </summary>
    private static float MESSAGE_SWIPE_POS_X;
    private static float MESSAGE_NORMAL_OFFSET_X = 180;
    private static float MESSAGE_NORMAL_POS_Y = 140;
    /// <summary>
    /// Base y for swipe-style messages, lowered by 40, 100 or 190 depending on the layout.
    /// </summary>
    private static float MESSAGE_SWIPE_POS_Y = 405;
    /// <summary>
    /// body is placed at or offset from the hand point, messagePod is offset from it, and handPod's
    /// x scale mirrors the hand.
    /// </summary>
    public GameObject body;
    public GameObject messagePod;
    public GameObject handPod;
    public GameObject hand;
    public StumpLine line;
    /// <summary>
    /// Its raycastTarget follows isTapAnywhereToCancel from ShowPopUp.
    /// </summary>
    public Image tap;
    public Text title;
    public Text message;

    /// <summary>
    /// The word passed to ShowPopUp; ClickWord and UnclickWord hand it to the board for the
    /// Dictionary tutorial.
    /// </summary>
    private string word;
    /// <summary>
    /// isSwipe, isAlphabet and isAlphabet2 are written by every ShowPopUp branch and copied into
    /// the Animator bools. Update uses them to allow line tracking only for the plain swipe.
    /// </summary>
    private bool isSwipe;
    private bool isAlphabet;
    private bool isAlphabet2;
    /// <summary>
    /// False from ShowPopUp until EnableCancel runs, so early presses cannot cancel.
    /// </summary>
    private bool isCancelAvailable;
    /// <summary>
    /// Set by LineSetPosition, and cleared by LineReset and ShowPopUp.
    /// </summary>
    private bool isLineUpdate;
    
#region UNITY
    void Update()
    {
        // Only the plain swipe (isSwipe without either alphabet flag) follows the hand, and only
        // after LineSetPosition has turned tracking on.
        if(this.isSwipe && !this.isAlphabet && !this.isAlphabet2 && isLineUpdate)
        {
            // 0.2 world units above the hand, the same point LineSetPosition uses, with z forced
            // to 0.
            Vector3 pos = new Vector3(hand.transform.position.x, hand.transform.position.y + 0.2f, 0);
            this.line.UpdatePosition(pos);
        }
    }
#endregion

#region Tap Event
    public void OnPointerDown(PointerEventData eventData)
    {
        // Cancellation goes through TutorialManager rather than hiding here, and presses are
        // ignored until EnableCancel runs.
        if(this.isCancelAvailable)
        {
            ELSingleton<TutorialManager>.Instance.Cancel();
        }
    }
#endregion

#region Action
    public void ShowPopUp(TutorialManager.TutorialType aType, Vector2 aHandPosition, string aWord, bool isTapAnywhereToCancel, float aDelay = 0)
    {
        // Clears any line left from a previous tutorial before the new layout.
        this.line.Reset();

        if(aType == TutorialManager.TutorialType.Swipe)
        {
            // Swipe offsets the body 160 left and 100 up from the hand point.
            this.body.transform.localPosition = new Vector3(aHandPosition.x - 160, aHandPosition.y + 100, 0);
            this.title.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_SWIPE_TITLE);
            this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_SWIPE_MESSAGE);
            // On IsIPhoneX the message sits at y 365 instead of 305; x is 160 in both cases.
            if(ELSingleton<CanvasScreenAutoFix>.Instance.IsIPhoneX) {
                this.messagePod.transform.localPosition = new Vector3(MESSAGE_SWIPE_POS_X + 160, MESSAGE_SWIPE_POS_Y - 40, 0);
            } else {
                this.messagePod.transform.localPosition = new Vector3(MESSAGE_SWIPE_POS_X + 160, MESSAGE_SWIPE_POS_Y - 100, 0);
            }
            // An x scale of 1 keeps the hand unmirrored. Shuffle, Diploma and RewardedVideoHint
            // use -1 and put the message on the left at -180.
            this.handPod.transform.localScale = new Vector3(1, handPod.transform.localScale.y, handPod.transform.localScale.z);
            this.isSwipe = true;
            this.isAlphabet = false;
            this.isAlphabet2 = false;
        } else if(aType == TutorialManager.TutorialType.Inspire)
        {
            this.body.transform.localPosition = new Vector3(aHandPosition.x, aHandPosition.y, 0);
            this.title.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_INSPIRE_TITLE);
            this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_INSPIRE_MESSAGE);
            this.messagePod.transform.localPosition = new Vector3(MESSAGE_NORMAL_OFFSET_X, MESSAGE_NORMAL_POS_Y, 0);
            this.handPod.transform.localScale = new Vector3(1, handPod.transform.localScale.y, handPod.transform.localScale.z);
            this.isSwipe = false;
            this.isAlphabet = false;
            this.isAlphabet2 = false;
        } else if(aType == TutorialManager.TutorialType.Shuffle)
        {
            this.body.transform.localPosition = new Vector3(aHandPosition.x, aHandPosition.y, 0);
            this.title.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_SHUFFLE_TITLE);
            this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_SHUFFLE_MESSAGE);
            this.messagePod.transform.localPosition = new Vector3(-MESSAGE_NORMAL_OFFSET_X, MESSAGE_NORMAL_POS_Y, 0);
            this.handPod.transform.localScale = new Vector3(-1, handPod.transform.localScale.y, handPod.transform.localScale.z);
            this.isSwipe = false;
            this.isAlphabet = false;
            this.isAlphabet2 = false;
        } else if(aType == TutorialManager.TutorialType.Diploma)
        {
            this.body.transform.localPosition = new Vector3(aHandPosition.x - 50, aHandPosition.y + 50, 0);
            this.title.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_DIPLOMA_TITLE);
            this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_DIPLOMA_MESSAGE);
            this.messagePod.transform.localPosition = new Vector3(-MESSAGE_NORMAL_OFFSET_X, MESSAGE_NORMAL_POS_Y, 0);
            this.handPod.transform.localScale = new Vector3(-1, handPod.transform.localScale.y, handPod.transform.localScale.z);
            this.isSwipe = false;
            this.isAlphabet = false;
            this.isAlphabet2 = false;
        } else if(aType == TutorialManager.TutorialType.Dictionary)
        {
            this.body.transform.localPosition = new Vector3(aHandPosition.x, aHandPosition.y, 0);
            this.title.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_DICTIONARY_TITLE);
            this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_DICTIONARY_MESSAGE);
            // Keeps the current x for now; the clamp below replaces it.
            this.messagePod.transform.localPosition = new Vector3(this.messagePod.transform.localPosition.x, MESSAGE_NORMAL_POS_Y, 0);
            this.handPod.transform.localScale = new Vector3(1, handPod.transform.localScale.y, handPod.transform.localScale.z);
            this.isSwipe = false;
            this.isAlphabet = false;
            this.isAlphabet2 = false;

            // Keeps the 450-wide box within ±320, given the hand x. For hand x 200, 200+225 > 320,
            // so the offset is 320-225-1-200 = -106 and the box centers at 94 with its right edge
            // at 319. Hand x -200 gives +106 mirrored. A hand x from -95 to 95 centers the box at
            // 0.
            if(aHandPosition.x + MESSAGE_BOX_SIZE / 2 > BORDER_SIZE / 2)
            {
                this.messagePod.transform.localPosition = new Vector3(BORDER_SIZE / 2 - MESSAGE_BOX_SIZE / 2 - 1 - aHandPosition.x, this.messagePod.transform.localPosition.y, 0);
            }
            else if(aHandPosition.x - MESSAGE_BOX_SIZE / 2 < -BORDER_SIZE / 2)
            {
                this.messagePod.transform.localPosition = new Vector3(-BORDER_SIZE / 2 + MESSAGE_BOX_SIZE / 2 + 1 - aHandPosition.x, this.messagePod.transform.localPosition.y, 0);
            }
            else
            {
                this.messagePod.transform.localPosition = new Vector3(0, this.messagePod.transform.localPosition.y, 0);
            }
        } else if(aType == TutorialManager.TutorialType.Alphabet)
        {
            // Alphabet and Alphabet2 share layout and text (body 210 up, message y 215); they
            // differ only in which Animator bool is set.
            this.body.transform.localPosition = new Vector3(aHandPosition.x - 160, aHandPosition.y + 210, 0);
            this.title.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_ALPHABET_TITLE);
            this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_ALPHABET_MESSAGE);
            this.messagePod.transform.localPosition = new Vector3(MESSAGE_SWIPE_POS_X + 160, MESSAGE_SWIPE_POS_Y - 190, 0);
            this.handPod.transform.localScale = new Vector3(1, handPod.transform.localScale.y, handPod.transform.localScale.z);
            this.isSwipe = true;
            this.isAlphabet = true;
            this.isAlphabet2 = false;
        } else if(aType == TutorialManager.TutorialType.Alphabet2)
        {
            this.body.transform.localPosition = new Vector3(aHandPosition.x - 160, aHandPosition.y + 210, 0);
            this.title.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_ALPHABET_TITLE);
            this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_ALPHABET_MESSAGE);
            this.messagePod.transform.localPosition = new Vector3(MESSAGE_SWIPE_POS_X + 160, MESSAGE_SWIPE_POS_Y - 190, 0);
            this.handPod.transform.localScale = new Vector3(1, handPod.transform.localScale.y, handPod.transform.localScale.z);
            this.isSwipe = true;
            this.isAlphabet = false;
            this.isAlphabet2 = true;
        } else if(aType == TutorialManager.TutorialType.RewardedVideoHint)
        {
            this.body.transform.localPosition = new Vector3(aHandPosition.x, aHandPosition.y, 0);
            this.title.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_REWARDED_VIDEO_HINT_TITLE);
            this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_REWARDED_VIDEO_HINT_MESSAGE);
            this.messagePod.transform.localPosition = new Vector3(-MESSAGE_NORMAL_OFFSET_X, MESSAGE_NORMAL_POS_Y, 0);
            this.handPod.transform.localScale = new Vector3(-1, handPod.transform.localScale.y, handPod.transform.localScale.z);
            this.isSwipe = false;
            this.isAlphabet = false;
            this.isAlphabet2 = false;
        } else if(aType == TutorialManager.TutorialType.Choice)
        {
            this.body.transform.localPosition = new Vector3(aHandPosition.x, aHandPosition.y, 0);
            this.title.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_CHOICE_TITLE);
            this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_CHOICE_MESSAGE);
            this.messagePod.transform.localPosition = new Vector3(MESSAGE_NORMAL_OFFSET_X, MESSAGE_NORMAL_POS_Y, 0);
            this.handPod.transform.localScale = new Vector3(1, handPod.transform.localScale.y, handPod.transform.localScale.z);
            this.isSwipe = false;
            this.isAlphabet = false;
            this.isAlphabet2 = false;
        } else if(aType == TutorialManager.TutorialType.Wizard)
        {
            this.body.transform.localPosition = new Vector3(aHandPosition.x, aHandPosition.y, 0);
            this.title.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_WIZARD_TITLE);
            this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_WIZARD_MESSAGE);
            this.messagePod.transform.localPosition = new Vector3(MESSAGE_NORMAL_OFFSET_X, MESSAGE_NORMAL_POS_Y, 0);
            this.handPod.transform.localScale = new Vector3(1, handPod.transform.localScale.y, handPod.transform.localScale.z);
            this.isSwipe = false;
            this.isAlphabet = false;
            this.isAlphabet2 = false;
        } else if(aType == TutorialManager.TutorialType.Reveal)
        {
            this.body.transform.localPosition = new Vector3(aHandPosition.x, aHandPosition.y, 0);
            this.title.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_REVEAL_TITLE);
            this.message.text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_TUTORIAL_REVEAL_MESSAGE);
            this.messagePod.transform.localPosition = new Vector3(MESSAGE_NORMAL_OFFSET_X, MESSAGE_NORMAL_POS_Y, 0);
            this.handPod.transform.localScale = new Vector3(1, handPod.transform.localScale.y, handPod.transform.localScale.z);
            this.isSwipe = false;
            this.isAlphabet = false;
            this.isAlphabet2 = false;
        }

        this.word = ELUtils.Clone<string>(aWord);

        // When false the tap image takes no raycasts, so presses on it do not reach OnPointerDown.
        if(isTapAnywhereToCancel)
        {
            this.tap.raycastTarget = true;
        } else
        {
            this.tap.raycastTarget = false;
        }

        // Every show starts non-cancelable and without line tracking; EnableCancel and
        // LineSetPosition turn these on.
        this.isCancelAvailable = false;

        this.isLineUpdate = false;

        // UI 보이기
        this.ShowWindow();
        // The window appears at once, but the Show animation waits aDelay; CancelPopUp removes
        // this pending call.
        Invoke ("ShowPopUpInvoke", aDelay);
    }
    void ShowPopUpInvoke()
    {
        // Skips the animation if the window was hidden or disabled during the delay.
        if(this.isActiveAndEnabled)
        {
            Animator anim = this.gameObject.GetComponent<Animator>();

            // Clearing the opposite trigger first stops a pending Hide from firing after Show;
            // HidePopUpInvoke does the reverse.
            anim.ResetTrigger("Hide");
            anim.SetTrigger("Show");
            // The bools are set on every show, so values from an earlier tutorial do not carry
            // over.
            anim.SetBool("IsSwipe", this.isSwipe);
            anim.SetBool("IsAlphabet", this.isAlphabet);
            anim.SetBool("IsAlphabet2", this.isAlphabet2);
        }
    }
    public void HidePopUp(float aDelay = 0)
    {
        // Does nothing when already inactive. HidePopUpInvoke checks again because the window may
        // be disabled during the delay.
        if(this.isActiveAndEnabled)
        {
            // Only plays the Hide animation; the window itself is hidden through HideWindow.
            Invoke ("HidePopUpInvoke", aDelay);
        }
    }
    void HidePopUpInvoke()
    {
        if(this.isActiveAndEnabled)
        {
            Animator anim = this.gameObject.GetComponent<Animator>();

            anim.ResetTrigger("Show");
            anim.SetTrigger("Hide");
        }
    }
    void EnableCancel()
    {
        // The only place isCancelAvailable becomes true.
        this.isCancelAvailable = true;
    }
    /// <summary>
    /// Stops a pending Show animation so it cannot fire after the window is hidden.
    /// </summary>
    public void CancelPopUp()
    {
        // invoke 삭제
        CancelInvoke("ShowPopUpInvoke");

        // UI 감추기
        this.HideWindow ();
    }
    /// <summary>
    /// Hides this window through ELWindow, then marks the tutorial finished by clearing
    /// TutorialManager.IsWorking; CancelPopUp also ends here.
    /// </summary>
    public void HideWindow()
    {
        // 부모 팝업 감추기
        base.HideWindow ();

        // 튜토리얼 작업 끝
        ELSingleton<TutorialManager>.Instance.IsWorking = false;
    }
    /// <summary>
    /// Presses the control matching TutorialManager's current Type, not the type given to
    /// ShowPopUp. Swipe, Alphabet and Alphabet2 have no branch, so nothing is pressed for them.
    /// Dictionary passes the stored word to the board.
    /// </summary>
    void ClickWord()
    {
        // 인스파이어
        if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Inspire)
        {
            GameWindow.Instance.inspireButton.Click();
        }
        // 셔플
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Shuffle)
        {
            GameWindow.Instance.shuffleButton.Click();
        }
        // 디플로마
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Diploma)
        {
            GameWindow.Instance.diploma.Click();
        }
        // 디셔너리
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Dictionary)
        {
            GameWindow.Instance.board.ClickWord(word);
        }
        // 리와인드 광고보상 힌트
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.RewardedVideoHint)
        {
            GameWindow.Instance.hintRewardedVideoButton.Click();
        }
        // Choice
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Choice)
        {
            GameWindow.Instance.choiceButton.Click();
        }
        // Wizard
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Wizard)
        {
            GameWindow.Instance.wizardButton.Click();
        }
        // Reveal
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Reveal)
        {
            GameWindow.Instance.revealButton.Click();
        }
    }
    /// <summary>
    /// Mirror of ClickWord: it releases the same control, so calls pair with ClickWord for the same
    /// Type.
    /// </summary>
    void UnclickWord()
    {
        // 인스파이어
        if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Inspire)
        {
            GameWindow.Instance.inspireButton.Unclick();
        }
        // 셔플
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Shuffle)
        {
            GameWindow.Instance.shuffleButton.Unclick();
        }
        // 디플로마
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Diploma)
        {
            GameWindow.Instance.diploma.Unclick();
        }
        // 디셔너리
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Dictionary)
        {
            GameWindow.Instance.board.UnclickWord(word);
        }
        // 리와인드 광고보상 힌트
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.RewardedVideoHint)
        {
            GameWindow.Instance.hintRewardedVideoButton.Unclick();
        }
        // Choice
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Choice)
        {
            GameWindow.Instance.choiceButton.Unclick();
        }
        // Wizard
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Wizard)
        {
            GameWindow.Instance.wizardButton.Unclick();
        }
        // Reveal
        else if(ELSingleton<TutorialManager>.Instance.Type == TutorialManager.TutorialType.Reveal)
        {
            GameWindow.Instance.revealButton.Unclick();
        }
    }
    /// <summary>
    /// Stops Update's tracking before the reset, so the line is not redrawn on the next frame.
    /// </summary>
    void LineReset()
    {
        isLineUpdate = false;
        this.line.Reset();
    }
    /// <summary>
    /// Turns tracking on and sets the line to the hand's current point, 0.2 above it, so Update
    /// continues from there.
    /// </summary>
    void LineSetPosition()
    {
        isLineUpdate = true;
        Vector3 pos = new Vector3(hand.transform.position.x, hand.transform.position.y + 0.2f, 0);
        this.line.SetPosition(pos);
        this.line.UpdatePosition(pos);
    }
#endregion
    
}
