/*
 * Fills a bundle row from the live IAP entry at iapIndex: counts of choices, wizards, reveals,
 * inspires and coins, the price string from IapManager, and a saving badge. ShowInvoke fires the
 * Show trigger only while the row is active in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class IapItemPack : MonoBehaviour
{
	public int iapIndex;
	public static float IAP_ITEM_HEIGHT = 200.0f;

	public Text	textChoice;
	public Text	textWizzard;
	public Text	textReveal;
	public Text	textInspire;

	public Text	textCoins;
	public Image imageAds;

	public Text	textMore;
	public Image imageMore;

	public Text textPrice;

	public void Show(float time)
	{
        var iap = ELSingleton<ApplicationLiveXmlSettings>.Instance.iaps[iapIndex];
        textChoice.text     = string.Empty + iap.choices;
		textWizzard.text	= string.Empty + iap.wizards;
		textReveal.text		= string.Empty + iap.reveals;
		textInspire.text	= string.Empty + iap.inspires;
		textCoins.text		= string.Empty + iap.coins;
        textMore.text       = string.Empty + iap.saving + "%\nMORE";

		textPrice.text		= string.Empty + ELSingleton<IapManager>.Instance.getPriceString(iap.iap);

		// The ads icon needs noads above 0, and the saving badge needs saving above 0.
		imageAds.gameObject.SetActive(iap.noads > 0);
                textMore.gameObject.SetActive(iap.saving > 0);
                imageMore.gameObject.SetActive(iap.saving > 0);
	}

	public void ShowInvoke()
	{
		if (this.gameObject.activeInHierarchy)
		{
		    Animator animator = this.gameObject.GetComponent<Animator>();
			animator.SetTrigger("Show");
		}
	}
}
