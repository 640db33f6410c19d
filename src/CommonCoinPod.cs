using UnityEngine;

/// <summary>
/// Flies coins (and hint icons) from a point to the window's coin counter. The balance is credited
/// by the caller; each coin that arrives adds 1 to the counter of scoreButton.
/// </summary>
public class CommonCoinPod : MonoBehaviour
{
	/// <summary>
	/// Seconds from release to arrival, and the spacing between coins arriving one after another.
	/// </summary>
	private static float FLIGHT_TIME = 1.0f;
	private static float ARRIVAL_INTERVAL = 0.02f;

	/// <summary>
	/// The counter of the window this pod belongs to.
	/// </summary>
	public ScoreButton scoreButton;

	private int coinsInFlight;
	private int imagesInFlight;

	public bool HasCoins()
	{
		return coinsInFlight > 0 || imagesInFlight > 0;
	}

	/// <summary>
	/// Drops every coin still in flight; the counter is not credited for them.
	/// </summary>
	public void Reset()
	{
		CancelInvoke("CoinArrivedInvoke");
		CancelInvoke("ImageArrivedInvoke");
		coinsInFlight = 0;
		imagesInFlight = 0;
	}

	/// <summary>
	/// Coins leave one after another along a line (letter coins on the board).
	/// </summary>
	public void ReleaseCoinsLinearly(int aCount, Vector3 aFrom, Vector3 aTo, float aScale)
	{
		ReleaseCoins(aCount, 0f);
	}

	/// <summary>
	/// Coins burst around aFrom and then fly to aTo. aSpreadMin/aSpreadMax size the burst;
	/// aIsOverPopUp draws them above the pop-ups.
	/// </summary>
	public void ReleaseCoinsRadial(int aCount, Vector3 aFrom, Vector3 aTo, float aScale = 1f, float aSpreadMin = 1.2f, float aSpreadMax = 1.2f, bool aIsOverPopUp = false, float aDelay = 0f)
	{
		ReleaseCoins(aCount, aDelay);
	}

	/// <summary>
	/// Like ReleaseCoinsRadial with another image (hint icons bought in the shop). They add nothing
	/// to the coin counter.
	/// </summary>
	public void ReleaseCoinsRadialCustomImage(Sprite aImage, int aCount, Vector3 aFrom, Vector3 aTo, float aScale, float aSpreadMin, float aSpreadMax, bool aIsOverPopUp, float aDelay)
	{
		for (int i = 0; i < aCount; i++)
		{
			imagesInFlight++;
			Invoke("ImageArrivedInvoke", aDelay + FLIGHT_TIME + i * ARRIVAL_INTERVAL);
		}
	}

	/// <summary>
	/// Flies a bonus word to the diploma. Only a picture: the words are counted by the caller.
	/// </summary>
	public void ReleaseDiplomaWord(string aWord, Vector3 aFrom, Vector3 aTo, float aScale, float aDelay)
	{
	}

	private void ReleaseCoins(int aCount, float aDelay)
	{
		for (int i = 0; i < aCount; i++)
		{
			coinsInFlight++;
			Invoke("CoinArrivedInvoke", aDelay + FLIGHT_TIME + i * ARRIVAL_INTERVAL);
		}
	}

	private void CoinArrivedInvoke()
	{
		coinsInFlight--;
		scoreButton.AddCoins(1);
	}

	private void ImageArrivedInvoke()
	{
		imagesInFlight--;
	}
}
