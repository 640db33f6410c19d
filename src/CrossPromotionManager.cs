/*
 * Reads cross-promotion entries from the live settings list by index: whether each is shown,
 * already paid out, and what it costs. ConsumeAction opens the entry's URL and, half a second
 * later, ConsumeActionInvoke pays its price in coins once, marks it consumed, optionally hides it
 * and saves settings.
 */
using UnityEngine;

public class CrossPromotionManager: ELSingleton<CrossPromotionManager>
{
    private int lastIndex;

    public bool IsActive(int index)
    {
        return !ELSingleton<ApplicationLiveXmlSettings>.Instance.crossPromotionConfig[index].hided;
    }

    public bool IsConsumed(int index)
    {
        // An entry priced 0 counts as consumed even if it was never opened.
        return ELSingleton<ApplicationLiveXmlSettings>.Instance.crossPromotionConfig[index].consumed ||
            ELSingleton<ApplicationLiveXmlSettings>.Instance.crossPromotionConfig[index].price == 0;
    }

    public int GetPrice(int index)
    {
        return ELSingleton<ApplicationLiveXmlSettings>.Instance.crossPromotionConfig[index].price;
    }

    public void ConsumeAction(int index)
    {
        // Invoke by method name passes no arguments, so the index is kept here for the delayed
        // step to read.
        lastIndex = index;

        Application.OpenURL(ELSingleton<ApplicationLiveXmlSettings>.Instance.crossPromotionConfig[index].url);

        Invoke("ConsumeActionInvoke", 0.5f);
    }

    public void ConsumeActionInvoke()
    {
        ApplicationLiveXmlSettings.CrossPromotionConfig config = ELSingleton<ApplicationLiveXmlSettings>.Instance.crossPromotionConfig[lastIndex];

        if (!config.consumed)
        {
            ELSingleton<CoinsManager>.Instance.AddCoins(config.price);

            if (ELSingleton<MenuWindow>.Instance.isActiveAndEnabled)
            {
                // The balance already holds the full price; at most 50 coins fly and the rest go
                // straight to the text, e.g. price 120 adds 70 and flies 50, price 30 adds 0 and
                // flies 30.
                ELSingleton<MenuWindow>.Instance.coinText.AddCoins((config.price > 50) ? (config.price - 50) : 0);
                ELSingleton<MenuWindow>.Instance.coinsPod.ReleaseCoinsRadial((config.price > 50) ? 50 : config.price, ELSingleton<MenuWindow>.Instance.transform.position, ELSingleton<MenuWindow>.Instance.coinTarget.transform.position, 1, 1.2f, 1.2f, false, 0.0f);
            }
        }

        config.consumed = true;

        if (config.hideWhenConsumed)
        {
            config.hided = true;
        }

        // The entry is written back into the list so the changed flags are there when settings are
        // saved.
        ELSingleton<ApplicationLiveXmlSettings>.Instance.crossPromotionConfig[lastIndex] = config;

        ELSingleton<ApplicationSettings>.Instance.Save(false);
    }
}
