/*
 * Animates the displayed coin count toward a target each frame. Reset and SubCoinsNoAnimation set
 * both values at once, while AddCoins only moves the target, clamped to 0 and the CoinsManager
 * total, and Update closes the gap.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreButton : CommonButton
{
	private static int COINS_TARGET_FACTOR = 10;

	private int coinsCurrent;
	private int coinsTarget;

	public GameObject coinTarget;

	void Awake()
	{
		this.coinsCurrent = 0;
		this.coinsTarget = 0;
	}

	void Update()
	{
		if(this.coinsCurrent < this.coinsTarget)
		{
			if(this.coinsTarget - this.coinsCurrent <= COINS_TARGET_FACTOR)
			{
				this.coinsCurrent++;
			}
			else
			{
				// Moves a tenth of the gap per frame, e.g. 0 toward 100 steps by 10, then 9, and
				// so on; within 10 it steps by one, so the count lands exactly on the target.
				this.coinsCurrent += (this.coinsTarget - this.coinsCurrent) / COINS_TARGET_FACTOR;
			}

			this.Text = this.coinsCurrent.ToString();
		}
		else if(this.coinsCurrent > this.coinsTarget)
		{
			if(this.coinsCurrent - this.coinsTarget <= COINS_TARGET_FACTOR)
			{
				this.coinsCurrent--;
			}
			else
			{
				this.coinsCurrent -= (this.coinsCurrent - this.coinsTarget) / COINS_TARGET_FACTOR;
			}

			this.Text = this.coinsCurrent.ToString();
		}
	}

	public new void Reset()
	{
		base.Reset();

		this.coinsCurrent = ELSingleton<CoinsManager>.Instance.Coins;
		this.coinsTarget = this.coinsCurrent;

		this.Text = this.coinsCurrent.ToString();
	}

	public void SubCoinsNoAnimation(int aSub)
	{
		this.coinsCurrent = ELSingleton<CoinsManager>.Instance.Coins - aSub;
		this.coinsTarget = this.coinsCurrent;

		this.Text = this.coinsCurrent.ToString();
	}

	public void AddCoins(int aCoins)
	{
		this.coinsTarget += aCoins;

		if(this.coinsTarget < 0)
		{
			this.coinsTarget = 0;
		}
		else if(this.coinsTarget > ELSingleton<CoinsManager>.Instance.Coins)
		{
			this.coinsTarget = ELSingleton<CoinsManager>.Instance.Coins;
		}
	}
}
