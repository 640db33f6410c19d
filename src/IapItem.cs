/*
 * Fills one shop row from the live IAP entry at iapIndex; ShowInvoke fires the Show trigger only
 * while the row is active in the hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class IapItem : MonoBehaviour
{
	public int iapIndex;
	public static float IAP_ITEM_HEIGHT = 200.0f;

	public Text	textCoins;
	public Image imageAds;

	public Image imageBonus;
	public Text textBonus;

	public Text textPrice;

	public void Show(float time)
	{
        var iap = ELSingleton<ApplicationLiveXmlSettings>.Instance.iaps[iapIndex];
		textCoins.text		= string.Empty + iap.coins;
        // Example: a saving of 25 shows "25%" and "MORE" on two lines; the bonus text and image
        // appear only when saving is above 0.
        textBonus.text      = string.Empty + iap.saving + "%\nMORE";
                textPrice.text          = string.Empty + ELSingleton<IapManager>.Instance.getPriceString(iap.iap);

		imageAds.gameObject.SetActive(iap.noads > 0);
		textBonus.gameObject.SetActive(iap.saving > 0);
		imageBonus.gameObject.SetActive(iap.saving > 0);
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
