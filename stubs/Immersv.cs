// Stand-in for the Immersv ad SDK: nothing reaches a network and no real ad is shown; an ad that
// starts is a line on the console.
using System;

namespace Immersv {

	public class AdViewResult {
	}

	public class AdPlayer {
		public event Action OnAdReady;
		public event Action<AdViewResult> OnAdComplete;
		public bool IsAdReady { get; private set; }

		// Makes an ad ready once the SDK is initialised.
		public void LoadAd (string placementId) {
			if (ImmersvSDK.IsInit) {
				IsAdReady = true;
				OnAdReady?.Invoke ();
			}
		}

		public void StartAd () {
			if (IsAdReady) {
				IsAdReady = false;
				Console.WriteLine ("[ad shown]");
				OnAdComplete?.Invoke (new AdViewResult ());
			}
		}
	}

	public static class ImmersvSDK {
		public static readonly AdPlayer Ads = new AdPlayer ();
		public static event Action OnInitSuccess;
		public static bool IsInit { get; private set; }

		public static void Init (string appId) {
			IsInit = true;
			OnInitSuccess?.Invoke ();
		}
	}
}
