// Stand-in for the EasyMobile plug-in: the ad service, the phone's native alerts, local
// notifications and the store review prompt. Ads are ready only while the runtime is initialized
// and the device is online; a shown ad completes on the next frame. Alerts are answered on stdin.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMobile
{
    public enum RewardedAdNetwork { UnityAds, AdMob }

    public enum InterstitialAdNetwork { UnityAds, AdMob }

    public enum BannerAdPosition { Top, Bottom }

    public class AdPlacement
    {
        public string Name { get; }
        AdPlacement(string name) { Name = name; }
        public static AdPlacement Default { get; } = new AdPlacement("Default");
        public static AdPlacement PlacementWithName(string name) => new AdPlacement(name);
    }

    public class AdLocation
    {
        public string Name { get; }
        internal AdLocation(string name) { Name = name; }
    }

    public static class RuntimeManager
    {
        internal static bool initialized;

        public static void Init()
        {
            initialized = true;
            Debug.Log("EasyMobile runtime initialized");
        }

        public static bool IsInitialized() => initialized;
    }

    public static class Advertising
    {
        public static event Action<RewardedAdNetwork, AdLocation> RewardedAdCompleted;
        public static event Action<InterstitialAdNetwork, AdLocation> InterstitialAdCompleted;

        public static bool IsBannerShown { get; private set; }
        public static bool? DataPrivacyConsent { get; private set; }

        static bool Ready => RuntimeManager.IsInitialized() && Application.internetReachability != NetworkReachability.NotReachable;

        public static void ShowBannerAd(BannerAdPosition position)
        {
            IsBannerShown = true;
            Debug.Log("Banner ad shown at " + position);
        }

        public static void HideBannerAd()
        {
            IsBannerShown = false;
            Debug.Log("Banner ad hidden");
        }

        public static void GrantDataPrivacyConsent() => DataPrivacyConsent = true;
        public static void RevokeDataPrivacyConsent() => DataPrivacyConsent = false;

        /// <summary>
        /// Readiness here ignores the network and the placement and depends only on initialization
        /// and connectivity, while the real plug-in reports whether an ad is loaded for that
        /// network.
        /// </summary>
        public static bool IsRewardedAdReady(RewardedAdNetwork network, AdPlacement placement) => Ready;

        public static bool IsInterstitialAdReady(InterstitialAdNetwork network, AdPlacement placement = null) => Ready;

        public static void ShowRewardedAd(RewardedAdNetwork network, AdPlacement placement)
        {
            if (!Ready) return;
            Debug.Log("Rewarded ad " + placement.Name + " shown");
            // Every rewarded ad shown here completes on the next frame; the real plug-in can
            // instead end one with RewardedAdSkipped, which this stub never raises.
            Host.Later(() => RewardedAdCompleted?.Invoke(network, new AdLocation(placement.Name)));
        }

        public static void ShowInterstitialAd(InterstitialAdNetwork network, AdPlacement placement)
        {
            if (!Ready) return;
            Debug.Log("Interstitial ad " + placement.Name + " shown");
            Host.Later(() => InterstitialAdCompleted?.Invoke(network, new AdLocation(placement.Name)));
        }

        internal static void Reset()
        {
            RewardedAdCompleted = null;
            InterstitialAdCompleted = null;
            IsBannerShown = false;
            DataPrivacyConsent = null;
        }
    }

    public class NativeUI
    {
        public class AlertPopup
        {
            public event Action<int> OnComplete;
            internal void Complete(int buttonIndex) => OnComplete?.Invoke(buttonIndex);
        }

        public static AlertPopup ShowTwoButtonAlert(string title, string message, string button1, string button2)
            => Show(title, message, button1, button2);

        public static AlertPopup ShowThreeButtonAlert(string title, string message, string button1, string button2, string button3)
            => Show(title, message, button1, button2, button3);

        // Writes the alert to stdout and reads the chosen button's number from stdin; at the end
        // of input the alert stays open.
        static AlertPopup Show(string title, string message, params string[] buttons)
        {
            Console.WriteLine(title);
            Console.WriteLine(message);
            for (int i = 0; i < buttons.Length; i++) Console.WriteLine("  " + i + ") " + buttons[i]);
            var alert = new AlertPopup();
            string line;
            while ((line = Console.In.ReadLine()) != null)
                if (int.TryParse(line.Trim(), out int choice) && choice >= 0 && choice < buttons.Length)
                {
                    Host.Later(() => alert.Complete(choice));
                    break;
                }
            return alert;
        }
    }

    public class NotificationContent
    {
        public string title;
        public string body;
    }

    public static class Notifications
    {
        public static bool? DataPrivacyConsent { get; private set; }
        public static readonly List<NotificationContent> Scheduled = new List<NotificationContent>();

        public static void GrantDataPrivacyConsent() => DataPrivacyConsent = true;
        public static void RevokeDataPrivacyConsent() => DataPrivacyConsent = false;

        public static void ScheduleLocalNotification(TimeSpan delay, NotificationContent content)
        {
            // The notification is only recorded and logged and never delivered, whereas the real
            // plug-in hands it to the operating system.
            Scheduled.Add(content);
            Debug.Log("Notification \"" + content.title + "\" scheduled in " + delay);
        }

        internal static void Reset()
        {
            DataPrivacyConsent = null;
            Scheduled.Clear();
        }
    }

    public static class StoreReview
    {
        public static int RequestCount { get; internal set; }

        public static void RequestRating()
        {
            // Only counts and logs the request; the real call asks the platform for its review
            // prompt.
            RequestCount++;
            Debug.Log("Store review requested");
        }
    }
}
