/*
 * Fills a shop row with the price and saving of the live IAP entry at iapIndex, hiding the bonus
 * when saving is 0 or less; ShowInvoke fires Show only while active.
 */
using UnityEngine;
using UnityEngine.UI;

public class IapItemAds : MonoBehaviour
{
	public int iapIndex;
	public static float IAP_ITEM_HEIGHT = 200.0f;

	public Image imageBonus;
	public Text textBonus;

	public Text textPrice;

	public void Show(float time)
	{
        var iap = ELSingleton<ApplicationLiveXmlSettings>.Instance.iaps[iapIndex];
        textBonus.text = string.Empty + iap.saving + "%\nMORE";
        textPrice.text = string.Empty + ELSingleton<IapManager>.Instance.getPriceString(iap.iap);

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
