/*
 * Checks the dish-washing round run by Play2Manager with its item checkers, the soap bottle with
 * HintMutXP, and the wiping round run by Play4Manager. The helpers build each item's steps. Dust
 * makes a dust its checker clears, Dirt makes faded dirt that a moving WaterKill object destroys,
 * Wash scrubs water at a point for four frames, and DropOn drags from the origin and then waits
 * 2.2 seconds. Each test steps time and checks hints, enabled components and Stars clones after
 * every step.
 */
using UnityEngine;
using Xunit;

// The dish washing round and the wiping round.
public class RoundTests : Scene {
	// A 10 x 10 dust its checker clears at once, then slides the checker away.
	static ClearDust Dust(GameObject parent, GameObject checker) {
		GameObject dust = Make("Dust", Pos(parent).x, 0, parent);
		dust.AddComponent<SpriteRenderer>().sprite = Blank(10, 10);
		Sr(dust).sprite.texture.SetPixel(5, 5, Color.white);
		ClearDust clear = dust.AddComponent<ClearDust>();
		clear.checker = checker;
		clear.canClear = true;
		clear.R = 100;
		clear.DelCheckerWhenEnd = true;
		return clear;
	}

	// Dirt that one stroke of moving "WaterKill" washes away.
	static GameObject Dirt(string name, float x, float y, GameObject parent) {
		GameObject dirt = Box(name, x, y, 0.2f, parent);
		Sr(dirt).color = new Color(1, 1, 1, 0.305f);
		dirt.AddComponent<DestroyWhenTouchTag>();
		return dirt;
	}

	static void Wash(float x, float y) {
		GameObject water = Box("Tap", x, y, 0.6f);
		water.tag = "WaterKill";
		// Four frames move the tap between x and x + 0.2 before it is destroyed.
		Scrub(water, x, y, 4);
		Object.Destroy(water);
		Frame();
	}

	static void DropOn(float x, float y) {
		Drop(0, 0, x, y);
		Run(2.2f);
	}

	[Fact]
	public void DishRoundTakesEachItemThroughItsStepsAndEnds() {
		Manager();
		Collider2D rack = Box("Rack", 4, 0, 2).collider2D;
		DragItemToTarget bowl = Dropper("Bowl", -6, 0, rack), cup = Dropper("Cup", -6, 0, rack);
		ShowHint showHint = Hinted(bowl);
		GameObject checker = Make("Checker", -6, 0, bowl.gameObject);
		ItemChecker steps = checker.AddComponent<ItemChecker>();
		steps.hintSample = Far("Hand");
		steps.hintPos = Far("TapPos");
		steps.StorePos = Far("RackPos");
		Dust(checker, Make("Sponge", 0, 0));
		Make("Water", -6, 0, checker);
		Dirt("Soap", -6, -1, checker);
		GameObject checker3 = Make("Checker3", -6, 0, cup.gameObject);
		Dirt("Water2", -6, 1, checker3);
		checker3.AddComponent<ItemPlay3Checker>();
		Play2Manager round = Make("Round", 0, 0).AddComponent<Play2Manager>();
		round.items.AddRange(new[] { bowl.gameObject, cup.gameObject });
		round.spawnPos = Make("Spawn", 0, 0).transform;
		round.effectWin = Far("Stars");
		round.nextBtn = Far("Next", false);
		round.gio = Box("Basket", 7, 3);
		// After 4.2 seconds the dust is gone, the hand hint is spawned and the bowl cannot be
		// dragged yet.
		Run(4.2f);
		Assert.True(!GameObject.Find("Dust") && Clones("Hand") == 1 && !bowl.enabled);
		// The Soap dirt was made at (-6, -1) under the bowl, so washing at (0, -1) hits it only if
		// the round has moved the bowl to the spawn at the origin.
		Wash(0, -1);
		Assert.True(GameObject.Find("Water") && bowl.enabled && showHint.enabled);
		DropOn(3.5f, 0);
		// Once the bowl is on the rack, the hand is gone and the Basket's collider is off.
		Assert.True(bowl.checkDone() && Clones("Hand") == 0 && !round.gio.collider2D.enabled);
		Wash(0, 1);
		Assert.True(cup.enabled);
		DropOn(3.5f, 0);
		Assert.True(Clones("Stars") == 3 && round.nextBtn.activeSelf);
	}

	[Fact]
	public void ScrubbingBubblesTheDustUntilCleanThenWaterWashesThemAndTheItemGoes() {
		DragItemToTarget drop = Dropper("Pan", 0, 0, Box("Rack", 5, 0, 2).collider2D);
		GameObject pan = drop.gameObject;
		ShowHint hint = Hinted(pan.transform);
		ItemCanDust steps = pan.AddComponent<ItemCanDust>();
		steps.hintNuoc = Far("TapHint");
		GameObject wipe = Far("Wipe", false);
		// Wipe is inactive, so the dust is not cleared until Wipe is turned on below.
		ClearDust dust = Dust(pan, wipe);
		dust.DelCheckerWhenEnd = false;
		dust.gameObject.AddComponent<BoxCollider2D>();
		dust.tag = "Dust";
		Make("Water", 0, 0, pan);
		GameObject sponge = Box("Sponge", 3, 3, 0.5f);
		Player2 scrub = sponge.AddComponent<Player2>();
		scrub.xaphongPrefab = Dirt("Bubble", 9, 9, null);
		scrub.checker = Far("SoapNeeded", false);
		scrub.checker2 = Far("Soap");
		scrub.checker2.AddComponent<SpriteRenderer>().enabled = false;
		// Ten scrubbing frames at the origin leave bubble children under the dust, and their
		// number is kept for comparison.
		Scrub(sponge, 0, 0, 10);
		int bubbles = dust.transform.childCount;
		Run(0.2f);
		Assert.InRange(dust.transform.childCount, 1, bubbles);
		wipe.SetActive(true);
		// With Wipe active, the pointer at (0.3, 0) clears the dust, which is expected to enable
		// the pan and show the tap hint.
		Point(0.3f, 0);
		Run(0.1f);
		Assert.True(pan.collider2D.enabled && steps.hintNuoc.activeSelf);
		Scrub(sponge, 0, 0, 5);
		// Scrubbing again brings the bubble count back to the earlier number.
		Assert.Equal(bubbles, dust.transform.childCount);
		Object.Destroy(sponge);
		Wash(0, 0);
		Frame();
		Assert.True(drop.enabled && drop.target.enabled && hint.enabled && GameObject.Find("Water"));
		Assert.False(GameObject.Find("Dust") || steps.hintNuoc.activeSelf);
	}

	[Fact]
	public void SoapBottleFillsTheSpongeThenTheHandPointsAtTheItem() {
		// canShow is static, so it is set before the scene is built.
		HintMutXP.canShow = true;
		Play2Manager round = Make("Round", 0, 0).AddComponent<Play2Manager>();
		round.items.Add(Make("Plate", -6, 0));
		round.spawnPos = Make("Spawn", 1, 1).transform;
		GameObject bottle = Box("Bottle", -3, 0);
		Make("Drops", -3, -1, bottle);
		NuocRuaBatAction soap = bottle.AddComponent<NuocRuaBatAction>();
		soap.clearner = Make("Sponge", 2, 0);
		soap.step1 = Blank();
		soap.xaphong = Far("Foam", false);
		soap.waterchecker = Far("Wet");
		soap.xaphongchecker = Far("Soaped", false);
		soap.Hint1 = Far("BottleHint");
		HintMutXP hand = Box("Table", 0, 3).AddComponent<HintMutXP>();
		hand.Hint1 = soap.Hint1;
		hand.Hint2 = Far("OtherHint", false);
		hand.mHint = Far("Hand");
		Run(0.1f);
		Assert.True(soap.Hint1.activeSelf);
		Click(-3, 0);
		Run(1.1f);
		// One second after the click, the bottle is expected at (3, 1), showing step1 with its
		// hints off.
		Assert.Equal(Vec(3, 1), Pos(bottle));
		Assert.True(GameObject.Find("Drops") && Sr(bottle).sprite == soap.step1 && !soap.Hint1.activeSelf && !hand.mHint.activeSelf);
		Run(3);
		// Three seconds later the foam is on, the bottle's sprite has changed from step1 and the
		// hand hint shows.
		Assert.True(soap.xaphong.activeSelf && Sr(bottle).sprite != soap.step1 && hand.mHint.activeSelf);
		Run(1.1f);
		Assert.Equal(Vec(-3, 0), Pos(bottle));
		Vector3 p = Pos(hand.mHint);
		Assert.True(p.x < 6 && p.x > 3 && p.y < 6 && p.y > 3);
		// Clicking the Table, which holds HintMutXP, hides the hand.
		Click(0, 3);
		Assert.False(hand.mHint.activeSelf);
	}

	[Fact]
	public void WipingRoundOpensEachItemOnceItsWaterIsGone() {
		Manager();
		Collider2D rack = Box("Rack", 4, 0, 2).collider2D;
		Play4Manager round = Make("Round", 0, 0).AddComponent<Play4Manager>();
		// Each cup is a plain parent holding a Body dropper, and the Body holds its Water dirt.
		for (int i = 0; i < 2; i++) {
			GameObject cup = Make("Cup" + i, -6, 0);
			DragItemToTarget body = Dropper("Body" + i, -6, 0, rack);
			body.useMoveEffect = false;
			body.transform.parent = cup.transform;
			body.delFromPlay4Manager = true;
			Dirt("Water" + i, -6, 0, body.gameObject);
			round.items.Add(cup);
		}
		round.spawnPos = Make("Spawn", 0, 0).transform;
		round.effectWin = Far("Stars");
		round.nextBtn = Far("Next", false);
		round.HintSample = Far("Hand");
		round.tuPos = Make("Cupboard", 0, 3).transform;
		for (int i = 0; i < 2; i++) {
			GameObject body = GameObject.Find("Body" + i);
			// Until its water is washed away, the body cannot be dragged and no hint shows.
			Run(2.1f);
			Assert.False(body.collider2D.enabled || round.HintSample.activeSelf);
			Wash(0, 0);
			Assert.True(body.collider2D.enabled && round.HintSample.activeSelf);
			Run(0.5f);
			Assert.InRange(Pos(round.HintSample).y, 0.1f, 3f);
			DropOn(3.5f, 0);
			// The drop reparents the body from its cup to the rack.
			Assert.Same(rack.transform, body.transform.parent);
		}
		Assert.True(!round.HintSample.activeSelf && round.nextBtn.activeSelf && Clones("Stars") == 3);
	}
}
