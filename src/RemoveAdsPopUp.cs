/*
 * Decides, each time it is called, whether to show a remove-ads offer. It uses a count of views
 * this session, a daily show limit and a frequency from the live settings. Once the limit is
 * reached, it stores today's date and saves the settings, which blocks further shows that day.
 */
using UnityEngine;
using System;

public class RemoveAdsPopUp : CommonPopUp<RemoveAdsPopUp> {
    /// <summary>
    /// adsViewed and showNum are reset in Awake, so they count within one session only.
    /// </summary>
    private int    adsViewed;
    private int    showNum;
    private string dateNow;

    private string dateShow;
    /// <summary>
    /// DateShow exposes the blocked date so it can be read and set from outside.
    /// </summary>
    public String DateShow {
        get { return dateShow; }
        set { dateShow = value; }
    }

    public RemoveAdsPopUp() {}

    public void	ShowPopUp(float aDelay = 0f) {
        adsViewed++;
        // Shows happen at adStart and then every showFrequency views. With adStart 3 and
        // showFrequency 2, they come on views 3, 5 and 7. The showFrequency > 0 test precedes the
        // modulo, so a zero frequency never divides.
        if (adsViewed >= ApplicationLiveXmlSettings.Instance.removeAdsConfig.adStart
            && showNum < ApplicationLiveXmlSettings.Instance.removeAdsConfig.showLimit
            && !string.Equals(dateNow, dateShow)
            && ApplicationLiveXmlSettings.Instance.removeAdsConfig.showFrequency > 0
            && (adsViewed - ApplicationLiveXmlSettings.Instance.removeAdsConfig.adStart) % ApplicationLiveXmlSettings.Instance.removeAdsConfig.showFrequency == 0) { 
            showNum++;
            base.ShowPopUp(aDelay);
        }

        if (showNum == ApplicationLiveXmlSettings.Instance.removeAdsConfig.showLimit) {
            dateShow = dateNow;
            ApplicationSettings.Instance.Save(false);
        }
    }

    private void Awake() {
        adsViewed = 0;
        showNum = 0;
        // Dates are compared as local yyyy/MM/dd strings, fixed when Awake runs.
        dateNow = DateTime.Now.ToString("yyyy/MM/dd");
        dateShow = string.Empty;
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            HidePopUp(0f);
        }
    }

    public void ExitButton() {
        HidePopUp(0f);
    }

    public void ShopButton() {
        HidePopUp(0f);
        ShopPopUp.Instance.ShowPopUp(0.5f);
    }
}
