/*
 * Connects the game to Unity IAP. It registers each product listed in the live XML settings,
 * answers price queries, starts purchases and Apple restores, and turns completed transactions
 * into rewards. InitializePurchasing must run first. The store replies through OnInitialized,
 * which fills the static fields that IsInitialized checks, and until then every query or purchase
 * shows "Shop is not ready". ProcessPurchase matches the product id against the settings list,
 * grants coins, hints or ad removal, and animates the gains on any active window. It reads the
 * purchaseStarted and restoreStarted flags to choose popups and analytics, and errors are logged
 * and shown through ReportError.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class IapManager : ELSingleton<IapManager>, IStoreListener {
     /// <summary>
     /// These are static, so the controller and extension provider set by OnInitialized are shared
     /// by every IapManager instance. Both must be non-null for IsInitialized to pass.
     /// </summary>
     private static IStoreController m_StoreController;
     private static IExtensionProvider m_StoreExtensionProvider;
     /// <summary>
     /// Sprites for the hint icons flown toward the coin target after a purchase, one per hint
     /// type.
     /// </summary>
     public Sprite imageChoice;
     public Sprite imageWizzard;
     public Sprite imageReveal;
     public Sprite imageInspire;
     /// <summary>
     /// Set true by ProcessPurchase for any purchase whose id matches a settings entry, whatever
     /// its type. Nothing in this class sets it back to false.
     /// </summary>
     public bool initialOfferConsummed;
     /// <summary>
     /// Set by BuyProductID and RestorePurchases, and cleared at the end of ProcessPurchase or in
     /// OnPurchaseFailed. ProcessPurchase reads these flags to choose the confirmation popup, and
     /// only purchaseStarted enables analytics.
     /// </summary>
     private bool purchaseStarted;
     private bool restoreStarted;

     public void InitializePurchasing() {
          // Returns early so a second call does not register the catalog again once the store is
          // up.
          if (IsInitialized()) {
               return;
          }
          ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
          foreach (ApplicationLiveXmlSettings.Iap iap in ELSingleton<ApplicationLiveXmlSettings>.Instance.iaps) {
               // Normal packs are registered as consumable so they can be bought repeatedly. Every
               // other type, including RemoveAds, is registered as non-consumable.
               builder.AddProduct(iap.iap, iap.type == ApplicationLiveXmlSettings.IapType.Normal ? ProductType.Consumable : ProductType.NonConsumable);
          }
          // This call is asynchronous: the result comes back later through OnInitialized or
          // OnInitializeFailed.
          UnityPurchasing.Initialize(this, builder);
     }

     public bool IsInitialized() {
          return m_StoreController != null && m_StoreExtensionProvider != null;
     }

     /// <summary>
     /// Returns the localized price as a double. It returns 0 when the store is not ready or the
     /// product is unknown or unavailable, and in that case the player also sees an error popup.
     /// </summary>
     public double getPrice(string productId) {
          if (IsInitialized()) {
               Product product = m_StoreController.products.WithID(productId);
               if (product != null && product.availableToPurchase) {
                    return decimal.ToDouble(product.metadata.localizedPrice);
               }
               ReportError("Not purchasing product, either is not found or is not available for purchase");
          } else {
               ReportError("Shop is not ready. Try again later.");
          }
          return 0d;
     }

     /// <summary>
     /// Same checks as getPrice, but returns the store-formatted price text, or null on failure.
     /// </summary>
     public string getPriceString(string productId) {
          if (IsInitialized()) {
               Product product = m_StoreController.products.WithID(productId);
               if (product != null && product.availableToPurchase) {
                    return product.metadata.localizedPriceString;
               }
               ReportError("Not purchasing product, either is not found or is not available for purchase");
          } else {
               ReportError("Shop is not ready. Try again later.");
          }
          return null;
     }

     /// <summary>
     /// Returns the product's ISO 4217 currency code, or null on failure after showing the error.
     /// </summary>
     public string getCurrency(string productId) {
          if (IsInitialized()) {
               Product product = m_StoreController.products.WithID(productId);
               if (product != null && product.availableToPurchase) {
                    return product.metadata.isoCurrencyCode;
               }
               ReportError("Not purchasing product, either is not found or is not available for purchase");
          } else {
               ReportError("Shop is not ready. Try again later.");
          }
          return null;
     }

     public void BuyProductID(string productId) {
          if (!IsInitialized()) {
               ReportError("Shop is not ready. Try again later.");
               return;
          }
          Product product = m_StoreController.products.WithID(productId);
          if (product != null && product.availableToPurchase) {
               Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
               // Set before InitiatePurchase so that the completion arriving in ProcessPurchase is
               // treated as a purchase the player started, with a popup and analytics.
               purchaseStarted = true;
               m_StoreController.InitiatePurchase(product);
          } else {
               ReportError("Not purchasing product, either is not found or is not available for purchase");
          }
     }

     public void RestorePurchases() {
          if (!IsInitialized()) {
               ReportError("Shop is not ready. Try again later.");
               return;
          }
          // Restore is only attempted on iOS and macOS players; other platforms get an error
          // popup.
          if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
               Debug.Log("RestorePurchases started ...");
               IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
               // Restored products arrive through ProcessPurchase, which shows the
               // restore-completed popup while this flag is set. The callback below only logs the
               // result.
               restoreStarted = true;
               // Called when a restore statement is returned from the Apple Server.
               apple.RestoreTransactions(result => {
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
               });
          } else {
               ReportError("Not supported on this platform. Current = " + Application.platform);
          }
     }

     public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
          Debug.Log("OnInitialized: PASS");
          // These two assignments are what make IsInitialized return true.
          m_StoreController = controller;
          m_StoreExtensionProvider = extensions;
     }

     public void OnInitializeFailed(InitializationFailureReason error) {
          ReportError("Initialization Failure Reason:" + error);
     }
     
        // Called when a purchase completes.
     public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
          Product product = args.purchasedProduct;
          // A product whose id matches no settings entry grants nothing, but the flags are still
          // cleared and the transaction is still reported Complete.
          foreach (ApplicationLiveXmlSettings.Iap iap in ELSingleton<ApplicationLiveXmlSettings>.Instance.iaps) {
               // The comparison is ordinal, so ids must match exactly, including case. There is no
               // break after a match, so if the list holds the same id twice, every matching entry
               // is granted.
               if (!string.Equals(product.definition.id, iap.iap, StringComparison.Ordinal)) {
                    continue;
               }
               Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", product.definition.id));
               initialOfferConsummed = true;
               // A Normal pack can carry coins, every hint type and an ad-removal flag at once.
               // Any noads value above zero turns ads off.
               if (iap.type == ApplicationLiveXmlSettings.IapType.Normal) {
                    ELSingleton<CoinsManager>.Instance.AddCoins(iap.coins);
                    HintManager hints = ELSingleton<HintManager>.Instance;
                    hints.ChangeAmount(HintManager.HintType.Choice, iap.choices);
                    hints.ChangeAmount(HintManager.HintType.Inspire, iap.inspires);
                    hints.ChangeAmount(HintManager.HintType.Reveal, iap.reveals);
                    hints.ChangeAmount(HintManager.HintType.Wizard, iap.wizards);
                    if (iap.noads > 0) {
                         ELSingleton<AdsManager>.Instance.TurnOff();
                    }
                    // Each of the four windows that is active and enabled plays the same reward
                    // animation. Inactive windows are skipped.
                    MenuWindow menuWindow = ELSingleton<MenuWindow>.Instance;
                    if (menuWindow.isActiveAndEnabled) {
                         if (iap.coins > 0) {
                              // The counter is credited all but 50 coins at once, and 50 coin
                              // sprites are released toward the coin target. A 200-coin pack adds
                              // 150 immediately and releases 50 sprites.
                              menuWindow.coinText.AddCoins(iap.coins - 50);
                              menuWindow.coinsPod.ReleaseCoinsRadial(50, menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 2.2f, 2.2f, false, 0f);
                         }
                         // Math.Min caps each hint burst at 5 icons: 12 choices release 5, 3
                         // release 3, and 0 passes a count of 0.
                         menuWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageChoice, Math.Min(5, iap.choices), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         menuWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageInspire, Math.Min(5, iap.inspires), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         menuWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageReveal, Math.Min(5, iap.reveals), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         menuWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageWizzard, Math.Min(5, iap.wizards), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                    }
                    GameWindow gameWindow = ELSingleton<GameWindow>.Instance;
                    if (gameWindow.isActiveAndEnabled) {
                         if (iap.coins > 0) {
                              gameWindow.scoreButton.AddCoins(iap.coins - 50);
                              gameWindow.coinPod.ReleaseCoinsRadial(50, gameWindow.transform.position, gameWindow.scoreButton.coinTarget.transform.position, 1f, 2.2f, 2.2f, false, 0f);
                         }
                         gameWindow.coinPod.ReleaseCoinsRadialCustomImage(imageChoice, Math.Min(5, iap.choices), gameWindow.transform.position, gameWindow.scoreButton.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         gameWindow.coinPod.ReleaseCoinsRadialCustomImage(imageInspire, Math.Min(5, iap.inspires), gameWindow.transform.position, gameWindow.scoreButton.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         gameWindow.coinPod.ReleaseCoinsRadialCustomImage(imageReveal, Math.Min(5, iap.reveals), gameWindow.transform.position, gameWindow.scoreButton.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         gameWindow.coinPod.ReleaseCoinsRadialCustomImage(imageWizzard, Math.Min(5, iap.wizards), gameWindow.transform.position, gameWindow.scoreButton.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         // The game window also re-runs Setup on its four hint buttons after the
                         // hint amounts have changed.
                         gameWindow.inspireButton.Setup();
                         gameWindow.choiceButton.Setup();
                         gameWindow.wizardButton.Setup();
                         gameWindow.revealButton.Setup();
                    }
                    ConferenceWindow conferenceWindow = ELSingleton<ConferenceWindow>.Instance;
                    if (conferenceWindow.isActiveAndEnabled) {
                         if (iap.coins > 0) {
                              conferenceWindow.coinText.AddCoins(iap.coins - 50);
                              conferenceWindow.coinsPod.ReleaseCoinsRadial(50, conferenceWindow.transform.position, conferenceWindow.coinTarget.transform.position, 1f, 2.2f, 2.2f, false, 0f);
                         }
                         conferenceWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageChoice, Math.Min(5, iap.choices), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         conferenceWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageInspire, Math.Min(5, iap.inspires), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         conferenceWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageReveal, Math.Min(5, iap.reveals), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         conferenceWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageWizzard, Math.Min(5, iap.wizards), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                    }
                    LevelWindow levelWindow = ELSingleton<LevelWindow>.Instance;
                    if (levelWindow.isActiveAndEnabled) {
                         if (iap.coins > 0) {
                              levelWindow.coinText.AddCoins(iap.coins - 50);
                              levelWindow.coinsPod.ReleaseCoinsRadial(50, levelWindow.transform.position, levelWindow.coinTarget.transform.position, 1f, 2.2f, 2.2f, false, 0f);
                         }
                         levelWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageChoice, Math.Min(5, iap.choices), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         levelWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageInspire, Math.Min(5, iap.inspires), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         levelWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageReveal, Math.Min(5, iap.reveals), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                         levelWindow.coinsPod.ReleaseCoinsRadialCustomImage(imageWizzard, Math.Min(5, iap.wizards), menuWindow.transform.position, menuWindow.coinTarget.transform.position, 1f, 0.9f, 0.9f, false, 0f);
                    }
               } else if (iap.type == ApplicationLiveXmlSettings.IapType.RemoveAds) {
                    // A RemoveAds product only turns ads off. It grants no coins or hints and
                    // plays no animation.
                    ELSingleton<AdsManager>.Instance.TurnOff();
               }
               // Only a transaction that arrives while this flag is set shows the
               // purchase-completed popup and sends analytics. Transactions arriving with the flag
               // clear, such as restores, do not.
               if (purchaseStarted) {
                    ELSingleton<MessagePopUp>.Instance.ShowPopUp(ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_MENU_PURCHASE_COMPLETED), null, 1f);
                    ProductMetadata metadata = product.metadata;
                    // Analytics are sent only when the title, id, transaction id and currency are
                    // all present and the price is non-zero. This means a free or incomplete
                    // listing is never reported as revenue.
                    if (metadata.localizedTitle != null && product.definition.id != null && product.transactionID != null && metadata.isoCurrencyCode != null && decimal.ToDouble(metadata.localizedPrice) != 0d) {
                         double price = decimal.ToDouble(metadata.localizedPrice);
                         ELSingleton<AnalyticsManager>.Instance.FlurryAndroidTransactionEvent(metadata.localizedTitle, product.definition.id, 1, price, metadata.isoCurrencyCode, product.transactionID);
                         string contentType;
                         // Describes the content for the event: a 200-coin pack becomes "200
                         // coins".
                         if (iap.type == ApplicationLiveXmlSettings.IapType.Normal) {
                              contentType = string.Format("{0} coins", iap.coins);
                         } else if (iap.type == ApplicationLiveXmlSettings.IapType.RemoveAds) {
                              contentType = "no ads";
                         } else {
                              contentType = "unknown";
                         }
                         Dictionary<string, string> parameters = new Dictionary<string, string>();
                         parameters.Add("af_revenue", price.ToString());
                         parameters.Add("af_price", price.ToString());
                         parameters.Add("af_currency", metadata.isoCurrencyCode);
                         parameters.Add("af_quantity", "1");
                         parameters.Add("af_content_type", contentType);
                         // The level reported is the top level number of the normal level set plus
                         // one, so top level 9 reports 10.
                         parameters.Add("af_level", (ELSingleton<ApplicationLevelsSettings>.Instance.levelSetNormal.GetTopLevelData().levelNumber + 1).ToString());
                         ELSingleton<AnalyticsManager>.Instance.Event("af_purchase", parameters);
                    }
               }
               if (restoreStarted) {
                    ELSingleton<MessagePopUp>.Instance.ShowPopUp(ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_MENU_RESTORE_COMPLETED), null, 1f);
               }
          }
          // Both flags are cleared after every processed transaction. This keeps a later
          // transaction that arrives on its own from being mistaken for one the player started.
          purchaseStarted = false;
          restoreStarted = false;
          // Complete tells Unity IAP the transaction is finished and need not be delivered again,
          // so all rewards must already be granted by this point.
          return PurchaseProcessingResult.Complete;
     }
     
        // Called if a purchase fails.
     public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
          // The flags are cleared so that the next ProcessPurchase is not treated as belonging to
          // this failed purchase.
          purchaseStarted = false;
          restoreStarted = false;
          // A user cancel gets its own message; every other failure reason shares one generic
          // message.
          if (failureReason == PurchaseFailureReason.UserCancelled) {
               ReportError("User cancelled the purchase.");
          } else {
               ReportError("Purchase Failed. Try again later.");
          }
     }

     public void ReportError(string message) {
          // Logs the message and shows it in a popup with 0 as the third argument. ProcessPurchase
          // shows its success popups with 1 instead.
          Debug.Log(message);
          ELSingleton<MessagePopUp>.Instance.ShowPopUp(message, null, 0f);
     }
}
