using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The letter wheel. SetLetters creates one child "Letter{i}" (a StumpLetter) per letter, laid out
/// on a circle. Pressing a letter starts a word (State Collect), entering other letters with the
/// finger down appends them to Word, and lifting the finger ends it (State Complete). The wheel then
/// stays disabled until GameWindow has judged the word and calls Enable() and ResetWord().
/// </summary>
public class Stump : MonoBehaviour
{
	private const float LETTER_RADIUS = 150f;

	public enum StumpState
	{
		Idle,
		Collect,
		Complete
	}

	public GameObject circle;
	public Sprite[] circleSprite;
	public GameObject clock;
	public Image clockFill;
	public Text clockText;
	public CommonText sumUpText0;
	public CommonText sumUpText1;
	public CommonText sumUpText2;
	public AudioClip soundLetter;

	private List<StumpLetter> letters = new List<StumpLetter>();
	private int[] slots = new int[0];
	private StumpState state;
	private string word = string.Empty;
	private bool isEnabled;
	private bool isPressed;
	private bool isShowSpecial;

	public StumpState State
	{
		get { return this.state; }
	}

	public string Word
	{
		get { return this.word; }
	}

	public void Reset()
	{
		base.CancelInvoke("EnableInvoke");
		base.CancelInvoke("ShowInvoke");
		base.CancelInvoke("HideInvoke");
		base.CancelInvoke("ShowLettersInvoke");
		base.CancelInvoke("HideLettersInvoke");
		base.CancelInvoke("SwitchStarsToLettersInvoke");
		base.CancelInvoke("FallLettersInvoke");
		base.CancelInvoke("HideCircleInvoke");
		base.CancelInvoke("HideClockInvoke");
		Animator animator = base.gameObject.GetComponent<Animator>();
		animator.ResetTrigger("Show");
		animator.ResetTrigger("Hide");
		animator.ResetTrigger("Shuffle");
		animator.SetBool("IsSpecial", false);
		animator.Play("Init");
		this.ClearLetters();
		this.isEnabled = false;
		this.circle.SetActive(true);
		this.clock.SetActive(false);
		this.clockText.text = string.Empty;
		this.clockFill.fillAmount = 1.0f;
		this.sumUpText0.Reset();
		this.sumUpText1.Reset();
		this.sumUpText2.Reset();
	}

	public void SetConference(int aConferenceIndex)
	{
		if (this.circleSprite.Length > 0)
		{
			this.circle.GetComponent<Image>().sprite = this.circleSprite[System.Math.Abs(aConferenceIndex) % this.circleSprite.Length];
		}
	}

	public void SetSpecial(bool aIsSpecial)
	{
		// Special rounds add the countdown clock to the wheel.
		this.clock.SetActive(aIsSpecial);
		base.gameObject.GetComponent<Animator>().SetBool("IsSpecial", aIsSpecial);
	}

	/// <summary>
	/// Replaces the wheel's letters: Letter{i} holds aLetters[i] in upper case. With aIsStars the
	/// letters show as stars until SwitchStarsToLetters; with aIsShuffle their places are mixed.
	/// </summary>
	public void SetLetters(string aLetters, bool aIsStars, bool aIsShuffle)
	{
		this.ClearLetters();
		for (int i = 0; i < aLetters.Length; i++)
		{
			GameObject letterObject = new GameObject("Letter" + i);
			letterObject.transform.SetParent(base.transform, false);
			StumpLetter letter = letterObject.AddComponent<StumpLetter>();
			letter.Set(this, aLetters[i].ToString().ToUpper());
			letterObject.AddComponent<Text>().text = letter.Letter;
			letterObject.AddComponent<Canvas>();
			letterObject.AddComponent<Animator>().SetBool("IsStar", aIsStars);
			this.letters.Add(letter);
		}
		this.slots = new int[this.letters.Count];
		for (int i = 0; i < this.slots.Length; i++)
		{
			this.slots[i] = i;
		}
		if (aIsShuffle)
		{
			this.MixSlots();
		}
		this.PlaceLetters();
	}

	public void ClearLetters()
	{
		this.ResetWord();
		for (int i = 0; i < this.letters.Count; i++)
		{
			// Inactive at once, so a new letter of the same name is the one found this frame.
			this.letters[i].gameObject.SetActive(false);
			UnityEngine.Object.Destroy(this.letters[i].gameObject);
		}
		this.letters.Clear();
		this.slots = new int[0];
	}

	public void Shuffle(bool aIsAnimated = false)
	{
		this.MixSlots();
		this.PlaceLetters();
		if (aIsAnimated)
		{
			base.gameObject.GetComponent<Animator>().SetTrigger("Shuffle");
		}
	}

	public void Enable(float aDelay = 0f)
	{
		base.Invoke("EnableInvoke", aDelay);
	}

	private void EnableInvoke()
	{
		if (base.isActiveAndEnabled)
		{
			this.isEnabled = true;
		}
	}

	public void Disable()
	{
		base.CancelInvoke("EnableInvoke");
		this.isEnabled = false;
	}

	public void Show(bool aIsSpecial, float aDelay = 0f)
	{
		this.isShowSpecial = aIsSpecial;
		base.Invoke("ShowInvoke", aDelay);
	}

	private void ShowInvoke()
	{
		if (base.isActiveAndEnabled)
		{
			Animator animator = base.gameObject.GetComponent<Animator>();
			animator.ResetTrigger("Hide");
			animator.SetBool("IsSpecial", this.isShowSpecial);
			animator.SetTrigger("Show");
		}
	}

	public void Hide(float aDelay = 0f)
	{
		base.CancelInvoke("ShowInvoke");
		base.Invoke("HideInvoke", aDelay);
	}

	private void HideInvoke()
	{
		if (base.isActiveAndEnabled)
		{
			Animator animator = base.gameObject.GetComponent<Animator>();
			animator.ResetTrigger("Show");
			animator.SetTrigger("Hide");
		}
	}

	public void ShowLetters(float aDelay = 0f)
	{
		base.CancelInvoke("HideLettersInvoke");
		base.Invoke("ShowLettersInvoke", aDelay);
	}

	private void ShowLettersInvoke()
	{
		for (int i = 0; i < this.letters.Count; i++)
		{
			Animator animator = this.letters[i].GetComponent<Animator>();
			animator.ResetTrigger("Hide");
			animator.SetTrigger("Show");
		}
	}

	public void HideLetters(float aDelay = 0f)
	{
		base.CancelInvoke("ShowLettersInvoke");
		base.Invoke("HideLettersInvoke", aDelay);
	}

	private void HideLettersInvoke()
	{
		for (int i = 0; i < this.letters.Count; i++)
		{
			Animator animator = this.letters[i].GetComponent<Animator>();
			animator.ResetTrigger("Show");
			animator.SetTrigger("Hide");
		}
	}

	public void SwitchStarsToLetters(float aDelay = 0f)
	{
		base.Invoke("SwitchStarsToLettersInvoke", aDelay);
	}

	private void SwitchStarsToLettersInvoke()
	{
		for (int i = 0; i < this.letters.Count; i++)
		{
			this.letters[i].GetComponent<Animator>().SetBool("IsStar", false);
		}
	}

	public void FallLetters(float aDelay = 0f)
	{
		base.Invoke("FallLettersInvoke", aDelay);
	}

	private void FallLettersInvoke()
	{
		for (int i = 0; i < this.letters.Count; i++)
		{
			this.letters[i].GetComponent<Animator>().SetTrigger("Fall");
		}
	}

	/// <summary>
	/// Drops the word being built, also in the middle of a swipe: letters entered before the finger
	/// is pressed again are ignored.
	/// </summary>
	public void ResetWord()
	{
		this.word = string.Empty;
		this.state = StumpState.Idle;
		this.isPressed = false;
		for (int i = 0; i < this.letters.Count; i++)
		{
			if (this.letters[i].IsSelected)
			{
				this.letters[i].IsSelected = false;
				this.UnclickLetter(this.letters[i]);
			}
		}
	}

	/// <summary>
	/// Releases the pressed look of every letter; the word itself is kept.
	/// </summary>
	public void UnclickLetters()
	{
		for (int i = 0; i < this.letters.Count; i++)
		{
			this.UnclickLetter(this.letters[i]);
		}
	}

	public void UpdateClock(float aTime, float aTimeMax, bool aIsRunning = true)
	{
		this.clockText.text = Mathf.CeilToInt(aTime).ToString();
		this.clockFill.fillAmount = aTimeMax > 0.0f ? Mathf.Clamp01(aTime / aTimeMax) : 0.0f;
	}

	public void HideCircle(float aDelay = 0f)
	{
		base.Invoke("HideCircleInvoke", aDelay);
	}

	private void HideCircleInvoke()
	{
		this.circle.SetActive(false);
	}

	public void HideClock(float aDelay = 0f)
	{
		base.Invoke("HideClockInvoke", aDelay);
	}

	private void HideClockInvoke()
	{
		this.clock.SetActive(false);
	}

	public void ShowSpecialSumUpText0(float aDelay = 0f)
	{
		this.sumUpText0.Text = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_STUM_SUM_UP_0);
		this.sumUpText0.Show(aDelay);
	}

	/// <summary>
	/// One line per round: the word length and how many words of it were spelled.
	/// </summary>
	public void ShowSpecialSumUpText1(int[] aWordsLength, int[] aWordsSpelled, float aDelay = 0f)
	{
		string text = string.Empty;
		for (int i = 0; i < aWordsLength.Length && i < aWordsSpelled.Length; i++)
		{
			text += string.Format("{0}{1} {2}: {3}", i > 0 ? "\n" : string.Empty, aWordsLength[i], ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_STUM_SUM_UP_1), aWordsSpelled[i]);
		}
		this.sumUpText1.Text = text;
		this.sumUpText1.Show(aDelay);
	}

	public void ShowSpecialSumUpText2(int[] aWordsSpelled, float aDelay = 0f)
	{
		int total = 0;
		for (int i = 0; i < aWordsSpelled.Length; i++)
		{
			total += aWordsSpelled[i];
		}
		this.sumUpText2.Text = string.Format("{0} {1}", ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_GAME_STUM_SUM_UP_2), total);
		this.sumUpText2.Show(aDelay);
	}

	/// <summary>
	/// Raises the letters above the hint dim (Reveal hint), like Board.OverrideSorting.
	/// </summary>
	public void OverrideSorting(bool aIsOverride)
	{
		for (int i = 0; i < this.letters.Count; i++)
		{
			this.letters[i].GetComponent<Canvas>().overrideSorting = aIsOverride;
		}
	}

	public void LetterDown(StumpLetter aLetter)
	{
		if (!this.isEnabled || this.state == StumpState.Complete)
		{
			return;
		}
		this.ResetWord();
		this.state = StumpState.Collect;
		this.isPressed = true;
		this.AddLetter(aLetter);
	}

	public void LetterEnter(StumpLetter aLetter)
	{
		// A letter already in the word is not taken twice.
		if (!this.isEnabled || !this.isPressed || this.state != StumpState.Collect || aLetter.IsSelected)
		{
			return;
		}
		this.AddLetter(aLetter);
	}

	public void LetterUp(StumpLetter aLetter)
	{
		if (!this.isPressed)
		{
			return;
		}
		if (!this.isEnabled)
		{
			// Disabled during the swipe: nothing is judged.
			this.ResetWord();
			return;
		}
		this.isPressed = false;
		this.UnclickLetters();
		// Input stays off until the word has been judged.
		this.isEnabled = false;
		this.state = StumpState.Complete;
	}

	private void AddLetter(StumpLetter aLetter)
	{
		aLetter.IsSelected = true;
		this.word += aLetter.Letter;
		Animator animator = aLetter.GetComponent<Animator>();
		animator.ResetTrigger("Unclicked");
		animator.SetTrigger("Clicked");
		ELSingleton<AudioManager>.Instance.PlaySfx(this.soundLetter);
	}

	private void UnclickLetter(StumpLetter aLetter)
	{
		Animator animator = aLetter.GetComponent<Animator>();
		animator.ResetTrigger("Clicked");
		animator.SetTrigger("Unclicked");
	}

	private void MixSlots()
	{
		if (this.slots.Length < 2)
		{
			return;
		}
		int[] previous = (int[])this.slots.Clone();
		// A few tries to get an order that differs from the current one.
		for (int tries = 0; tries < 10; tries++)
		{
			for (int i = this.slots.Length - 1; i > 0; i--)
			{
				int k = UnityEngine.Random.Range(0, i + 1);
				int slot = this.slots[i];
				this.slots[i] = this.slots[k];
				this.slots[k] = slot;
			}
			if (!System.Linq.Enumerable.SequenceEqual(previous, this.slots))
			{
				break;
			}
		}
	}

	private void PlaceLetters()
	{
		// Slot 0 is at the top, the others follow clockwise.
		for (int i = 0; i < this.letters.Count; i++)
		{
			float angle = 2.0f * Mathf.PI * this.slots[i] / this.letters.Count;
			this.letters[i].transform.localPosition = new Vector3(LETTER_RADIUS * Mathf.Sin(angle), LETTER_RADIUS * Mathf.Cos(angle), 0.0f);
		}
	}
}
