/*
 * Lays out the header of a special level: the title, the round label, a welcome panel, a closing
 * coin summary and a row of tick marks. Reset clears it between levels by hiding the result art
 * and destroying all ticks. SetTicks then builds a fresh centred row, which ShowTicks and PassTick
 * animate by position in child order.
 */
using UnityEngine;

public class BoardSpecial : MonoBehaviour
{
	private const float TICK_START_X = 0f;
	private const float TICK_START_Y = 0f;
	private const float TICK_OFFSET_X = 80f;

	public BoardTick boardTickPrefab;
	public CommonText title;
	public GameObject tickPod;
	public CommonText roundText;
	public SpecialWelcome specialWelcome;
	public CommonText sumUpText;
	public GameObject testPassed;
	public GameObject stamp;
	public GameObject coinStart;

	public void Reset ()
	{
		specialWelcome.Reset ();
		sumUpText.Reset ();
		testPassed.SetActive (false);
		stamp.SetActive (false);
		// Destroy takes effect at the end of the frame, so lookups made later in the same frame
		// still find the old ticks.
		BoardTick[] ticks = gameObject.GetComponentsInChildren<BoardTick> ();
		for (int i = 0; i < ticks.Length; i++) {
			GameObject.Destroy (ticks [i].gameObject);
		}
	}

	public void SetType (LevelType aType)
	{
		specialWelcome.SetType (aType);
	}

	public void SetTitle (string aTitle, LevelType aLevelType)
	{
		// Only the two special versions set a title; any other level type leaves the previous text
		// in place.
		if (aLevelType == LevelType.SpecialVersion1) {
			title.Text = string.Format ("{0}", LanguageSettings.Instance.GetString (LanguageSettings.CONST_TEXT_GAME_DAILY_BONUS));
		} else if (aLevelType == LevelType.SpecialVersion2) {
			title.Text = string.Format ("{0}\n{1}", aTitle, LanguageSettings.Instance.GetString (LanguageSettings.CONST_TEXT_GAME_POP_QUIZ));
		}
	}

	public void SetRoundText (int aRound)
	{
		// A round of -1 means the level has no rounds, so the label is hidden.
		if (aRound == -1) {
			roundText.gameObject.SetActive (false);
		} else {
			roundText.gameObject.SetActive (true);
			roundText.Text = string.Format ("{0} {1}", LanguageSettings.Instance.GetString (LanguageSettings.CONST_TEXT_GAME_ROUND), aRound);
		}
	}

	public void ShowTitle (float aDelay = 0f)
	{
		title.Show (aDelay);
	}

	public void ShowWelcome (float aDelay = 0f)
	{
		specialWelcome.Show (aDelay);
	}

	public void HideWelcome (float aDelay = 0f)
	{
		specialWelcome.Hide (aDelay);
	}

	public void ShowRoundText (float aDelay = 0f)
	{
		roundText.Show (aDelay);
	}

	public void UpdateRoundText (int aRound)
	{
		// Only updates a label that SetRoundText has turned on.
		if (roundText.isActiveAndEnabled) {
			roundText.Text = string.Format ("{0} {1}", LanguageSettings.Instance.GetString (LanguageSettings.CONST_TEXT_GAME_ROUND), aRound);
		}
	}

	public void ShowSumUpText (int aCoins, float aDelay = 0f)
	{
		// Nothing is shown when the coin total is zero or less.
		if (aCoins > 0) {
			sumUpText.Text = string.Format ("{0} {1} {2}", LanguageSettings.Instance.GetString (LanguageSettings.CONST_TEXT_GAME_BOARD_SUM_UP_0), aCoins, LanguageSettings.Instance.GetString (LanguageSettings.CONST_TEXT_GAME_BOARD_SUM_UP_1));
			sumUpText.Show (aDelay);
		}
	}

	public void SetTicks (int aTickNum)
	{
		for (int i = 0; i < aTickNum; i++) {
			BoardTick tick = Object.Instantiate<BoardTick> (boardTickPrefab, tickPod.transform);
			// Centres the row on TICK_START_X using x = i*80 - (n-1)/2*80, so three ticks sit at
			// -80, 0 and 80, and four sit at -120, -40, 40 and 120.
			tick.transform.localPosition = new Vector3 (TICK_START_X + i * TICK_OFFSET_X - (aTickNum - 1) / 2f * TICK_OFFSET_X, TICK_START_Y);
		}
	}

	public void ShowTicks (float aDelay = 0f)
	{
		BoardTick[] ticks = gameObject.GetComponentsInChildren<BoardTick> ();
		for (int i = 0; i < ticks.Length; i++) {
			// Staggers the ticks 0.05 s apart in child order, which runs left to right as they
			// were created.
			ticks [i].Show (aDelay + i * 0.05f);
		}
	}

	public void PassTick (int aTickIndex, float aDelay)
	{
		BoardTick[] ticks = gameObject.GetComponentsInChildren<BoardTick> ();
		// Indexes out of range do nothing, so reporting more rounds than there are ticks has no
		// effect.
		if (aTickIndex >= 0 && aTickIndex < ticks.Length) {
			ticks [aTickIndex].Pass (aDelay);
		}
	}
}
