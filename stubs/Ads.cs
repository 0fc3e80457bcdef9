// Stand-ins for the ad services, which no network reaches here: Unity Ads, Google Mobile Ads and the native
// banner panel (NativeBannerAdScene). None is rebuilt; a shown ad or banner is printed with its placement.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        static bool initialized;

        // Settings that only a test's own call changes: which placements are ready, and what a shown ad reports.
        public static Func<string, bool> ready = placementId => true;
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static bool IsReady(string placementId) => initialized && ready(placementId);

        // The ad ends, and reports its result, on a later frame.
        public static void Show(string placementId, ShowOptions showOptions = null) {
            Debug.Log("Ad shown: " + placementId);
            if (showOptions != null) MonoBehaviour.Later(0, null, () => showOptions.resultCallback(result));
        }

        public static class Banner {
            public static void Show(string placementId) => Debug.Log("Banner shown: " + placementId);

            public static void Hide(bool destroy) => Debug.Log("Banner hidden");
        }
    }
}

namespace GoogleMobileAds.Api {
    public static class MobileAds {
        public static void Initialize(string appId) { }
    }

    // The game never requests an AdMob video, so none is ever loaded.
    public class RewardBasedVideoAd {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public EventHandler OnAdRewarded;

        public bool IsLoaded() => false;

        public void Show() { }
    }
}

public class NativeBannerAdScene : MonoBehaviour {
    // No ad network answers, so no native ad loads.
    public bool LoadAd(string placementId) {
        Debug.Log("Native ad requested: " + placementId);
        return false;
    }
}
