using UnityEngine;
using Xunit;

// Jobs 5 to 8: sounds, the sound switch, dialogs and quitting, ads and promotion.
public class SoundAndDialogTests : Scene {
	[Fact]
	public void GameManagerPlaysMusicAndRandomGoodAndBadClipsWithTheirLength() {
		GameManager gm = Manager();
		gm.backMusic = new[] { Clip("menu"), Clip("game") };
		Frame();
		gm.changeBackGround(1);
		Assert.Equal("game", gm.audio.clip.name);
		Assert.True(gm.audio.isPlaying);
		GameManager.PauseSound();
		Assert.False(gm.audio.isPlaying);
		GameManager.PlaySound();
		Assert.True(gm.audio.isPlaying);
		for (int i = 0; i < 20; i++) {
			GameManager.PlayGood();
			Assert.StartsWith("good", AudioSource.playedAtPoint[AudioSource.playedAtPoint.Count - 1].name);
			Assert.Equal(AudioSource.playedAtPoint[AudioSource.playedAtPoint.Count - 1].length, GameManager.getSoundLength());
		}
		Assert.Contains(AudioSource.playedAtPoint, c => c.name == "good2");
		Assert.Contains(AudioSource.playedAtPoint, c => c.name == "good1");
		GameManager.PlayBad();
		Assert.Equal(3, GameManager.getSoundLength());
	}

	[Fact]
	public void SoundAddonAnimatesWhileItsSoundPlays() {
		Manager();
		Animator ani = Make("Cat", 0, 0).AddComponent<Animator>();
		GameObject source = Make("Meow", 0, 0);
		source.AddComponent<AudioSource>().clip = Clip("meow", 2);
		SoundPlayAddon own = source.AddComponent<SoundPlayAddon>();
		own.makeAnimation = true;
		own.ani2Control = ani;
		own.delayTime = 0.5f;
		Run(0.4f);
		Assert.False(source.audio.isPlaying);
		Run(0.2f);
		Assert.True(source.audio.isPlaying);
		Assert.Equal(1, ani.GetInteger("stage"));
		Run(1.9f);
		Assert.Equal(1, ani.GetInteger("stage"));
		Run(0.2f);
		Assert.Equal(0, ani.GetInteger("stage"));
	}

	[Fact]
	public void SoundAddonPlaysGoodOnTouchOnceBadOnDestroyAndPlayOnceOnlyOnce() {
		Manager();
		SoundPlayAddon good = Box("Good", 0, 0).AddComponent<SoundPlayAddon>();
		good.mode = SoundPlayAddon.PLAYMODE.GOOD;
		good.playOnStart = false;
		good.playOnTouch = true;
		SoundPlayAddon bad = Make("Bad", 5, 5).AddComponent<SoundPlayAddon>();
		bad.mode = SoundPlayAddon.PLAYMODE.BAD;
		bad.playOnStart = false;
		bad.playOnDel = true;
		Frame();
		Click(0, 0);
		Click(0, 0);
		Assert.Single(AudioSource.playedAtPoint);
		Assert.StartsWith("good", AudioSource.playedAtPoint[0].name);
		Object.Destroy(bad.gameObject);
		Run(0.1f);
		Assert.Equal("bad", AudioSource.playedAtPoint[1].name);
		for (int i = 0; i < 2; i++) {
			SoundPlayAddon once = Make("Once", 0, 0).AddComponent<SoundPlayAddon>();
			once.mode = SoundPlayAddon.PLAYMODE.BAD;
			once.play1Time = true;
			Run(0.1f);
		}
		Assert.Equal(3, AudioSource.playedAtPoint.Count);
	}

	[Fact]
	public void ClickAndDragSoundsPlay() {
		Box("Bell", 0, 0).AddComponent<PlaySoundOnClick>().sound = Clip("ding");
		GameObject toy = Box("Toy", 3, 0);
		toy.AddComponent<AudioSource>().clip = Clip("roll");
		toy.AddComponent<DragSound>();
		Frame();
		Click(0, 0);
		Assert.Equal("ding", AudioSource.playedAtPoint[0].name);
		Press(3, 0);
		Assert.True(toy.audio.isPlaying);
		Release();
		Assert.False(toy.audio.isPlaying);
	}

	[Fact]
	public void SoundSwitchStartsTheMusicAndTogglesTheSavedSetting() {
		GameManager gm = Manager();
		PlayerPrefs.SetInt("Sound", 1);
		GameObject button = Box("Sound", 0, 0);
		SoundButtonScript sound = button.AddComponent<SoundButtonScript>();
		sound.next = new[] { Blank(), Blank() };
		Frame();
		Assert.True(gm.audio.isPlaying);
		Assert.Same(sound.next[1], button.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(0f, AudioListener.volume);
		Click(0, 0);
		Assert.Same(sound.next[0], button.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Click(0, 0);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
	}

	GameObject Dialog(string name) {
		GameObject dialog = Box(name, 20, 0, 4);
		Box("Close", 21, 1, 0.5f, dialog).AddComponent<CoutineButton>();
		return dialog;
	}

	[Fact]
	public void DialogsAreMadeOnceAndClosedByTheirButtons() {
		GameManager gm = Manager();
		gm.QuitDialog = Dialog("Quit");
		gm.HomeDialog = Dialog("Home");
		Frame();
		for (int i = 0; i < 3; i++) {
			gm.showQuitDialog();
			GameManager.showHomeDialog();
		}
		Frame();
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Quit(Clone)");
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Home(Clone)");
		GameObject.Find("Home(Clone)").SetActive(false);
		Click(21, 1);
		Assert.Null(GameObject.Find("Quit(Clone)"));
		GameObject ok = Box("Ok", 2, 2, 0.5f);
		ok.AddComponent<ExitOnClick>().thing2Del = Make("Confirm", 9, 9);
		Frame();
		Click(2, 2);
		Assert.Null(GameObject.Find("Confirm"));
	}

	[Fact]
	public void EscapeClosesADialogThatHidesTheBannerWhileOpen() {
		Make("Ads", 0, 0).AddComponent<BannerControl>().showBanner = true;
		GameManager.ShowBanner();
		GameObject dialog = Make("Rate", 0, 0);
		dialog.AddComponent<DialogExitAddon>();
		Frame();
		Assert.False(MyAdsManager.IsBannerShown());
		Key(KeyCode.Escape);
		Assert.Null(GameObject.Find("Rate"));
		Assert.True(MyAdsManager.IsBannerShown());
	}

	void ClickQuits<T>() where T : Component, new() {
		Box("Exit", 0, 0).AddComponent<T>();
		Frame();
		Click(0, 0);
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void ExitClickQuits() { ClickQuits<ExitClick>(); }

	[Fact]
	public void QuitButtonQuits() { ClickQuits<QuitButton>(); }

	[Fact]
	public void AdsGoThroughTheAdManager() {
		GameManager.ShowBanner();
		Manager();
		Frame();
		Assert.False(MyAdsManager.IsBannerShown());
		GameManager.ShowBanner();
		Assert.True(MyAdsManager.IsBannerShown());
		GameManager.ShowInterStitial();
		Assert.Equal(0, MyAdsManager.GetNumAdsShow());
		MyAdsManager.interstitial.Load();
		GameManager.ShowInterStitial();
		Assert.Equal(1, MyAdsManager.GetNumAdsShow());
		Box("More", 0, 0).AddComponent<OpenUrl>();
		Frame();
		Click(0, 0);
		Assert.Equal(GameManager.myURL, Application.openedURL);
	}

	[Fact]
	public void SlidesNeverRepeatOnEscapeAndOpenTheShownLink() {
		ImageSlides slides = Box("Slides", 0, 0).AddComponent<ImageSlides>();
		slides.pics = new[] { Blank(), Blank(), Blank(), Blank(), Blank() };
		slides.url = new[] { "a", "b", "c", "d", "e" };
		SliderScripts slider = Box("Slider", 3, 0).AddComponent<SliderScripts>();
		slider.img = new[] { Blank(), Blank() };
		slider.link = new[] { "x", "y" };
		Frame();
		for (int i = 0; i < 10; i++) {
			Sprite before = slides.GetComponent<SpriteRenderer>().sprite, other = slider.GetComponent<SpriteRenderer>().sprite;
			Key(KeyCode.Escape);
			Assert.NotSame(before, slides.GetComponent<SpriteRenderer>().sprite);
			Assert.NotSame(other, slider.GetComponent<SpriteRenderer>().sprite);
		}
		Click(0, 0);
		Assert.Equal(slides.url[System.Array.IndexOf(slides.pics, slides.GetComponent<SpriteRenderer>().sprite)], Application.openedURL);
		Click(3, 0);
		Assert.Equal(slider.link[System.Array.IndexOf(slider.img, slider.GetComponent<SpriteRenderer>().sprite)], Application.openedURL);
	}
}
