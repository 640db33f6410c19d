/*
 * Drives one letter tile of the word board: a BoardWord creates it, sets its character, type,
 * visibility and cross link, and later asks it to show, reveal, hide or pop. Every visual change
 * goes through the Animator by trigger name, usually after a delay scheduled with Invoke, and each
 * delayed step rechecks isActiveAndEnabled so that a tile deactivated during the delay is left
 * alone. Pointer presses are forwarded to the owning word, which presses all of its letters and
 * their crossword partners together. Coin rewards depend on the letter type and are skipped for
 * letters revealed as hints.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BoardLetter : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
	/// <summary>
	/// Multiplier applied to the tile's x scale to size the coins that fly out when a bonus letter
	/// is revealed; a tile at scale 1.2 releases coins at 0.6.
	/// </summary>
	const float COIN_SCALE = 0.5f;

	// sprites

	public Sprite[] backgroundSprite;
	public Sprite[] tileSprite;

	// link

	public Text index;
	public GameObject pod;
	public GameObject background;
	public GameObject tile;
	public GameObject letter;
	public GameObject bronze;
	public GameObject silver;
	public GameObject gold;
	public GameObject special;
	public GameObject showParticles;
	public GameObject coinParticles;
	public ParticleSystem sparklesSmall;
	public ParticleSystem sparklesBig;

	// fields

	public enum LetterType
	{
		Normal = 0, 
		Bronze, 
		Silver, 
		Gold,
		Special
	}
	BoardWord word;
	bool isLetterVisible;
	LetterType type; 
	bool isHint;
	char crossKey;
	/// <summary>
	/// Letter in a crossing word that shares this square; BoardWord mirrors clicks, reveals, hints
	/// and pops on this letter to it.
	/// </summary>
	BoardLetter crossFriend;

	// properties

	public int Index { set { index.text = value.ToString (); }}
	public BoardWord Word { get { return word; } set { word = value; }}
	public bool IsLetterVisible { get { return isLetterVisible; } set { isLetterVisible = value; }}
	public LetterType Type { set { type = value; } }
	public bool IsHint { set { isHint = value; }}
	public char CrossKey { get { return crossKey; } set { crossKey = value; }}
	public BoardLetter CrossFriend { get { return crossFriend; } set { crossFriend = value; }}
	/// <summary>
	/// The text is stored uppercased, so any comparison against Letter must use uppercase text.
	/// </summary>
	public string Letter { 
		get { 
			return letter.GetComponent<Text> ().text;
		} 
		set { 
			letter.GetComponent<Text> ().text = value.ToUpper (); 
		}
	}
	/// <summary>
	/// Only picks which sparkle system is active: a scale of 0.5 enables the small one, while 0.75
	/// or more enables the big one.
	/// </summary>
	public float Scale {
		set {
			if (value < 0.75f) {
				sparklesSmall.gameObject.SetActive (true);
				sparklesBig.gameObject.SetActive (false);
			} else {
				sparklesSmall.gameObject.SetActive (false);
				sparklesBig.gameObject.SetActive (true);
			}
		}
	}

	// methods

	public void SetConference (int aConferenceIndex)
	{
		// Cycles through each sprite array by absolute index, so either array may be shorter than
		// the number of conferences; with four background sprites, index 6 and index -6 both pick
		// sprite 2.
		int spriteIndex = System.Math.Abs (aConferenceIndex) % backgroundSprite.Length;
		background.GetComponent<Image>().sprite = backgroundSprite [spriteIndex];
		spriteIndex = System.Math.Abs (aConferenceIndex) % tileSprite.Length;
		tile.GetComponent<Image>().sprite = tileSprite [spriteIndex];
	}

	public void DisablePod ()
	{
		pod.SetActive (false);
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		// Ignores presses on tiles not yet bound to a word and presses made while the board is
		// disabled.
		if (word != null && GameWindow.Instance.board.IsEnabled) {
			word.Clicked ();
		}
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		if (word != null && GameWindow.Instance.board.IsEnabled) {
			word.Unclicked ();

			// Reported after the release, so the game window receives both the word and the exact
			// tile that was tapped.
			GameWindow.Instance.BoardLetterClicked (word, this);
		}
	}

	public void Show (bool aIsSpecial, bool aIsNew, float aDelay = 0f)
	{
		// The number label is shown only on special levels.
		if (aIsSpecial) {
			index.gameObject.SetActive (true);
		} else {
			index.gameObject.SetActive (false);
		}

		if (isLetterVisible) {
			letter.SetActive (true);
			tile.SetActive (true);
		} else {
			letter.SetActive (false);
			tile.SetActive (false);
		}

		// Overlays are refreshed from type on every Show, so a type changed earlier, for example
		// by RestoreSpecialCoins, only becomes visible here.
		switch (type) {
		case LetterType.Normal:
			bronze.SetActive (false);
			silver.SetActive (false);
			gold.SetActive (false);
			special.SetActive (false);
			break;
		case LetterType.Bronze:
			bronze.SetActive (true);
			silver.SetActive (false);
			gold.SetActive (false);
			special.SetActive (false);
			break;
		case LetterType.Silver:
			bronze.SetActive (false);
			silver.SetActive (true);
			gold.SetActive (false);
			special.SetActive (false);
			break;
		case LetterType.Gold:
			bronze.SetActive (false);
			silver.SetActive (false);
			gold.SetActive (true);
			special.SetActive (false);
			break;
		case LetterType.Special:
			bronze.SetActive (false);
			silver.SetActive (false);
			gold.SetActive (false);
			special.SetActive (true);
			break;
		}

		// aIsNew only matters on special levels; normal levels always use the plain Show trigger.
		if (aIsSpecial) {
			if (aIsNew) {
				Invoke ("ShowSpecialNewInvoke", aDelay);
			} else {
				Invoke ("ShowSpecialInvoke", aDelay);
			}
		} else {
			Invoke ("ShowInvoke", aDelay);
		}
	}

	void ShowInvoke ()
	{
		if (isActiveAndEnabled) {
			Animator animator = gameObject.GetComponent<Animator> ();
			animator.SetTrigger ("Show");
		}
	}

	void ShowSpecialInvoke ()
	{
		if (isActiveAndEnabled) {
			Animator animator = gameObject.GetComponent<Animator> ();
			animator.SetTrigger ("ShowSpecial");
		}
	}

	void ShowSpecialNewInvoke ()
	{
		if (isActiveAndEnabled) {
			Animator animator = gameObject.GetComponent<Animator> ();
			animator.SetTrigger ("ShowSpecialNew");
		}
	}

	/// <summary>
	/// Plays coin particles after the show animation for any bonus or special letter; once
	/// ShowLetterCoins resets the type to Normal, this no longer happens.
	/// </summary>
	void ShowFinished ()
	{
		if (type != LetterType.Normal) {
			CoinParticlesPlay ();
		}
	}

	public void Hide (float aDelay = 0f)
	{
		Invoke ("HideInvoke", aDelay);
	}

	void HideInvoke ()
	{
		if (isActiveAndEnabled) {
			Animator animator = gameObject.GetComponent<Animator> ();
			animator.SetTrigger ("Hide");
		}
	}

	public void ShowLetter (float aDelay = 0f)
	{
		Invoke ("ShowLetterInvoke", aDelay);
	}

	void ShowLetterInvoke ()
	{
		if (isActiveAndEnabled) {
			isLetterVisible = true;
			Animator animator = gameObject.GetComponent<Animator> ();
			animator.SetTrigger ("ShowLetter");
		}
	}

	/// <summary>
	/// Turns the letter and tile back on when the reveal animation starts, since HideLetterInvoke
	/// and Clear switch them off outright.
	/// </summary>
	void ShowLetterBegan ()
	{
		letter.SetActive (true);
		tile.SetActive (true);
	}

	/// <summary>
	/// Collects the bonus when a hidden bonus letter is revealed: special letters release no coins
	/// here, and hint reveals release none at all.
	/// </summary>
	void ShowLetterCoins ()
	{
		int reward = 0;
		switch (type) {
		case LetterType.Bronze:
			reward = ApplicationLiveXmlSettings.Instance.coinConfig.bronze;
			break;
		case LetterType.Silver:
			reward = ApplicationLiveXmlSettings.Instance.coinConfig.silver;
			break;
		case LetterType.Gold:
			reward = ApplicationLiveXmlSettings.Instance.coinConfig.gold;
			break;
		case LetterType.Special:
			reward = 0;
			break;
		}
		if (!isHint && reward > 0) {
			// Coins travel from this tile to the score button's coin target and are sized by
			// COIN_SCALE.
			GameWindow.Instance.coinPod.ReleaseCoinsLinearly (reward, transform.position, GameWindow.Instance.scoreButton.coinTarget.transform.position, transform.localScale.x * COIN_SCALE);
		}

		// Clearing the overlays and resetting the type to Normal makes the bonus one-shot, so a
		// later reveal or CoinReward on this letter yields nothing.
		bronze.SetActive (false);
		silver.SetActive (false);
		gold.SetActive (false);
		special.SetActive (false);

		CoinParticlesStop ();

		type = LetterType.Normal;
	}

	public void HideLetter (float aDelay = 0f)
	{
		Invoke ("HideLetterInvoke", aDelay);
	}

	void HideLetterInvoke ()
	{
		if (isActiveAndEnabled) {
			isLetterVisible = false;
			letter.SetActive (false);
			tile.SetActive (false);
		}
	}

	public void Pop (float aDelay = 0f)
	{
		Invoke ("PopInvoke", aDelay);
	}

	void PopInvoke ()
	{
		if (isActiveAndEnabled) {
			Animator animator = gameObject.GetComponent<Animator> ();
			animator.SetTrigger ("Pop");
		}
	}

	/// <summary>
	/// Resetting the opposite trigger keeps a pending Unclicked from firing after this press;
	/// Unclicked does the mirror image.
	/// </summary>
	public void Clicked ()
	{
		Animator animator = gameObject.GetComponent<Animator> ();
		animator.SetTrigger ("Clicked");
		animator.ResetTrigger ("Unclicked");
	}

	public void Unclicked ()
	{
		Animator animator = gameObject.GetComponent<Animator> ();
		animator.ResetTrigger ("Clicked");
		animator.SetTrigger ("Unclicked");
	}

	/// <summary>
	/// Credits the reward for this letter's type. Special rewards are only announced through
	/// InfoAddCoins and are not added to CoinsManager, while hint letters and a configured value of
	/// zero or less give nothing.
	/// </summary>
	public void CoinReward ()
	{
		int reward = 0;
		switch (type) {
		case LetterType.Bronze:
			reward = ApplicationLiveXmlSettings.Instance.coinConfig.bronze;
			break;
		case LetterType.Silver:
			reward = ApplicationLiveXmlSettings.Instance.coinConfig.silver;
			break;
		case LetterType.Gold:
			reward = ApplicationLiveXmlSettings.Instance.coinConfig.gold;
			break;
		case LetterType.Special:
			reward = ApplicationLiveXmlSettings.Instance.coinConfig.special;
			break;
		}
		if (!isHint && reward > 0) {
			if (type != LetterType.Special) {
				CoinsManager.Instance.AddCoins (reward);
			}
			GameWindow.Instance.InfoAddCoins (reward);
		}
	}

	/// <summary>
	/// Hides only the character; the tile and overlays stay as they are.
	/// </summary>
	public void Clear ()
	{
		isLetterVisible = false;
		letter.SetActive (false);
	}

	void ShowParticlesPlay ()
	{
		ParticleSystem[] emitters = showParticles.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem emitter in emitters) {
			emitter.Play ();
		}
	}

	void CoinParticlesPlay ()
	{
		ParticleSystem[] emitters = coinParticles.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem emitter in emitters) {
			emitter.Play ();
		}
	}

	void CoinParticlesStop ()
	{
		ParticleSystem[] emitters = coinParticles.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem emitter in emitters) {
			emitter.Stop ();
		}
	}

}
