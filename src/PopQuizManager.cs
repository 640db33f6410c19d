/*
 * Times the pop quiz. nextAvailableTime holds when it next opens, and DateTime.MaxValue means it
 * is not yet scheduled. Check records the callback and schedules the first opening. Update fires
 * the callback once that time passes, and Consume schedules the next opening.
 */
using System;
using UnityEngine;

public class PopQuizManager : ELSingleton<PopQuizManager> {
     public bool isAvailable;
     public DateTime nextAvailableTime = DateTime.MaxValue;
     private MonoBehaviour callbackObject;
     private string callback;
     private const float testTime = 5f;
     
     public void Check(MonoBehaviour callbackObject, string callback) {
          this.callbackObject = callbackObject;
          this.callback = callback;
          if (nextAvailableTime == DateTime.MaxValue) {
               SetupNextTime();
          }
     }

     public void Update() {
          if (nextAvailableTime < DateTime.Now && !isAvailable) {
               isAvailable = true;
               // Invoke with a 0 delay calls the named method on the stored object. The
               // isAvailable flag keeps it from firing again until SetupNextTime clears it.
               callbackObject.Invoke(callback, 0f);
               ELSingleton<ApplicationSettings>.Instance.Save(false);
               ELSingleton<AdsManager>.Instance.DailyBonusAttempts = 0;
          }
     }

     public void Consume() {
          SetupNextTime();
     }

     private void SetupNextTime() {
          isAvailable = false;
          double span = ELSingleton<ApplicationLiveXmlSettings>.Instance.popQuizConfig.timeSpan;
          if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debug) {
               nextAvailableTime = DateTime.Now.AddMinutes(span);
          } else {
               nextAvailableTime = DateTime.Now.AddDays(span);
          }
          ELSingleton<ApplicationSettings>.Instance.Save(false);
     }
}
