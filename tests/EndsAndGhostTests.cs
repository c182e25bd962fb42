using UnityEngine;
using Xunit;

// Jobs 17 and 18: round ends, ghost hunt.
public class EndsAndGhostTests : Scene {
	[Fact]
	public void LastItemGoneEndsTheRound() {
		GameObject items = Make("Items", 0, 0);
		Make("Plate", 0, 0, items);
		checkWin win = items.AddComponent<checkWin>();
		win.effectWin = Make("Stars", 9, 9);
		win.NextBtn = Make("Next", 0, 0);
		win.NextBtn.SetActive(false);
		CheckNPlay play = Make("Shelf", 0, 0).AddComponent<CheckNPlay>();
		play.myAni = Make("Cat", 1, 1).AddComponent<Animator>();
		play.effect = Make("Hearts", 9, 9);
		CheckNPlay move = Make("Room", 0, 0).AddComponent<CheckNPlay>();
		move.myO = Box("Toy", 5, 5);
		move.myO.AddComponent<Drag>();
		move.myO.SetActive(false);
		move.newPos = Make("Spot", 2, 0).transform;
		Run(0.1f);
		Assert.False(win.NextBtn.activeSelf);
		Assert.NotNull(GameObject.Find("Hearts(Clone)"));
		Object.Destroy(GameObject.Find("Plate"));
		Run(0.1f);
		Assert.True(win.NextBtn.activeSelf);
		Assert.Equal(3, System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Stars(Clone)").Length);
		Run(3);
		Assert.Equal(1, play.myAni.GetInteger("stage"));
		Assert.True(move.myO.activeSelf);
		Run(1.1f);
		Click(2, 0);
		Run(1);
		Assert.Equal(new Vector3(2, 0, 0), move.myO.transform.position);
	}

	[Fact]
	public void WinShowsOnlyIfTheSpriteStaysTwoSeconds() {
		SpriteRenderer sr = Make("Picture", 0, 0).AddComponent<SpriteRenderer>();
		Sprite done = Blank(), before = Blank();
		WinCheck check = sr.gameObject.AddComponent<WinCheck>();
		check.mySr = sr;
		check.myS = done;
		check.myWin = Make("Win", 0, 0);
		check.myWin.SetActive(false);
		Run(0.1f);
		sr.sprite = done;
		Run(1);
		sr.sprite = before;
		Run(1.1f);
		Assert.False(check.myWin.activeSelf);
		SpriteRenderer sr2 = Make("Picture2", 0, 0).AddComponent<SpriteRenderer>();
		sr2.sprite = done;
		check.mySr = sr2;
		WinCheck again = sr2.gameObject.AddComponent<WinCheck>();
		again.mySr = sr2;
		again.myS = done;
		again.myWin = check.myWin;
		Run(2.1f);
		Assert.True(check.myWin.activeSelf);
	}

	[Fact]
	public void TrayOpensWhenFullAndShrinksOnItsTarget() {
		GameObject tray = Box("Tray", 0, 0);
		tray.AddComponent<ColliderHint>();
		tray.AddComponent<DragItemToTarget>().target = Box("Table", 6, 0, 2).collider2D;
		MSXT full = tray.AddComponent<MSXT>();
		full.numChildMustHad = 1;
		full.thingsMustActive = new[] { Make("Lid", 9, 9) };
		full.thingsMustActive[0].SetActive(false);
		tray.AddComponent<Drag>();
		Run(0.1f);
		Assert.False(tray.collider2D.enabled);
		Make("Cup", 0, 0, tray);
		Run(0.1f);
		Assert.False(tray.collider2D.enabled);
		full.thingsMustActive[0].SetActive(true);
		Frame();
		Assert.True(tray.collider2D.enabled);
		Press(0, 0);
		DragTo(5.5f, 0);
		Frame();
		Assert.Null(tray.GetComponent<ColliderHint>());
		Assert.Equal(new Vector3(0.6f, 0.6f, 0.6f), tray.transform.localScale);
	}

	[Fact]
	public void NextButtonNudgesOnceItsCheckerShows() {
		GameObject next = Box("Next", 0, 0);
		GameObject checker = Make("Checker", 0, 0, next);
		next.AddComponent<NextButton>().winEffect = Make("Stars", 9, 9);
		Run(0.1f);
		Assert.False(checker.activeSelf);
		checker.SetActive(true);
		Frame();
		Assert.NotNull(GameObject.Find("Stars(Clone)"));
		Run(1);
		Assert.InRange(next.transform.position.x, -0.06f, -0.04f);
		Run(1.5f);
		Assert.InRange(next.transform.position.x, -0.08f, -0.07f);
	}

	Door Door(bool isEnd) {
		GameObject cupboard = Box("Cupboard", 0, 0, 2);
		cupboard.AddComponent<Animator>();
		Door door = cupboard.AddComponent<Door>();
		door.myHint = Make("Hint", 9, 9);
		door.items = Make("Items", 9, 9);
		Make("Cup", 9, 9, door.items);
		door.nextButton = Make("Next", 9, 9);
		door.nextObject = Make("NextObject", 9, 9);
		door.nextGame = Make("Game", 9, 9);
		door.things2Hide = new[] { Make("Shelf", 9, 9) };
		door.menu1 = Make("Menu1", 9, 9);
		door.menu2 = Make("Menu2", 9, 9);
		foreach (GameObject g in new[] { door.nextButton, door.nextObject, door.menu1, door.menu2 }) g.SetActive(false);
		door.isEnd = isEnd;
		Make("LoadAdsApp", 9, 9).AddComponent<TestConnect>();
		GameObject.Find("CameraP").AddComponent<FullScreen>();
		return door;
	}

	[Fact]
	public void DoorOpensAndClosesOnlyWhenItsItemsAreGoneThenShowsTheMenusWhenConnected() {
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Door door = Door(true);
		GameManager.ShowBanner();
		Frame();
		Assert.False(door.nextGame.activeSelf);
		Click(0, 0);
		Assert.Equal(1, door.GetComponent<Animator>().GetInteger("stage"));
		Assert.True(door.nextGame.activeSelf);
		Click(0, 0);
		Assert.Equal(1, door.GetComponent<Animator>().GetInteger("stage"));
		Object.Destroy(GameObject.Find("Cup"));
		Run(0.1f);
		Assert.True(door.myHint.activeSelf);
		Click(0, 0);
		Assert.Equal(-1, door.GetComponent<Animator>().GetInteger("stage"));
		Assert.False(door.things2Hide[0].activeSelf || door.myHint.activeSelf);
		Assert.True(door.nextButton.activeSelf && door.nextObject.activeSelf);
		Assert.False(MyAdsManager.IsBannerShown());
		Assert.False(GameObject.Find("CameraP").GetComponent<FullScreen>().EnableBanner);
		Assert.True(door.menu1.activeSelf && door.menu2.activeSelf);
	}

	[Fact]
	public void DoorKeepsTheMenusHiddenWhenNotConnected() {
		Door door = Door(true);
		Make("Cup", 0, 0).transform.parent = null;
		Object.Destroy(GameObject.Find("Cup"));
		Frame();
		Click(0, 0);
		Click(0, 0);
		Assert.True(door.nextButton.activeSelf);
		Assert.True(GameObject.Find("CameraP").GetComponent<FullScreen>().EnableBanner);
		Assert.False(door.menu1.activeSelf || door.menu2.activeSelf);
	}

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
		hunt.Bum = Make("Bum", 9, 9);
		hunt.winEffect = Make("Stars", 9, 9);
		hunt.nextThing2Active = Make("Next", 0, -3);
		hunt.nextThing2Active.SetActive(false);
		hunt.ghost_sound = Clip("ghosts");
		GameObject net = Box("Net", 30, 30, 0.3f);
		net.tag = "GK";
		Run(7.1f);
		Assert.Equal(3, hunt.transform.childCount);
		foreach (Transform g in hunt.transform) Assert.Same(hunt.Bum, g.GetComponent<FishController>().DiePrefab);
		Assert.Equal(2, AudioSource.playedAtPoint.FindAll(c => c.name == "ghosts").Count);
		while (GhostGamePlay.num < 50) {
			net.transform.position = hunt.transform.GetChild(0).position;
			Frame();
			Assert.NotNull(GameObject.Find("Bum(Clone)"));
		}
		Run(0.1f);
		Assert.Equal(0, hunt.transform.childCount);
		Assert.True(hunt.nextThing2Active.activeSelf);
		Assert.NotNull(GameObject.Find("Stars(Clone)"));
	}

	[Fact]
	public void FishSwimsInItsBoxFacingItsWayAndDropsOnceWhenCaught() {
		GameObject fish = Ghost(FishController.DieWay.USEDROPEFFECT);
		fish.transform.position = Vector3.zero;
		fish.GetComponent<FishController>().speed = 300;
		for (int i = 0; i < 1000; i++) {
			float x = fish.transform.position.x;
			Frame();
			Vector3 p = fish.transform.position;
			Assert.True(p.x > -4.4f && p.x < 4.4f && p.y > -2.4f && p.y < 1.1f);
			Assert.Equal(p.x < x ? 180 : 0, fish.transform.eulerAngles.y);
		}
		Box("Net", fish.transform.position.x, fish.transform.position.y, 0.3f).tag = "GK";
		int before = GhostGamePlay.num;
		Vector3 caught = fish.transform.position;
		Run(0.5f);
		Assert.Equal(before + 1, GhostGamePlay.num);
		Assert.Single(AudioSource.playedAtPoint);
		Assert.True(fish.transform.position.y < caught.y - 2);
		Run(0.6f);
		Assert.True(fish == null);
	}
}
