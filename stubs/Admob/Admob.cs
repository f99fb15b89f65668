// Stand-in for the ad plugin: no ads are fetched or shown. A loaded interstitial stays ready
// until it is shown, and showing it writes a line.
using System;

namespace admob {
    public class Admob {
        static readonly Admob instance = new Admob();
        bool interstitialReady;

        public static Admob Instance() => instance;

        public void initAdmob(string bannerId, string interstitialId) => Console.WriteLine("Ad: init " + interstitialId);

        public void setTesting(bool testing) {
        }

        public void loadInterstitial() => interstitialReady = true;

        public bool isInterstitialReady() => interstitialReady;

        public void showInterstitial() {
            interstitialReady = false;
            Console.WriteLine("Ad: interstitial shown");
        }
    }
}
