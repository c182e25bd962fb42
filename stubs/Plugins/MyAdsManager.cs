// Stand-in for the game's ad manager: no ad network here. The banner's state is kept; an interstitial
// is loaded only by the host's own call (Load), and showing a loaded one uses it up and counts it.
public class MyAdsManager {
	public class Interstitial {
		bool loaded;

		public bool IsLoaded() {
			return loaded;
		}

		public void Load() {
			loaded = true;
		}

		internal bool Use() {
			bool was = loaded;
			loaded = false;
			return was;
		}
	}

	public static Interstitial interstitial = new Interstitial();
	static bool bannerShown;
	static int numAdsShow;

	public static void ShowBanner() {
		bannerShown = true;
	}

	public static void HideBanner() {
		bannerShown = false;
	}

	public static bool IsBannerShown() {
		return bannerShown;
	}

	public static void ShowInterStitial() {
		if (interstitial.Use()) {
			numAdsShow++;
		}
	}

	public static int GetNumAdsShow() {
		return numAdsShow;
	}

	// Host side: a new run, no ad loaded or shown.
	public static void Reset() {
		interstitial = new Interstitial();
		bannerShown = false;
		numAdsShow = 0;
	}
}
