namespace Assets.SimpleAndroidNotifications
{
    using System;
	using UnityEngine;

    /// <summary>
    /// Represent params that are required to show or update notification
    /// </summary>
    public class NotificationParams
    {
        /// <summary>
        /// Unique notification id. Is required to update notification. Can't be equal 0.
        /// </summary>
        public int Id;
		
		/// <summary>
        /// In how much time notification should appears.
		/// Set TimeSpan.Zero to show notification right now.
        /// </summary>
		public TimeSpan Delay;
        
		/// <summary>
        /// Notification title
        /// </summary>
        public string Title;

        /// <summary>
        /// Notification message
        /// </summary>
        public string Message;

        /// <summary>
        /// Ticker is a notification message that briefly displays on the tool bar (in the notification bar).
        /// </summary>
        public string Ticker;
        
        /// <summary>
        /// Turn on sound when notification displays.
        /// </summary>
        public bool Sound = true;

        /// <summary>
        /// Turn on vibration when notification displays. Requires "android.permission.VIBRATE" Android permission
        /// </summary>
        public bool Vibrate = true;

        /// <summary>
        /// Turn on light indication when notification appear on the screen.
        /// </summary>
        public bool Light = true;

        /// <summary>
        /// Build-in notification's icon/picture
        /// </summary>
        public NotificationIcon SmallIcon;

        /// <summary>
        /// Notification's icon color
        /// </summary>
        public Color SmallIconColor;

        /// <summary>
        /// Large notification's picture. Large icon is loaded from Android resources,
        /// so this name is android resource name without postfix.
        /// E.g. it is android resource "big_image.png" for xxxhdpi screens
        /// and "big_image.png" for /drawable folder
        /// and "r:/resources/drawable/SomeImage.png" for Unity Editor.
        /// </summary>
        public string LargeIcon;
    }

    /// <summary>
    /// Each member goes with the ic_stat_ resource named beside it. Keep that pairing when adding
    /// icons.
    /// </summary>
    public enum NotificationIcon
    {
        /// <summary>
        /// Android resource icon name - "ic_stat_bell"
        /// </summary>
        Bell,
        /// <summary>
        /// Android resource icon name - "ic_stat_clock"
        /// </summary>
        Clock,
        /// <summary>
        /// Android resource icon name - "ic_stat_event"
        /// </summary>
        Event,
        /// <summary>
        /// Android resource icon name - "ic_stat_heart"
        /// </summary>
        Heart,
        /// <summary>
        /// Android resource icon name - "ic_stat_message"
        /// </summary>
        Message,
        /// <summary>
        /// Android resource icon name - "ic_stat_star"
        /// </summary>
        Star,
    }
}
