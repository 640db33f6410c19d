/*
 * Builds and controls one word on the board. Set instantiates a BoardLetter per character and
 * decides, from the unlock state and the bonus string, which letters start visible and which carry
 * coins; it also links crossword keys. Later calls reveal letters by count (ShowLetters) or one at
 * a time as hints, saving each unlock through the level set and crediting coins per letter.
 * Completion is tracked in isComplete, which CheckComplete sets once every letter is visible.
 * Crossword partners (CrossFriend) are revealed, pressed and popped along with their own letters.
 */
using UnityEngine;

public class BoardWord : MonoBehaviour
{
	// clip

	public BoardLetter boardLetterPrefab;
	public AudioClip clickSound;

	// fields

	SingleWord singleWord;
	bool isComplete;
	int index;
	bool isRecalculated;
	/// <summary>
	/// True for every level type other than Normal and Crossword; passed to each letter's Show to
	/// select the special animations.
	/// </summary>
	bool isSpecial;
	/// <summary>
	/// Number of trailing letters that ShowInvoke treats as newly added.
	/// </summary>
	int newLetter;

	// property

	public string Word { get { return singleWord.word; } set { singleWord.word = value; } }
	public bool IsComplete { get { return isComplete; } set { isComplete = value; } }
	public int Index { get { return index; } }
	public bool IsRecalculated { get { return isRecalculated; } set { isRecalculated = value; } }

	public void Set (SingleWord aWord, bool aIsLevelComplete, float aOffsetX, float aOffsetY, float aScale, LevelType aLevelType, int aConferenceIndex)
	{
		singleWord = aWord;
		isComplete = false;
		index = aWord.index;
		isRecalculated = false;
		isSpecial = (aLevelType != LevelType.Normal && aLevelType != LevelType.Crossword);
		newLetter = 0;

		for (int i = 0; i < aWord.word.Length; i++) {
			BoardLetter boardLetter = Object.Instantiate<BoardLetter> (boardLetterPrefab, transform);
			// Letters step along the offset vector from the word's origin, so with offsets (60, 0)
			// the third letter sits at x 120.
			boardLetter.transform.localPosition = new Vector3 (i * aOffsetX, i * aOffsetY);
			// The label is one-based, so the first letter shows 1.
			boardLetter.Index = i + 1;
			boardLetter.Word = this;
			boardLetter.Letter = aWord.word.Substring (i, 1);
			boardLetter.Scale = aScale;
			boardLetter.SetConference (aConferenceIndex);

			// Checks run in priority order. An unlocked letter is plain and is visible only on
			// Normal and Crossword levels. A completed level hides the remaining letters without
			// bonuses. Otherwise the bonus character at the same position picks gold (X), silver
			// (Y), bronze (Z) or special (S). Positions past the end of the bonus string get a
			// plain hidden letter.
			if (aWord.IsUnlockedLettersUnlocked (i)) {
				boardLetter.Type = BoardLetter.LetterType.Normal;
				boardLetter.IsLetterVisible = (aLevelType == LevelType.Normal || aLevelType == LevelType.Crossword) ? true : false;
			} else if (aIsLevelComplete) {
				boardLetter.Type = BoardLetter.LetterType.Normal;
				boardLetter.IsLetterVisible = false;
			} else if (i < aWord.bonus.Length && string.Equals (aWord.bonus.Substring (i, 1), "X")) {
				boardLetter.Type = BoardLetter.LetterType.Gold;
				boardLetter.IsLetterVisible = false;
			} else if (i < aWord.bonus.Length && string.Equals (aWord.bonus.Substring (i, 1), "Y")) {
				boardLetter.Type = BoardLetter.LetterType.Silver;
				boardLetter.IsLetterVisible = false;
			} else if (i < aWord.bonus.Length && string.Equals (aWord.bonus.Substring (i, 1), "Z")) {
				boardLetter.Type = BoardLetter.LetterType.Bronze;
				boardLetter.IsLetterVisible = false;
			} else if (i < aWord.bonus.Length && string.Equals (aWord.bonus.Substring (i, 1), "S")) {
				// The S branch leaves visibility untouched and, for level types other than the two
				// special versions, leaves the type untouched too.
				if (aLevelType == LevelType.SpecialVersion1) {
					boardLetter.Type = BoardLetter.LetterType.Special;
				} else if (aLevelType == LevelType.SpecialVersion2) {
					boardLetter.Type = BoardLetter.LetterType.Normal;
				}
			} else {
				boardLetter.Type = BoardLetter.LetterType.Normal;
				boardLetter.IsLetterVisible = false;
			}

			boardLetter.IsHint = false;

			// Cross keys are read only on crossword levels, and only where the cross array reaches
			// this position.
			if (aLevelType == LevelType.Crossword && aWord.cross != null && i < aWord.cross.Length) {
				boardLetter.CrossKey = aWord.cross [i];
			}
		}

		// A word whose letters are all visible already starts complete, and no points are given
		// for it.
		CheckComplete (false);
	}

	public void Show (int aNewLetter, float aDelay = 0f)
	{
		newLetter = aNewLetter;
		Invoke ("ShowInvoke", aDelay);
	}

	void ShowInvoke ()
	{
		if (isActiveAndEnabled) {
			BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
			for (int i = 0; i < boardLetters.Length; i++) {
				// The last newLetter letters get the new-letter animation and an extra 0.5 s. With
				// five letters and newLetter 2, letters 3 and 4 start at 0.65 and 0.7 s, while the
				// others start at 0, 0.05 and 0.1 s.
				boardLetters [i].Show (isSpecial, (newLetter > 0 && i >= boardLetters.Length - newLetter) ? true : false, (newLetter > 0 && i >= boardLetters.Length - newLetter) ? 0.5f + i * 0.05f : i * 0.05f);
			}
		}
	}

	public void Hide (float aDelay = 0f)
	{
		Invoke ("HideInvoke", aDelay);
	}

	void HideInvoke ()
	{
		if (isActiveAndEnabled) {
			BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
			for (int i = 0; i < boardLetters.Length; i++) {
				boardLetters [i].Hide (0f);
			}
		}
	}

	public void UnlockLettersOne (int aLetterIndex)
	{
		singleWord.UnlockedLettersUnlockOne (aLetterIndex);
		// Each single unlock saves the current world immediately.
		ApplicationLevelsSettings.Instance.levelSet.SaveCurrentWorld ();
	}

	public void UnlockLettersAll ()
	{
		singleWord.UnlockedLettersUnlockAll ();
		ApplicationLevelsSettings.Instance.levelSet.SaveCurrentWorld ();
	}

	public void CheckComplete (bool aIsWithPoints)
	{
		BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
		// Any hidden letter leaves the word incomplete and leaves isComplete unchanged.
		for (int i = 0; i < boardLetters.Length; i++) {
			if (!boardLetters [i].IsLetterVisible) {
				return;
			}
		}
		// Points are awarded only on the first transition to complete, and only when the caller
		// asks for them.
		if (aIsWithPoints && !isComplete) {
			PointsManager.Instance.AddPoints (ApplicationLiveXmlSettings.Instance.pointsValueConfig.word);
		}
		isComplete = true;
	}

	/// <summary>
	/// Reveals the first aLettersNum letters and hides the rest, 0.1 s apart by position. With four
	/// letters and aLettersNum 2, letters 0 and 1 appear at 0 and 0.1 s, and letters 2 and 3 hide
	/// at 0.2 and 0.3 s. Letters that are already visible are not revealed or rewarded again, and
	/// no unlock is saved.
	/// </summary>
	public void ShowLetters (int aLettersNum)
	{
		float delay = 0f;
		BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
		for (int i = 0; i < boardLetters.Length; i++) {
			if (i < aLettersNum) {
				if (!boardLetters [i].IsLetterVisible) {
					boardLetters [i].IsLetterVisible = true;
					boardLetters [i].ShowLetter (delay);
					boardLetters [i].CoinReward ();

					if (boardLetters [i].CrossFriend != null) {
						boardLetters [i].CrossFriend.IsLetterVisible = true;
						boardLetters [i].CrossFriend.ShowLetter (delay);
						boardLetters [i].CrossFriend.CoinReward ();
					}
				}
			} else {
				boardLetters [i].IsLetterVisible = false;
				boardLetters [i].HideLetter (delay);
			}
			delay += 0.1f;
		}
	}

	public void PopLetters (float aDelay = 0f)
	{
		BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
		for (int i = 0; i < boardLetters.Length; i++) {
			boardLetters [i].Pop (aDelay);
			if (boardLetters [i].CrossFriend != null) {
				boardLetters [i].CrossFriend.Pop (aDelay);
			}
			aDelay += 0.05f;
		}
	}

	public void UpdateLetters (string aWord, bool aIsHide)
	{
		BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
		for (int i = 0; i < boardLetters.Length; i++) {
			// Characters beyond the number of letters are ignored, and a shorter string leaves the
			// remaining letters unchanged.
			if (i < aWord.Length) {
				boardLetters [i].Letter = aWord.Substring (i, 1);
			}
		}
	}

	/// <summary>
	/// Reveals the first hidden letter, or the first hidden letter equal to aLetter (which must be
	/// uppercase, as Letter is stored), and returns true. Returns false for a complete word or when
	/// nothing matches. With aIsTest set, it only reports whether such a hint exists and changes
	/// nothing.
	/// </summary>
	public bool Hint (string aLetter = null, bool aIsTest = false, float aDelay = 0f)
	{
		if (!isComplete) {
			BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
			for (int i = 0; i < boardLetters.Length; i++) {
				if (!boardLetters [i].IsLetterVisible) {
					if (aLetter == null || string.Equals (aLetter, boardLetters [i].Letter)) {
						if (!aIsTest) {
							UnlockLettersOne (i);
							boardLetters [i].IsLetterVisible = true;
							// The letter is marked as a hint before CoinReward runs, so it pays no
							// coins.
							boardLetters [i].IsHint = true;
							boardLetters [i].ShowLetter (aDelay);
							boardLetters [i].CoinReward ();

							if (boardLetters [i].CrossFriend != null) {
								// The partner's unlock is recorded in its own word, at the
								// partner's position among that word's letters.
								boardLetters [i].CrossFriend.Word.UnlockLettersOne (System.Array.IndexOf (boardLetters [i].CrossFriend.Word.GetComponentsInChildren<BoardLetter> (), boardLetters [i].CrossFriend));
								boardLetters [i].CrossFriend.IsLetterVisible = true;
								boardLetters [i].CrossFriend.IsHint = true;
								boardLetters [i].CrossFriend.ShowLetter (aDelay);
								boardLetters [i].CrossFriend.CoinReward ();
							}
						}
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Reveals this exact letter as a hint, but only if it belongs to this word and is still
	/// hidden.
	/// </summary>
	public bool Hint (BoardLetter aLetter)
	{
		if (!isComplete) {
			BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
			for (int i = 0; i < boardLetters.Length; i++) {
				if (!boardLetters [i].IsLetterVisible && boardLetters [i] == aLetter) {
					UnlockLettersOne (i);
					boardLetters [i].IsLetterVisible = true;
					boardLetters [i].IsHint = true;
					boardLetters [i].ShowLetter (0f);
					boardLetters [i].CoinReward ();

					if (boardLetters [i].CrossFriend != null) {
						boardLetters [i].CrossFriend.Word.UnlockLettersOne (System.Array.IndexOf (boardLetters [i].CrossFriend.Word.GetComponentsInChildren<BoardLetter> (), boardLetters [i].CrossFriend));
						boardLetters [i].CrossFriend.IsLetterVisible = true;
						boardLetters [i].CrossFriend.IsHint = true;
						boardLetters [i].CrossFriend.ShowLetter (0f);
						boardLetters [i].CrossFriend.CoinReward ();
					}
					return true;
				}
			}
		}
		return false;
	}

	public void Clear ()
	{
		isComplete = false;
		BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
		for (int i = 0; i < boardLetters.Length; i++) {
			boardLetters [i].Clear ();
		}
	}

	/// <summary>
	/// Marks every letter as special regardless of visibility; the overlays appear on the next
	/// Show.
	/// </summary>
	public void RestoreSpecialCoins ()
	{
		BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
		for (int i = 0; i < boardLetters.Length; i++) {
			boardLetters [i].Type = BoardLetter.LetterType.Special;
		}
	}

	public void Clicked ()
	{
		BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
		for (int i = 0; i < boardLetters.Length; i++) {
			boardLetters [i].Clicked ();
			if (boardLetters [i].CrossFriend != null) {
				boardLetters [i].CrossFriend.Clicked ();
			}
		}
	}

	public void Unclicked ()
	{
		BoardLetter[] boardLetters = gameObject.GetComponentsInChildren<BoardLetter> ();
		for (int i = 0; i < boardLetters.Length; i++) {
			boardLetters [i].Unclicked ();
			if (boardLetters [i].CrossFriend != null) {
				boardLetters [i].CrossFriend.Unclicked ();
			}
		}
		// The click sound plays on release only, and only when a clip is assigned.
		if (clickSound) {
			AudioManager.Instance.PlaySfx (clickSound);
		}
	}
}
