/*
 * Checks how a round ends and how the ghost hunt plays, by building scenes from the Scene helpers
 * and stepping time with Run and Frame. The first test empties the children of the checkWin object
 * and expects the win effect and the next button, then follows two CheckNPlay objects through
 * their delays. The other tests cover WinCheck holding a sprite, MSXT gating a tray's collider,
 * NextButton's nudge, Door's stages with menus that depend on the connection, and GhostGamePlay's
 * spawning and its static catch count GhostGamePlay.num.
 */
using UnityEngine;
using Xunit;

// Round ends, ghost hunt.
public class EndsAndGhostTests : Scene {
	[Fact]
	public void LastItemGoneEndsTheRound() {
		GameObject items = Make("Items", 0, 0);
		Make("Plate", 0, 0, items);
		checkWin win = items.AddComponent<checkWin>();
		win.effectWin = Far("Stars");
		win.NextBtn = Far("Next", false);
		CheckNPlay play = Far("Shelf").AddComponent<CheckNPlay>(), move = Far("Room").AddComponent<CheckNPlay>();
		play.myAni = Far("Cat").AddComponent<Animator>();
		play.effect = Far("Hearts");
		move.myO = Box("Toy", 5, 5);
		move.myO.AddComponent<Drag>();
		move.myO.SetActive(false);
		move.newPos = Make("Spot", 2, 0).transform;
		// Plate is still a child of Items here, so the next button must stay hidden, and a single
		// Hearts clone shows that play's effect was spawned once.
		Run(0.1f);
		Assert.True(!win.NextBtn.activeSelf && Clones("Hearts") == 1);
		// Destroying the last child leaves Items empty, which the next check expects to count as a
		// win with three Stars clones.
		Object.Destroy(GameObject.Find("Plate"));
		Run(0.1f);
		Assert.True(win.NextBtn.activeSelf && Clones("Stars") == 3);
		Run(3);
		Assert.True(play.myAni.GetInteger("stage") == 1 && move.myO.activeSelf);
		Run(1.1f);
		// The click is at the spot's position (2, 0), and one second later the toy is expected to
		// sit there.
		Click(2, 0);
		Run(1);
		Assert.Equal(Vec(2, 0), Pos(move.myO));
	}

	/// <summary>
	/// Builds a 9 x 9 picture whose WinCheck is given the sprite shown and owns a hidden Win
	/// object.
	/// </summary>
	WinCheck Picture(Sprite shown) {
		WinCheck check = Box("Picture", 9, 9).AddComponent<WinCheck>();
		check.mySr = Sr(check);
		check.myS = shown;
		check.myWin = Far("Win", false);
		return check;
	}

	[Fact]
	public void WinShowsOnlyIfTheSpriteStaysTwoSeconds() {
		Sprite done = Blank();
		WinCheck undone = Picture(done), kept = Picture(done);
		undone.mySr.sprite = kept.mySr.sprite = done;
		Run(1);
		// After one second the undone picture switches sprite, so only kept holds the target for
		// the full 2.1 seconds.
		undone.mySr.sprite = Blank();
		Run(1.1f);
		Assert.True(!undone.myWin.activeSelf && kept.myWin.activeSelf);
	}

	[Fact]
	public void TrayOpensWhenFullAndShrinksOnItsTarget() {
		GameObject tray = Box("Tray", 0, 0);
		tray.AddComponent<ColliderHint>();
		tray.AddComponent<DragItemToTarget>().target = Box("Table", 6, 0, 2).collider2D;
		MSXT full = tray.AddComponent<MSXT>();
		full.numChildMustHad = 1;
		full.thingsMustActive = new[] { Far("Lid", false) };
		tray.AddComponent<Drag>();
		Make("Cup", 0, 0, tray);
		// The tray already has its one child, the Cup, yet its collider must stay off while the
		// Lid in thingsMustActive is inactive.
		Run(0.1f);
		Assert.False(tray.collider2D.enabled);
		full.thingsMustActive[0].SetActive(true);
		Frame();
		Assert.True(tray.collider2D.enabled);
		// Table is 2 wide at x 6, spanning 5 to 7, so a drop at 5.5 lands on it.
		Drop(0, 0, 5.5f, 0);
		Assert.True(!tray.GetComponent<ColliderHint>() && tray.transform.localScale == Vec(0.6f, 0.6f, 0.6f));
	}

	[Fact]
	public void NextButtonNudgesOnceItsCheckerShows() {
		GameObject next = Box("Next", 0, 0);
		GameObject checker = Make("Checker", 0, 0, next);
		next.AddComponent<NextButton>().winEffect = Far("Stars");
		Run(0.1f);
		checker.SetActive(true);
		Frame();
		Assert.Equal(1, Clones("Stars"));
		Run(1);
		// Between 1 and 2.5 seconds the button is expected to move further left, from about -0.05
		// to about -0.075.
		Assert.InRange(Pos(next).x, -0.06f, -0.04f);
		Run(1.5f);
		Assert.InRange(Pos(next).x, -0.08f, -0.07f);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void DoorOpensAndClosesOnlyWhenItsItemsAreGoneThenShowsTheMenusWhenConnected(bool connected) {
		if (connected) Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Door door = Box("Cupboard", 0, 0, 2).AddComponent<Door>();
		door.gameObject.AddComponent<Animator>();
		door.myHint = Far("Hint");
		door.items = Far("Items");
		Make("Cup", 9, 9, door.items);
		door.nextButton = Far("Next", false);
		door.nextObject = Far("NextObject", false);
		door.nextGame = Far("Game");
		door.things2Hide = new[] { Far("Shelf") };
		door.menu1 = Far("Menu1", false);
		door.menu2 = Far("Menu2", false);
		door.isEnd = true;
		Far("LoadAdsApp").AddComponent<TestConnect>();
		FullScreen full = GameObject.Find("CameraP").AddComponent<FullScreen>();
		GameManager.ShowBanner();
		Click(0, 0);
		Click(0, 0);
		Assert.True(door.GetComponent<Animator>().GetInteger("stage") == 1 && door.nextGame.activeSelf);
		Object.Destroy(GameObject.Find("Cup"));
		Run(0.1f);
		Assert.True(door.myHint.activeSelf);
		// With the Cup gone, the third click is expected to close the door at stage -1.
		Click(0, 0);
		Assert.Equal(-1, door.GetComponent<Animator>().GetInteger("stage"));
		Assert.False(door.things2Hide[0].activeSelf || door.myHint.activeSelf);
		Assert.True(door.nextButton.activeSelf && door.nextObject.activeSelf);
		// The whole conjunction must equal connected: the banner hidden, the FullScreen banner off
		// and both menus shown only when reachable.
		Assert.Equal(connected, !MyAdsManager.IsBannerShown() && !full.EnableBanner && door.menu1.activeSelf && door.menu2.activeSelf);
	}

	/// <summary>
	/// Makes a small ghost far off at (20, 20), with an animated Body child and a FishController
	/// set to the given way of dying.
	/// </summary>
	static GameObject Ghost(FishController.DieWay way) {
		GameObject ghost = Box("Ghost", 20, 20, 0.5f);
		Make("Body", 20, 20, ghost).AddComponent<Animator>();
		FishController fish = ghost.AddComponent<FishController>();
		fish.myDieWay = way;
		fish.soundTouch = Clip("boo");
		return ghost;
	}

	[Fact]
	public void GhostHuntKeepsThreeGhostsAndWinsAtFifty() {
		GhostGamePlay hunt = Make("Hunt", 0, 0).AddComponent<GhostGamePlay>();
		hunt.ghost = new[] { Ghost(FishController.DieWay.USEEFFECT) };
		hunt.startPos = new[] { Make("Door", -3, 0).transform, Make("Window", 3, 0).transform };
		hunt.Bum = Far("Bum");
		hunt.winEffect = Far("Stars");
		hunt.nextThing2Active = Far("Next", false);
		hunt.ghost_sound = Clip("ghosts");
		GameObject net = Box("Net", 30, 30, 0.3f);
		net.tag = "GK";
		Run(7.1f);
		Assert.Equal(3, hunt.transform.childCount);
		Assert.Same(hunt.Bum, hunt.transform.GetChild(2).GetComponent<FishController>().DiePrefab);
		Assert.Equal(2, AudioSource.playedAtPoint.FindAll(c => c.name == "ghosts").Count);
		// Keeps the GK-tagged net on the first remaining ghost each frame, so ghosts are caught
		// one after another until the static count reaches 50.
		while (GhostGamePlay.num < 50) {
			net.transform.position = hunt.transform.GetChild(0).position;
			Frame();
		}
		Run(0.1f);
		Assert.True(hunt.transform.childCount == 0 && hunt.nextThing2Active.activeSelf && Clones("Stars") == 1);
		Assert.True(Clones("Bum") >= 50);
	}

	[Fact]
	public void FishSwimsInItsBoxFacingItsWayAndDropsOnceWhenCaught() {
		GameObject fish = Ghost(FishController.DieWay.USEDROPEFFECT);
		fish.transform.position = Vector3.zero;
		fish.GetComponent<FishController>().speed = 300;
		// num is static, so it is zeroed here for the later check that one catch makes it 1.
		GhostGamePlay.num = 0;
		for (int i = 0; i < 1000; i++) {
			float x = Pos(fish).x;
			Frame();
			Vector3 p = Pos(fish);
			Assert.True(p.x > -4.4f && p.x < 4.4f && p.y > -2.4f && p.y < 1.1f);
			// Facing must match the last step: 180 degrees about y when x decreased, otherwise 0.
			Assert.Equal(p.x < x ? 180 : 0, fish.transform.eulerAngles.y);
		}
		Vector3 caught = Pos(fish);
		Box("Net", caught.x, caught.y, 0.3f).tag = "GK";
		Run(0.5f);
		Assert.True(GhostGamePlay.num == 1 && AudioSource.playedAtPoint.Count == 1 && Pos(fish).y < caught.y - 2);
		Run(0.6f);
		// The object's bool conversion is false once it is destroyed, so this checks that the fish
		// was removed within 1.1 seconds of the catch.
		Assert.False(fish);
	}
}
