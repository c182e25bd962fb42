using UnityEngine;
using Xunit;

// Jobs 1 to 4: level menu, level unlock, scene change, loading screen.
public class MenuAndLoadingTests : Scene {
	GameObject Level(int n) {
		GameObject level = Box("Level" + n, n * 2, 0);
		Box("Number", n * 2, 0.5f, 0.2f, level);
		level.AddComponent<LoadLevelChoose>().myLevel = n;
		return level;
	}

	[Fact]
	public void LevelsAboveTheSavedOneAreGreyAndLockedAndTheCurrentOneIsHinted() {
		PlayerPrefs.SetInt("Level", 1);
		GameObject[] levels = { Level(0), Level(1), Level(2) };
		ChooseHint hint = Make("Menu", 0, 0).AddComponent<ChooseHint>();
		hint.levels = levels;
		hint.HintSample = Make("Hand", 9, 9);
		Frame();
		Assert.Equal(Color.gray, levels[2].GetComponent<SpriteRenderer>().color);
		Assert.Equal(Color.gray, levels[2].transform.GetChild(0).GetComponent<SpriteRenderer>().color);
		Assert.False(levels[2].collider2D.enabled);
		Assert.Equal(Color.white, levels[1].GetComponent<SpriteRenderer>().color);
		Assert.True(levels[1].collider2D.enabled);
		Assert.Equal(new Vector3(2, 0, 0), GameObject.Find("Hand(Clone)").transform.position);
	}

	[Fact]
	public void NoHintOnceLevelFourIsReached() {
		PlayerPrefs.SetInt("Level", 4);
		ChooseHint hint = Make("Menu", 0, 0).AddComponent<ChooseHint>();
		hint.levels = new[] { Level(0) };
		hint.HintSample = Make("Hand", 9, 9);
		Frame();
		Assert.Null(GameObject.Find("Hand(Clone)"));
	}

	[Fact]
	public void UnlockRaisesTheSavedLevelAndNeverLowersIt() {
		Box("Unlock3", 0, 0).AddComponent<UpdateLevel>().LevelToUnlock = 3;
		Box("Unlock2", 3, 0).AddComponent<UpdateLevel>().LevelToUnlock = 2;
		Frame();
		Click(0, 0);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
		Click(3, 0);
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
	}

	nextScene Button(bool useLoad, bool autoPlay) {
		GameObject button = Box("Play", 0, 0);
		Box("Label", 0, 0, 0.1f, button).transform.position = new Vector3(0, 0, 1);
		nextScene next = button.AddComponent<nextScene>();
		next.nameLever = "Kitchen";
		next.soundOnClick = Clip("click");
		next.useLoad = useLoad;
		next.autoPlay = autoPlay;
		next.DelayTime = 0.5f;
		next.thing2Destroy = new[] { Make("Banner", 5, 5) };
		Make("Bubbles", 6, 6).tag = "par";
		return next;
	}

	[Fact]
	public void ClickedSceneButtonPulsesThenClearsAndLoadsThroughTheLoadingScreen() {
		nextScene next = Button(true, false);
		Frame();
		Click(0, 0);
		Assert.Equal("click", AudioSource.playedAtPoint[0].name);
		Assert.Equal(10, next.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(10, next.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder);
		Run(1);
		Assert.NotEqual(Vector3.one, next.transform.localScale);
		Assert.NotNull(GameObject.Find("Bubbles"));
		Run(0.5f);
		Assert.Null(GameObject.Find("Bubbles"));
		Assert.Null(GameObject.Find("Banner"));
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Kitchen", GameManager.nextLevelname);
	}

	[Fact]
	public void AutoPlaySceneChangeLoadsTheLevelDirectly() {
		Button(false, true);
		Run(1.46f);
		Assert.Equal("", Application.loadedLevelName);
		Run(0.06f);
		Assert.Equal("Kitchen", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Bubbles"));
	}

	// The first scene keeps "LoadAdsApp"; GameManager.LoadLevel goes through "Loading".
	void Loading(int caseToUse, int loadTime, int showTime) {
		if (GameObject.Find("LoadAdsApp") == null) {
			GameObject ads = Make("LoadAdsApp", 0, 0);
			ads.AddComponent<DontDestroyObject>();
			LoadRemotePolicy policy = ads.AddComponent<LoadRemotePolicy>();
			policy.caseToUse = caseToUse;
			policy.loadTime = loadTime;
			policy.showTime = showTime;
		}
		Engine.RegisterScene("Loading", () => {
			Make("Loading", 0, 0).AddComponent<LoadingScript>();
			Make("LoadingFront", 0, 0).AddComponent<Animator>();
			Make("Canvas", 0, 0);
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
		Assert.True(GameObject.Find("Canvas").activeSelf);
		Animator front = GameObject.Find("LoadingFront").GetComponent<Animator>();
		Assert.True(front.enabled);
		Assert.Equal(0.5f, front.speed);
		Run(3.9f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("Kitchen", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("LoadAdsApp"));
	}

	[Fact]
	public void LoadingCaseOneWithAnAdShowsItFirst() {
		MyAdsManager.interstitial.Load();
		Loading(1, 2, 1);
		Frame();
		Assert.Equal(1, MyAdsManager.GetNumAdsShow());
		Assert.Null(GameObject.Find("Canvas"));
		Run(0.5f);
		Assert.NotNull(GameObject.Find("Canvas"));
		Run(2);
		Assert.Equal("Kitchen", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingCaseTwoWithoutLoadTimeGoesOnAtOnce() {
		Loading(2, 0, 0);
		Frame();
		Assert.Equal("Kitchen", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingCaseThreeShowsALoadedAdAndGoesOn() {
		MyAdsManager.interstitial.Load();
		Loading(3, 5, 2);
		Frame();
		Assert.Equal(1, MyAdsManager.GetNumAdsShow());
		Assert.Equal("Kitchen", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingCaseTwoShowsAnAdAtShowTimeUntilFourWereShown() {
		for (int shown = 1; shown <= 4; shown++) {
			MyAdsManager.interstitial.Load();
			Loading(2, 5, 1);
			Run(0.9f);
			Assert.Equal(shown - 1, MyAdsManager.GetNumAdsShow());
			Run(0.2f);
			Assert.Equal(shown, MyAdsManager.GetNumAdsShow());
			Assert.Equal("Kitchen", Application.loadedLevelName);
		}
		MyAdsManager.interstitial.Load();
		Loading(2, 5, 1);
		Run(4.9f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("Kitchen", Application.loadedLevelName);
		Assert.Equal(4, MyAdsManager.GetNumAdsShow());
	}
}
