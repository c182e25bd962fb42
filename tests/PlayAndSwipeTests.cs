/*
 * Checks DragNPlayObject drops onto a target, the SwipeMenu with its DragOnMenu2 carrier, and how
 * SwipeScript reads touches. Toy builds a draggable ball aimed at a target collider, Menu builds a
 * horizontal menu of two buttons, and Swipe feeds a began touch, an idle wait, then an ended touch
 * at the given offset.
 */
using UnityEngine;
using Xunit;

// Drop to play, swipe menu.
public class PlayAndSwipeTests : Scene {
	DragNPlayObject Toy(GameObject target) {
		GameObject toy = Box("Ball", 0, 0);
		toy.AddComponent<Drag>();
		DragNPlayObject play = toy.AddComponent<DragNPlayObject>();
		play.target = target.collider2D;
		play.onTargetAction = Far("Dance");
		return play;
	}

	[Fact]
	public void ToyOnItsTargetPlaysThenComesBackWithTheButtons() {
		DragNPlayObject play = Toy(Box("Dog", 4, 0, 2));
		play.disableButtonsOnAction = true;
		GameObject button = Box("Button", -3, 0), hidden = Box("Hidden", -5, 0);
		button.tag = hidden.tag = "ButtonItem";
		Sr(hidden).enabled = false;
		// Dog is 2 wide at x 4, so the drop at (3, 0) lands on its edge.
		Drop(0, 0, 3, 0);
		Assert.True(play.onTargetAction.activeSelf);
		Assert.False(Sr(play).enabled || play.collider2D.enabled || button.collider2D.enabled);
		Run(2.9f);
		Assert.True(play.onTargetAction.activeSelf);
		Run(0.2f);
		Assert.Equal(Vector3.zero, Pos(play));
		Assert.True(!play.onTargetAction.activeSelf && Sr(play).enabled && play.collider2D.enabled);
		// The button whose renderer is disabled must stay off, so only visible ButtonItem buttons
		// are turned back on.
		Assert.True(button.collider2D.enabled && !hidden.collider2D.enabled);
	}

	[Fact]
	public void ToyByTagSetsTheAnimatorStageAndStaysWhenDeletedOnTarget() {
		GameObject bowl = Box("Bowl", 4, 0, 2);
		bowl.tag = "Food";
		DragNPlayObject play = Toy(bowl);
		play.targetmode = DragNPlayObject.TargetMode.BYTAG;
		play.targetTag = "Food";
		play.actionMode = DragNPlayObject.ActionMode.ChangeAnimaionStage;
		play.onTargetAnimator = bowl.AddComponent<Animator>();
		play.onTargetAnimatorStage = 2;
		play.delOnTarget = true;
		Drop(0, 0, 3, 0);
		Assert.Equal(2, play.onTargetAnimator.GetInteger("stage"));
		Run(4);
		// With delOnTarget set, the ball stays hidden where it was dropped instead of returning to
		// the origin.
		Assert.True(!Sr(play).enabled && Pos(play) == Vec(3, 0));
	}

	SwipeMenu Menu() {
		GameObject menu = Box("Menu", 0, 0, 4);
		GameObject first = Box("Pan", -1, 0, 0.8f, menu);
		Box("Pot", 1, 0, 0.8f, menu);
		SwipeMenu swipe = menu.AddComponent<SwipeMenu>();
		swipe.Ngang = true;
		swipe.L = -1;
		swipe.R = 1;
		swipe.ButtonEffect = Far("Glow");
		swipe.onButtonCickSound = Clip("tap");
		DragOnMenu2 carry = first.AddComponent<DragOnMenu2>();
		carry.thing = Make("PanShadow", -1, 0);
		carry.thing.AddComponent<BoxCollider2D>();
		return swipe;
	}

	[Fact]
	public void SwipedMenuEasesBackATapEnlargesTheButtonAndHoldCarriesItsThingAndBringsItBack() {
		SwipeMenu menu = Menu();
		Press(0, 0);
		DragTo(2, 0.1f);
		DragTo(3, 0.1f);
		Release();
		Run(1.1f);
		// After a 3-unit drag, the menu is expected to settle at x 1 rather than 3.
		Assert.Equal(Vec(1, 0), Pos(menu));
		// Pot was made at x 1 inside the menu, which now sits at x 1, so (2, 0) hits Pot.
		Click(2, 0);
		Transform pot = menu.transform.GetChild(1), pan = menu.transform.GetChild(0);
		Assert.True(pot.localScale == Vec(1.2f, 1.2f, 1) && menu.ButtonEffect.transform.parent == pot && LastPlayed() == "tap");
		Press(0, 0);
		// Holding on Pan for 0.4 seconds moves the enlargement to Pan and returns Pot to normal
		// size.
		Run(0.4f);
		Assert.True(pan.localScale == Vec(1.2f, 1.2f, 1) && pot.localScale == Vector3.one);
		DragTo(0, -3);
		GameObject shadow = GameObject.Find("PanShadow");
		Assert.Equal(Vec(0, -3), Pos(shadow));
		Release();
		Run(0.2f);
		Assert.True(Pos(shadow).y > -2.1f && !shadow.collider2D.enabled);
	}

	class Swiper : SwipeScript {
		public string heard = "";
		public override void OnSwipeRight() { heard += "R"; NewPotision += Vector3.right; }
		public override void OnSwipeLeft() { heard += "L"; }
		public override void OnSwipeUp() { heard += "U"; }
		public override void OnSwipeDown() { heard += "D"; }
	}

	void Swipe(float dx, float dy, float seconds) {
		// The began touch has position (0, 0), so the ended position carries the whole swipe
		// offset in pixels.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
		Frame();
		Input.touches = new Touch[0];
		Run(seconds);
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(dx, dy) } };
		Frame();
	}

	[Fact]
	public void QuickSwipesAreHeardInEachWayButNotSlowOrShortOnes() {
		Swiper swiper = Make("Pages", 0, 0).AddComponent<Swiper>();
		Frame();
		Swipe(80, 10, 0.1f);
		Swipe(-80, 10, 0.1f);
		Swipe(10, 80, 0.1f);
		Swipe(10, -80, 0.1f);
		// The expected "RLUD" means the 0.6-second swipe and the 30-pixel swipe are not heard, and
		// only one right swipe moves NewPotision by one unit.
		Swipe(80, 0, 0.6f);
		Swipe(30, 0, 0.1f);
		Assert.Equal("RLUD", swiper.heard);
		Assert.True(Pos(swiper).x > 0.9f);
	}
}
