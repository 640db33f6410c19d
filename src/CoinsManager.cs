/*
 * Holds the player's coin balance; AddCoins applies a signed change, clamps the total at zero and
 * saves settings, while the Coins setter stores any value unchecked.
 */
using UnityEngine;

public class CoinsManager: ELSingleton<CoinsManager>
{
    private int coins;

    public int Coins
    {
        get
        {
            return this.coins;
        }

        set
        {
            this.coins = value;
        }
    }

    public void AddCoins(int aCoins)
    {
        this.coins += aCoins;

        if (this.coins < 0)
        {
            this.coins = 0;
        }

        ELSingleton<ApplicationSettings>.Instance.Save(false);
    }
}
