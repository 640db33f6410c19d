/*
 * Fills a single-hint bundle row from the live IAP entry at iapIndex: one hint icon with the
 * summed hint count, the price and a saving badge. ShowInvoke fires Show only while active.
 */
using UnityEngine;
using UnityEngine.UI;

public class IapItemPackSingle : MonoBehaviour
{
	public int iapIndex;
	public static float IAP_ITEM_HEIGHT = 200.0f;

	public Sprite	imageChoice;
	public Sprite	imageWizzard;
	public Sprite	imageReveal;
	public Sprite	imageInspire;

	public Image 	imageHint;
	public Text		textHint;

	public Text	textMore;
	public Image imageMore;

	public Text textPrice;

	public Image imageAds;

	public void Show(float time)
	{
        var iap = ELSingleton<ApplicationLiveXmlSettings>.Instance.iaps[iapIndex];
        // The icon follows the first nonzero of choices, wizards or reveals, otherwise inspires.
        // Example: choices 0, wizards 3 and reveals 2 give the wizard sprite and a count of 5.
        imageHint.sprite    = iap.choices > 0 ? imageChoice : iap.wizards > 0 ? imageWizzard : iap.reveals > 0 ? imageReveal : imageInspire;
		textHint.text		= string.Empty + (iap.choices + iap.wizards + iap.reveals + iap.inspires);

        textMore.text       = string.Empty + iap.saving + "%\nMORE";

		textPrice.text		= string.Empty + ELSingleton<IapManager>.Instance.getPriceString(iap.iap);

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
