/*
 * A thank-you pop-up that closes on its exit button or on the Escape/back key, and does nothing
 * else.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ThankYouPopUp : CommonPopUp<ThankYouPopUp> {

#region UNITY
    void Update()
    {
        // back button
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            this.HidePopUp(0);
        }
    }
#endregion

#region Tap Event
    public void ExitButton()
    {
        // 팝업 닫기
        this.HidePopUp(0);
    }
#endregion

#region Action

#endregion
    
}
