// Stand-in for the phone's ad services (banner, interstitials, cross-promotion): each call is recorded and logged; no ad is loaded or shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NativeServices
{
    public static class Ads
    {
        // Every call, e.g. "ShowBanner(id, 5, -2, -1)", "HideBanner()", "ShowInterstitial(Startup)".
        public static readonly List<string> Calls = new List<string>();

        // Whether the game asked for the banner to be shown (and has not hidden it since).
        public static bool BannerVisible { get; private set; }

        // Size in pixels of the loaded banner: always zero, as no banner is received.
        public static Vector2 BannerSize
        {
            get { return Vector2.zero; }
        }

        // Never raised: no ad is shown, so none is tapped (1 banner, 2 interstitial, 3 video) and
        // no interstitial ends.
        public static event Action<int> Clicked
        {
            add { }
            remove { }
        }

        public static event Action InterstitialStopped
        {
            add { }
            remove { }
        }

        static Ads()
        {
            Player.Resetting += () =>
            {
                Calls.Clear();
                BannerVisible = false;
            };
        }

        static void Record(string call)
        {
            Calls.Add(call);
            Debug.Log("[Ads] " + call);
        }

        public static void ShowBanner(string adId, char size, int x, int y)
        {
            BannerVisible = true;
            Record("ShowBanner(" + adId + ", " + size + ", " + x + ", " + y + ")");
        }

        public static void HideBanner()
        {
            BannerVisible = false;
            Record("HideBanner()");
        }

        public static void RemoveBanner()
        {
            BannerVisible = false;
            Record("RemoveBanner()");
        }

        public static void ShowInterstitial(string location)
        {
            Record("ShowInterstitial(" + location + ")");
        }

        public static void ShowCrossPromotion()
        {
            Record("ShowCrossPromotion()");
        }
    }
}
