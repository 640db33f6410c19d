/*
 * Rebuilds the local Android notifications from quest state and the live settings.
 * ScheduleNotifications cancels every pending notification and clears each quest's notified mark.
 * It then fills each configured slot with one message. It tries, in order, a quest ready for its
 * award, a priority quest, and any active quest. As a last resort, once per run, it uses the
 * daily-bonus text for a slot at least as far out as the pop quiz interval. ScheduleNotification
 * adds a random emoji prefix and posts the message with the slot index as its id.
 */
using System;
using UnityEngine;
using Assets.SimpleAndroidNotifications;

public class NotificationsManager : ELSingleton<NotificationsManager> {
     public void RegisterNotifications() {
     }

     public void CancelNotifications() {
          NotificationManager.CancelAll();
     }

     public void ScheduleNotifications() {
          // Cancelling first means a slot that finds no message this time leaves no stale
          // notification behind.
          CancelNotifications();
          // Quest and settings data are not read until loading is complete, so pending
          // notifications stay cancelled until then.
          if (!ELSingleton<ApplicationSettings>.Instance.isLoadCompleted) {
               return;
          }
          QuestManager questManager = ELSingleton<QuestManager>.Instance;
          ApplicationLiveXmlSettings liveSettings = ELSingleton<ApplicationLiveXmlSettings>.Instance;
          // Clearing the marks lets each quest be picked at most once per run, so two slots never
          // carry the same quest.
          questManager.ResetAllNotified();
          bool popQuizUsed = false;
          for (int index = 0; index < liveSettings.notificationConfigs.Count; index++) {
               bool found = false;
               float time = 0f;
               string message = string.Empty;
               int count = questManager.Quests.Count;

               // Each pass starts at a random quest and wraps modulo the count: with 4 quests and
               // offset 2, the order is 2, 3, 0, 1. With no quests the loops do not run, and only
               // the pop quiz fallback can fill a slot.
               int offset = UnityEngine.Random.Range(0, count);
               for (int i = 0; i < count; i++) {
                    var quest = questManager.Quests[(i + offset) % count];
                    string text = questManager.GetNotificationTextAward(quest.type);
                    // An empty text disqualifies a quest for this tier only; the later tiers ask
                    // for their own text.
                    if (!quest.isNotified && quest.isActive && quest.isReady && !string.Equals(text, string.Empty)) {
                         quest.isNotified = true;
                         found = true;
                         time = liveSettings.notificationConfigs[index].timeSpan;
                         message = text;
                         break;
                    }
               }

               if (!found) {
                    offset = UnityEngine.Random.Range(0, count);
                    for (int i = 0; i < count; i++) {
                         var quest = questManager.Quests[(i + offset) % count];
                         string text = questManager.GetNotificationTextPriority(quest.type);
                         if (!quest.isNotified && quest.isActive && quest.isPriority && !string.Equals(text, string.Empty)) {
                              quest.isNotified = true;
                              found = true;
                              time = liveSettings.notificationConfigs[index].timeSpan;
                              message = text;
                              break;
                         }
                    }
               }

               if (!found) {
                    offset = UnityEngine.Random.Range(0, count);
                    for (int i = 0; i < count; i++) {
                         var quest = questManager.Quests[(i + offset) % count];
                         string text = questManager.GetNotificationTextGeneric(quest.type);
                         if (!quest.isNotified && quest.isActive && !string.Equals(text, string.Empty)) {
                              quest.isNotified = true;
                              found = true;
                              time = liveSettings.notificationConfigs[index].timeSpan;
                              message = text;
                              break;
                         }
                    }
               }

               // The daily-bonus message fills at most one slot per run, and only a slot whose
               // delay is not shorter than the pop quiz interval.
               if (!found && !popQuizUsed && liveSettings.notificationConfigs[index].timeSpan >= liveSettings.popQuizConfig.timeSpan) {
                    popQuizUsed = true;
                    found = true;
                    time = liveSettings.notificationConfigs[index].timeSpan;
                    message = ELSingleton<LanguageSettings>.Instance.GetString(LanguageSettings.CONST_TEXT_MENU_DAILY_BONUS_NOTIFICATION);
               }

               if (found) {
                    ScheduleNotification(index, time, message);
               }
          }
     }

     private void ScheduleNotification(int aIndex, float aTime, string aMessage) {
          bool debug = ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debug;
          if (debug) {
               Debug.Log("notification [" + aIndex + "] " + aTime + " " + (aMessage != null ? aMessage : "null"));
          }
          // Slots with no positive delay or an empty message are skipped, although the debug log
          // above still records them.
          if (aTime <= 0f || aMessage == null || string.Equals(aMessage, string.Empty)) {
               return;
          }
          LanguageSettings language = ELSingleton<LanguageSettings>.Instance;
          // Random.Range with ints excludes its upper bound, so the key combines the emoji
          // constant with a number from 0 to 11.
          string emoji = language.DecodeEncodedNonAsciiCharacters(language.GetString(LanguageSettings.CONST_TEXT_QUEST_EMOJI + UnityEngine.Random.Range(0, EMOJI_NUM)));
          aMessage = string.Format("{0} {1}", emoji, aMessage);
          // The slot index becomes the notification id, so rescheduling a slot replaces it. The
          // delay is read as minutes in debug builds and as days otherwise, so a value of 2 means
          // two minutes or two days.
          NotificationParams notification = new NotificationParams {
               Id = aIndex,
               Delay = debug ? TimeSpan.FromMinutes(aTime) : TimeSpan.FromDays(aTime),
               Title = "Word U",
               Message = aMessage,
               Ticker = "Ticker",
               Sound = true,
               Vibrate = true,
               Light = true,
               SmallIcon = NotificationIcon.Heart,
               SmallIconColor = new Color(0.804f, 0.18f, 0.204f),
               LargeIcon = "app_icon"
          };
          NotificationManager.SendCustom(notification);
     }

     private static int EMOJI_NUM = 12;
}
