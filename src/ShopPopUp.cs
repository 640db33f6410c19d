/*
 * Builds the in-app purchase shop list and shows it as a pop-up. ShowPopUp clears the content
 * container and picks set 1 or 2 depending on whether the initial offer was consumed. It then
 * walks ApplicationLiveXmlSettings.Instance.iaps twice: the first pass totals the content height,
 * and the second creates headings and rows top-down at the same offsets. Each row's button calls
 * BuyButton with its list index, which starts the purchase through IapManager and closes the
 * pop-up. If IapManager is not initialized, a localized not-ready message is shown instead and the
 * shop is not built.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ShopPopUp : CommonPopUp<ShopPopUp> {
    /// <summary>
    /// Parent of every heading and row; ShowPopUp destroys its children and sets its height to the
    /// summed layout height.
    /// </summary>
    public GameObject content;
    /// <summary>
    /// Its verticalNormalizedPosition is written by SetPossitionInvoke after each rebuild.
    /// </summary>
    public ScrollRect scrollRect;
    /// <summary>
    /// Used only for the ONE TIME OFFER heading; iapTitleColor covers the four category headings.
    /// </summary>
    public Color iapTitleOneTimeColor;
    public Color iapTitleColor;
    /// <summary>
    /// Row prefabs, one per category: coins-only, bundle, single-kind pack and remove-ads;
    /// iapItemTitlePrefab serves every heading.
    /// </summary>
    public IapItem iapItemPrefab;
    public IapText iapItemTitlePrefab;
    public IapItemPack iapItemPackPrefab;
    public IapItemPackSingle iapItemPackSinglePrefab;
    public IapItemAds iapItemAdsPrefab;
    /// <summary>
    /// Shown, with a taller background, only when AdsManager.ShowOfferWallAtShop(false) returns
    /// true.
    /// </summary>
    public GameObject offerWallButton;
    /// <summary>
    /// Its height switches between 1000 and 1100 depending on whether offerWallButton is shown.
    /// </summary>
    public RectTransform background;

#region UNITY
    void Update()
    {
        // back button
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ExitButton();
        }
    }
#endregion

#region Tap Event
    public void ExitButton()
    {
        this.HidePopUp(0);

        // Closing also calls GameWindow.EnableStump, so both the exit button and the back key do
        // this.
        GameWindow.Instance.EnableStump();
    }
#endregion

#region Action
    public void ShowPopUp(float aDelay = 0)
    {
        // Set 1 is used until the initial offer is consumed, and set 2 afterwards. Both passes
        // skip every iap whose set differs.
        int set = IapManager.Instance.initialOfferConsummed ? 2 : 1;

        // Without an initialized store nothing is rebuilt and the base pop-up is not shown.
        if(IapManager.Instance.IsInitialized())
        {
            // GameObject 삭제
            foreach (Transform child in this.content.transform)
            {
                // Destroy only takes effect at the end of the frame, so deactivating first hides
                // the old rows immediately.
                child.gameObject.SetActive(false);
                Object.Destroy (child.gameObject);
            }

            // Content 크기 설정
            float height = 0;
            
            // One Time Offer Title
            if(set == 1)
            {
                // The one-time heading counts at full title height T. Each category heading counts
                // at 0.8T. For example, set 1 with one coin row and one remove-ads row totals T +
                // 0.8T + coin row + 0.8T + ads row.
                height += IapText.IAP_ITEM_HEIGHT;
            }
            
            // Each flag makes its category heading count once, on the first iap of that category
            // in list order. The second pass must classify every iap the same way, or the content
            // height will not match the rows placed.
            bool isCoinsTitleOn = false;
            bool isBundleTypeTitleOn = false;
            bool isSingleTypeTitleOn = false;
            bool isAdsTypeTitleOn = false;
            for(int i = 0; i < ApplicationLiveXmlSettings.Instance.iaps.Count; i++)
            {
                ApplicationLiveXmlSettings.Iap iap = ApplicationLiveXmlSettings.Instance.iaps[i];
                
                if (iap.set != set)
                {
                    continue;
                }
                
                // count is how many of the four kinds (choices, inspires, reveals, wizards) the
                // iap grants; coins are not counted.
                int count = 0;
                if(iap.choices > 0)
                {
                    count ++;
                }
                if(iap.inspires > 0)
                {
                    count ++;
                }
                if(iap.reveals > 0)
                {
                    count ++;
                }
                if(iap.wizards > 0)
                {
                    count ++;
                }
                
                // Other Title
                if(iap.type == ApplicationLiveXmlSettings.IapType.RemoveAds)
                {
                    if(!isAdsTypeTitleOn)
                    {
                        isAdsTypeTitleOn = true;
                        
                        height += IapText.IAP_ITEM_HEIGHT * 0.8f;
                    }
                    
                    height += IapItemAds.IAP_ITEM_HEIGHT;
                }
                // Wizards & Revails
                else if(count == 1)
                {
                    if(!isSingleTypeTitleOn)
                    {
                        isSingleTypeTitleOn = true;
                        
                        height += IapText.IAP_ITEM_HEIGHT * 0.8f;
                    }
                    
                    // Single-kind rows are measured with IapItemPack's height, which is the same
                    // value the second pass advances by for them.
                    height += IapItemPack.IAP_ITEM_HEIGHT;
                }
                // Coins
                else if(iap.coins > 0 && iap.choices == 0 && iap.inspires == 0 && iap.reveals==0 && iap.wizards == 0)
                {
                    if(!isCoinsTitleOn)
                    {
                        isCoinsTitleOn = true;
                        
                        height += IapText.IAP_ITEM_HEIGHT * 0.8f;
                    }
                    
                    height += IapItem.IAP_ITEM_HEIGHT;
                }
                // Bundle Offers
                else {
                    if(!isBundleTypeTitleOn)
                    {
                        isBundleTypeTitleOn = true;
                        
                        height += IapText.IAP_ITEM_HEIGHT * 0.8f;
                    }
                    
                    height += IapItemPack.IAP_ITEM_HEIGHT;
                }
            }
            
            // Content 크기 설정
            RectTransform contentRect = this.content.GetComponent<RectTransform>();
            // Only the height changes; the width already set on the content is kept.
            contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, height);
            
            // The content's grandparent supplies the width used to center each row horizontally.
            RectTransform viewport = this.content.transform.parent.transform.parent.GetComponent<RectTransform>();
            
            // Reset so that the second pass walks the same offsets from the top.
            height = 0;
            
            // One Time Offer Title
            if(set == 1)
            {
                IapText title = Instantiate<IapText> (this.iapItemTitlePrefab, this.content.transform);
                title.textTitle.text = "ONE TIME OFFER";
                title.textTitle.color = this.iapTitleOneTimeColor;
                // y runs downward from the content's top. A row starting at offset h with height H
                // is centered at -h - H/2, so the first heading sits at -T/2.
                title.transform.localPosition = new Vector2(viewport.sizeDelta.x / 2, -height - IapText.IAP_ITEM_HEIGHT / 2);
                
                height += IapText.IAP_ITEM_HEIGHT;
            }
            
            // Cleared so that the second pass adds each heading at the same place the first pass
            // counted it.
            isCoinsTitleOn = false;
            isBundleTypeTitleOn = false;
            isSingleTypeTitleOn = false;
            isAdsTypeTitleOn = false;
            for(int i = 0; i < ApplicationLiveXmlSettings.Instance.iaps.Count; i++)
            {
                ApplicationLiveXmlSettings.Iap iap = ApplicationLiveXmlSettings.Instance.iaps[i];
                
                if (iap.set != set)
                {
                    continue;
                }
                
                int count = 0;
                if(iap.choices > 0)
                {
                    count ++;
                }
                if(iap.inspires > 0)
                {
                    count ++;
                }
                if(iap.reveals > 0)
                {
                    count ++;
                }
                if(iap.wizards > 0)
                {
                    count ++;
                }
                
                // Other Title
                if(iap.type == ApplicationLiveXmlSettings.IapType.RemoveAds)
                {
                    if(!isAdsTypeTitleOn)
                    {
                        isAdsTypeTitleOn = true;
                        
                        IapText title = Instantiate<IapText> (this.iapItemTitlePrefab, this.content.transform);
                        title.textTitle.text = "Other";
                        // Category headings use 80% of the prefab font size and sit 7 units above
                        // center, while the offset advances by only 0.8 of the title height.
                        title.textTitle.fontSize = (int)(title.textTitle.fontSize * 0.8f);
                        title.textTitle.color = this.iapTitleColor;
                        title.transform.localPosition = new Vector2(viewport.sizeDelta.x / 2, -height - IapText.IAP_ITEM_HEIGHT / 2 + 7);
                        
                        height += IapText.IAP_ITEM_HEIGHT * 0.8f;
                    }
                    
                    IapItemAds item = Instantiate<IapItemAds> (this.iapItemAdsPrefab, this.content.transform);
                    // The row stores its list index, not the product id; BuyButton looks the
                    // product up again in iaps.
                    item.iapIndex = i;
                    item.Show(0);
                    item.transform.localPosition = new Vector2(viewport.sizeDelta.x / 2, -height - IapItemAds.IAP_ITEM_HEIGHT / 2);
                    // item is declared inside the loop body, so each listener captures its own row
                    // and buys that row's iap.
                    item.GetComponent<CommonButton>().OnClick.AddListener(() =>
                    {
                        this.BuyButton(item.iapIndex);
                    });
                    height += IapItemAds.IAP_ITEM_HEIGHT;
                }
                // Wizards & Revails
                else if(count == 1)
                {
                    if(!isSingleTypeTitleOn)
                    {
                        isSingleTypeTitleOn = true;
                        
                        IapText title = Instantiate<IapText> (this.iapItemTitlePrefab, this.content.transform);
                        title.textTitle.text = "Wizards & Reveals";
                        title.textTitle.fontSize = (int)(title.textTitle.fontSize * 0.8f);
                        title.textTitle.color = this.iapTitleColor;
                        title.transform.localPosition = new Vector2(viewport.sizeDelta.x / 2, -height - IapText.IAP_ITEM_HEIGHT / 2 + 7);
                        
                        height += IapText.IAP_ITEM_HEIGHT * 0.8f;
                    }
                    
                    IapItemPackSingle item = Instantiate<IapItemPackSingle> (this.iapItemPackSinglePrefab, this.content.transform);
                    item.iapIndex = i;
                    item.Show(0);
                    // Placed using IapItemPackSingle's height, but the offset advances by
                    // IapItemPack's height, matching what the first pass added.
                    item.transform.localPosition = new Vector2(viewport.sizeDelta.x / 2, -height - IapItemPackSingle.IAP_ITEM_HEIGHT / 2);
                    item.GetComponent<CommonButton>().OnClick.AddListener(() =>
                    {
                        this.BuyButton(item.iapIndex);
                    });
                    height += IapItemPack.IAP_ITEM_HEIGHT;
                }
                // Coins
                else if(iap.coins > 0 && iap.choices == 0 && iap.inspires == 0 && iap.reveals==0 && iap.wizards == 0)
                {
                    if(!isCoinsTitleOn)
                    {
                        isCoinsTitleOn = true;
                        
                        IapText title = Instantiate<IapText> (this.iapItemTitlePrefab, this.content.transform);
                        title.textTitle.text = "Coins";
                        title.textTitle.fontSize = (int)(title.textTitle.fontSize * 0.8f);
                        title.textTitle.color = this.iapTitleColor;
                        title.transform.localPosition = new Vector2(viewport.sizeDelta.x / 2, -height - IapText.IAP_ITEM_HEIGHT / 2 + 7);
                        
                        height += IapText.IAP_ITEM_HEIGHT * 0.8f;
                    }
                    
                    IapItem item = Instantiate<IapItem> (this.iapItemPrefab, this.content.transform);
                    item.iapIndex = i;
                    item.Show(0);
                    item.transform.localPosition = new Vector2(viewport.sizeDelta.x / 2, -height - IapItem.IAP_ITEM_HEIGHT / 2);
                    item.GetComponent<CommonButton>().OnClick.AddListener(() =>
                    {
                        this.BuyButton(item.iapIndex);
                    });
                    height += IapItem.IAP_ITEM_HEIGHT;
                }
                // Bundle Offers
                else {
                    if(!isBundleTypeTitleOn)
                    {
                        isBundleTypeTitleOn = true;
                        
                        IapText title = Instantiate<IapText> (this.iapItemTitlePrefab, this.content.transform);
                        title.textTitle.text = "Bundle Offers";
                        title.textTitle.fontSize = (int)(title.textTitle.fontSize * 0.8f);
                        title.textTitle.color = this.iapTitleColor;
                        title.transform.localPosition = new Vector2(viewport.sizeDelta.x / 2, -height - IapText.IAP_ITEM_HEIGHT / 2 + 7);
                        
                        height += IapText.IAP_ITEM_HEIGHT * 0.8f;
                    }
                    
                    IapItemPack item = Instantiate<IapItemPack> (this.iapItemPackPrefab, this.content.transform);
                    item.iapIndex = i;
                    item.Show(0);
                    item.transform.localPosition = new Vector2(viewport.sizeDelta.x / 2, -height - IapItemPack.IAP_ITEM_HEIGHT / 2);
                    item.GetComponent<CommonButton>().OnClick.AddListener(() =>
                    {
                        this.BuyButton(item.iapIndex);
                    });
                    height += IapItemPack.IAP_ITEM_HEIGHT;
                }
            }

            // Called with false to decide whether to show the button; OfferWallButton calls it
            // with true.
            if (AdsManager.Instance.ShowOfferWallAtShop(false))
            {
                this.offerWallButton.SetActive(true);
                this.background.sizeDelta = new Vector2(this.background.sizeDelta.x, 1100);
            } else
            {
                this.offerWallButton.SetActive(false);
                this.background.sizeDelta = new Vector2(this.background.sizeDelta.x, 1000);
            }

            // Deferred through Invoke rather than set directly, so the scroll position is applied
            // on a later update, after the rebuilt content is in place.
            Invoke ("SetPossitionInvoke", 0);

            // The base pop-up is shown with the caller's delay only after the list has been
            // rebuilt.
            base.ShowPopUp(aDelay);
        } else
        {
            // Uninitialized store: only a localized not-ready message appears.
            ELSingleton<MessagePopUp>.Instance.ShowPopUp(ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_MENU_SHOP_NOT_READY), null, 0);
        }
    }
    /// <summary>
    /// Scheduled by ShowPopUp with zero delay after each rebuild.
    /// </summary>
    public void SetPossitionInvoke()
    {
        this.scrollRect.verticalNormalizedPosition = 2;
    }
    public void BuyButton(int iapIndex)
    {
        // iapIndex indexes the full iaps list, so that list must stay unchanged between building
        // the shop and the tap.
        IapManager.Instance.BuyProductID(ApplicationLiveXmlSettings.Instance.iaps[iapIndex].iap);

        // 팝업 닫기
        this.HidePopUp(0);
    }
    public void RestoreButton()
    {
        // The pop-up closes right after the restore request, without waiting for its result.
        IapManager.Instance.RestorePurchases();
        // 팝업 닫기
        this.HidePopUp(0);
    }
    public void OfferWallButton()
    {
        // Passes true, whereas ShowPopUp passes false only to set the button's visibility; the
        // return value leads to no further action here.
        if (AdsManager.Instance.ShowOfferWallAtShop(true))
        {
            
        }
    }
#endregion
    
}
