/*
 * Checks the level menu, level unlocking and scene changes, with the saved level kept in
 * PlayerPrefs under "Level" and loads going through the "Loading" scene. Menu writes the saved
 * level before building three LoadLevelChoose boxes, then runs a frame. Loading registers the
 * Loading scene's objects, creates the persistent LoadAdsApp with its LoadRemotePolicy only when
 * none exists yet, and calls GameManager.LoadLevel. Tests then step time and read
 * Application.loadedLevelName and MyAdsManager.GetNumAdsShow.
 */
using UnityEngine;
using Xunit;

// Level menu, level unlock, scene change, loading screen.
public class MenuAndLoadingTests : Scene {
	ChooseHint Menu(int saved) {
		PlayerPrefs.SetInt("Level", saved);
		ChooseHint hint = Make("Menu", 0, 0).AddComponent<ChooseHint>();
		hint.levels = new GameObject[3];
		for (int n = 0; n < 3; n++) {
			hint.levels[n] = Box("Level" + n, n * 2, 0);
			Box("Number", n * 2, 0.5f, 0.2f, hint.levels[n]);
			hint.levels[n].AddComponent<LoadLevelChoose>().myLevel = n;
		}
		hint.HintSample = Far("Hand");
		Frame();
		return hint;
	}

	[Theory]
	[InlineData(1)]
	[InlineData(4)]
	public void LevelsAboveTheSavedOneAreGreyAndLockedAndTheCurrentOneIsHintedBelowFour(int saved) {
		GameObject[] levels = Menu(saved).levels;
		// Level 2 is grey with its collider off only when the saved level is below 2, while level
		// 1 stays white and open in both cases.
		Assert.Equal(saved < 2, Sr(levels[2]).color == Color.gray && Sr(levels[2].transform.GetChild(0)).color == Color.gray);
		Assert.Equal(saved >= 2, levels[2].collider2D.enabled);
		Assert.True(Sr(levels[1]).color == Color.white && levels[1].collider2D.enabled);
		Assert.Equal(saved < 4 ? 1 : 0, Clones("Hand"));
		// With saved level 1, the hand is expected at level 1's box, at x = 1 * 2 = 2.
		if (saved < 4) Assert.Equal(Vec(2, 0), GameObject.Find("Hand(Clone)").transform.position);
	}

	[Fact]
	public void UnlockRaisesTheSavedLevelAndNeverLowersIt() {
		Box("Unlock3", 0, 0).AddComponent<UpdateLevel>().LevelToUnlock = 3;
		Box("Unlock2", 3, 0).AddComponent<UpdateLevel>().LevelToUnlock = 2;
		Click(0, 0);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		// Unlock2 is clicked after Unlock3, and the stored 3 must stay.
		Click(3, 0);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
	}

	nextScene Button(bool useLoad, bool autoPlay) {
		GameObject button = Box("Play", 0, 0);
		Make("Label", 0, 0, button).AddComponent<SpriteRenderer>();
		nextScene next = button.AddComponent<nextScene>();
		next.nameLever = "Kitchen";
		next.soundOnClick = Clip("click");
		next.useLoad = useLoad;
		next.autoPlay = autoPlay;
		next.DelayTime = 0.5f;
		next.thing2Destroy = new[] { Far("Banner") };
		Far("Bubbles").tag = "par";
		return next;
	}

	[Fact]
	public void ClickedSceneButtonPulsesThenClearsAndLoadsThroughTheLoadingScreen() {
		nextScene next = Button(true, false);
		Click(0, 0);
		Assert.Equal("click", LastPlayed());
		Assert.True(Sr(next).sortingOrder == 10 && Sr(next.transform.GetChild(0)).sortingOrder == 10);
		// At 1 second the button is still pulsing and the "par"-tagged Bubbles still exist; by 1.5
		// seconds they and the Banner are gone.
		Run(1);
		Assert.True(next.transform.localScale != Vector3.one && GameObject.Find("Bubbles"));
		Run(0.5f);
		Assert.True(!GameObject.Find("Bubbles") && !GameObject.Find("Banner"));
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Kitchen", GameManager.nextLevelname);
	}

	[Fact]
	public void AutoPlaySceneChangeLoadsTheLevelDirectly() {
		Button(false, true);
		// Run(1.46f) steps 73 frames and Run(0.06f) steps 3 more, so the direct load must land
		// after 1.46 seconds and by 1.52 seconds.
		Run(1.46f);
		Assert.Equal("", Application.loadedLevelName);
		Run(0.06f);
		Assert.Equal("Kitchen", Application.loadedLevelName);
	}

	// The first scene keeps "LoadAdsApp"; GameManager.LoadLevel goes through "Loading".
	void Loading(int caseToUse, int loadTime, int showTime) {
		// LoadAdsApp persists through DontDestroyObject, so on repeated calls within one test the
		// first LoadRemotePolicy settings stay.
		if (!GameObject.Find("LoadAdsApp")) {
			GameObject ads = Far("LoadAdsApp");
			ads.AddComponent<DontDestroyObject>();
			LoadRemotePolicy policy = ads.AddComponent<LoadRemotePolicy>();
			policy.caseToUse = caseToUse;
			policy.loadTime = loadTime;
			policy.showTime = showTime;
		}
		Engine.RegisterScene("Loading", () => {
			Far("Loading").AddComponent<LoadingScript>();
			Far("LoadingFront").AddComponent<Animator>();
			Far("Canvas");
		});
		Frame();
		GameManager.LoadLevel("Kitchen");
		Frame();
		Assert.Equal("Loading", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingCaseOneShowsTheCanvasAndAnimationForLoadTime() {
		Loading(1, 4, 2);
		Frame();
		Animator front = GameObject.Find("LoadingFront").GetComponent<Animator>();
		Assert.True(GameObject.Find("Canvas") && front.enabled && front.speed == 0.5f);
		// The load is expected between 3.9 and 4.1 seconds of waiting, which matches loadTime 4.
		Run(3.9f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("Kitchen", Application.loadedLevelName);
		Assert.True(GameObject.Find("LoadAdsApp"));
	}

	[Theory]
	[InlineData(2, 0, false)]
	[InlineData(3, 5, true)]
	public void LoadingCaseTwoWithoutLoadTimeAndCaseThreeGoOnAtOnceCaseThreeShowingAnAd(int caseToUse, int loadTime, bool ad) {
		if (ad) MyAdsManager.interstitial.Load();
		Loading(caseToUse, loadTime, 2);
		Frame();
		Assert.Equal(ad ? 1 : 0, MyAdsManager.GetNumAdsShow());
		Assert.Equal("Kitchen", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingCaseTwoShowsAnAdAtShowTimeUntilFourWereShown() {
		// Five loads in a row, each with a freshly loaded interstitial. The first four show an ad
		// between 0.9 and 1.1 seconds and go on. The fifth shows none and stays on Loading until
		// somewhere between 4.8 and 5.2 seconds.
		for (int shown = 1; shown <= 5; shown++) {
			MyAdsManager.interstitial.Load();
			Loading(2, 5, 1);
			Run(0.9f);
			Assert.Equal(shown - 1, MyAdsManager.GetNumAdsShow());
			Run(shown < 5 ? 0.2f : 3.9f);
			Assert.Equal(shown < 5 ? shown : 4, MyAdsManager.GetNumAdsShow());
			Assert.Equal(shown < 5 ? "Kitchen" : "Loading", Application.loadedLevelName);
		}
		Run(0.4f);
		Assert.Equal("Kitchen", Application.loadedLevelName);
	}
}
