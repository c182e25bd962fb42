/*
 * Tests drive the game's sound, dialog, quit, ad and slide components through the Scene harness.
 * Each test builds objects, advances frames or time, and simulates clicks, presses, releases and
 * keys. It then checks audio state, sprites, saved prefs and the static records of point-played
 * clips, quit requests and opened links.
 */
using UnityEngine;
using Xunit;

// Sounds, the sound switch, dialogs and quitting, ads and promotion.
public class SoundAndDialogTests : Scene {
	[Fact]
	public void GameManagerPlaysMusicAndRandomGoodAndBadClipsWithTheirLength() {
		GameManager gm = Manager();
		gm.backMusic = new[] { Clip("menu"), Clip("game") };
		Frame();
		gm.changeBackGround(1);
		GameManager.PauseSound();
		Assert.True(gm.audio.clip.name == "game" && !gm.audio.isPlaying);
		GameManager.PlaySound();
		Assert.True(gm.audio.isPlaying);
		// Twenty draws make it very likely that both random good clips are picked, so the check on
		// good2 afterwards can pass.
		for (int i = 0; i < 20; i++) {
			GameManager.PlayGood();
			// The reported length must match whichever clip was drawn: good1 gives 1, any other
			// gives 2.
			Assert.Equal(LastPlayed() == "good1" ? 1 : 2, GameManager.getSoundLength());
		}
		Assert.Contains(AudioSource.playedAtPoint, c => c.name == "good2");
		GameManager.PlayBad();
		Assert.Equal(3, GameManager.getSoundLength());
	}

	[Fact]
	public void SoundAddonAnimatesWhileItsSoundPlaysGoodOnTouchOnceBadOnDestroyAndPlayOnceOnlyOnce() {
		Manager();
		SoundPlayAddon good = Box("Good", 0, 0).AddComponent<SoundPlayAddon>(), bad = Far("Bad").AddComponent<SoundPlayAddon>();
		good.mode = SoundPlayAddon.PLAYMODE.GOOD;
		good.playOnStart = bad.playOnStart = false;
		good.playOnTouch = bad.playOnDel = true;
		bad.mode = SoundPlayAddon.PLAYMODE.BAD;
		GameObject cat = Make("Cat", 9, 9);
		cat.AddComponent<AudioSource>().clip = Clip("meow", 2);
		SoundPlayAddon own = cat.AddComponent<SoundPlayAddon>();
		own.makeAnimation = true;
		own.ani2Control = cat.AddComponent<Animator>();
		// After 1.9 seconds the 2-second meow clip is still playing, so the animator stage reads
		// 1. The next 0.2 seconds pass its end and the stage drops back to 0.
		Run(1.9f);
		Assert.True(cat.audio.isPlaying);
		Assert.Equal(1, own.ani2Control.GetInteger("stage"));
		Run(0.2f);
		Assert.Equal(0, own.ani2Control.GetInteger("stage"));
		// Two clicks on the touch object must still leave a single point-played clip, so touch
		// plays the good sound only once.
		Click(0, 0);
		Click(0, 0);
		Assert.StartsWith("good", Assert.Single(AudioSource.playedAtPoint).name);
		// Destroying the playOnDel object plays the bad clip after a short run.
		Object.Destroy(bad.gameObject);
		Run(0.1f);
		Assert.Equal("bad", LastPlayed());
		// Each pass makes a fresh play1Time object that is destroyed after 0.05 seconds. The final
		// count of 4 covers every point play made in this test.
		for (int i = 0; i < 2; i++) {
			SoundPlayAddon once = Far("Once").AddComponent<SoundPlayAddon>();
			once.mode = SoundPlayAddon.PLAYMODE.BAD;
			once.play1Time = once.playOnDel = true;
			Object.Destroy(once, 0.05f);
			Run(0.1f);
		}
		Assert.Equal(4, AudioSource.playedAtPoint.Count);
	}

	[Fact]
	public void ClickAndDragSoundsPlay() {
		Box("Bell", 0, 0).AddComponent<PlaySoundOnClick>().sound = Clip("ding");
		GameObject toy = Box("Toy", 3, 0);
		toy.AddComponent<AudioSource>();
		toy.AddComponent<DragSound>();
		Click(0, 0);
		Assert.Equal("ding", LastPlayed());
		Press(3, 0);
		Assert.True(toy.audio.isPlaying);
		Release();
		Assert.False(toy.audio.isPlaying);
	}

	[Fact]
	public void SoundSwitchStartsTheMusicAndTogglesTheSavedSetting() {
		GameManager gm = Manager();
		PlayerPrefs.SetInt("Sound", 1);
		SoundButtonScript sound = Box("Sound", 0, 0).AddComponent<SoundButtonScript>();
		sound.next = new[] { Blank(), Blank() };
		// With saved Sound set to 1 the music still starts, but the button shows next[1] and the
		// volume is 0. Each click flips the sprite, the volume and the saved value.
		Frame();
		Assert.True(gm.audio.isPlaying);
		Assert.True(Sr(sound).sprite == sound.next[1] && AudioListener.volume == 0);
		Click(0, 0);
		Assert.True(Sr(sound).sprite == sound.next[0] && AudioListener.volume == 1 && PlayerPrefs.GetInt("Sound") == 0);
		Click(0, 0);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void DialogsAreMadeOnceHideTheBannerWhileOpenAndCloseByTheirButtonsOrEscape() {
		GameManager gm = Manager();
		Far("Ads").AddComponent<BannerControl>().showBanner = true;
		gm.QuitDialog = Box("Quit", 20, 0, 4);
		Box("Close", 21, 1, 0.5f, gm.QuitDialog).AddComponent<CoutineButton>();
		gm.HomeDialog = Box("Home", 0, 5, 4, Far("Prefabs", false));
		gm.HomeDialog.AddComponent<DialogExitAddon>();
		Box("Close", 1, 6, 0.5f, gm.HomeDialog).AddComponent<ExitOnClick>().thing2Del = gm.HomeDialog;
		Frame();
		GameManager.ShowBanner();
		// Three rounds of open calls must still leave one clone of each dialog, and the banner
		// stays hidden while they are open.
		for (int i = 0; i < 3; i++) {
			gm.showQuitDialog();
			GameManager.showHomeDialog();
		}
		Frame();
		Assert.True(Clones("Quit") == 1 && Clones("Home") == 1 && !MyAdsManager.IsBannerShown());
		Click(21, 1);
		Click(1, 6);
		// Closing removes only the clones. The HomeDialog prefab reference survives and the banner
		// returns.
		Assert.True(Clones("Quit") == 0 && Clones("Home") == 0 && gm.HomeDialog && MyAdsManager.IsBannerShown());
		GameManager.showHomeDialog();
		// Escape alone closes the reopened home dialog.
		Key(KeyCode.Escape);
		Assert.True(Clones("Home") == 0 && MyAdsManager.IsBannerShown());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ExitClickAndQuitButtonQuit(bool exitClick) {
		GameObject button = Box("Exit", 0, 0);
		if (exitClick) button.AddComponent<ExitClick>(); else button.AddComponent<QuitButton>();
		Click(0, 0);
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void AdsGoThroughTheAdManager() {
		// A banner request made before the manager exists still leaves the banner hidden.
		GameManager.ShowBanner();
		Manager();
		Frame();
		Assert.False(MyAdsManager.IsBannerShown());
		// The interstitial is loaded first so the show call counts as one shown ad.
		MyAdsManager.interstitial.Load();
		GameManager.ShowInterStitial();
		Assert.Equal(1, MyAdsManager.GetNumAdsShow());
		Box("More", 0, 0).AddComponent<OpenUrl>();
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
		// Ten Escapes must each change both sprites, so no picture repeats twice in a row.
		for (int i = 0; i < 10; i++) {
			Sprite before = Sr(slides).sprite, other = Sr(slider).sprite;
			Key(KeyCode.Escape);
			Assert.True(before != Sr(slides).sprite && other != Sr(slider).sprite);
		}
		Click(0, 0);
		// The opened link is the one at the same index as the sprite on display.
		Assert.Equal(slides.url[System.Array.IndexOf(slides.pics, Sr(slides).sprite)], Application.openedURL);
		Click(3, 0);
		Assert.Equal(slider.link[System.Array.IndexOf(slider.img, Sr(slider).sprite)], Application.openedURL);
	}
}
