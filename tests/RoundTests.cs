using UnityEngine;
using Xunit;

// Jobs 15 and 16: the dish washing round and the wiping round.
public class RoundTests : Scene {
	// A dust of 10 x 10 pixels that its checker clears at once, sliding the checker away after.
	static ClearDust Dust(GameObject parent, GameObject checker) {
		GameObject dust = Make("Dust", parent.transform.position.x, 0, parent);
		dust.AddComponent<SpriteRenderer>().sprite = Blank(10, 10);
		dust.GetComponent<SpriteRenderer>().sprite.texture.SetPixel(5, 5, Color.white);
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
		dirt.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.305f);
		dirt.AddComponent<DestroyWhenTouchTag>();
		return dirt;
	}

	static void Wash(float x, float y) {
		GameObject water = Box("Tap", x, y, 0.6f);
		water.tag = "WaterKill";
		for (int i = 0; i < 4; i++) {
			water.transform.position = new Vector3(x + (i % 2) * 0.2f, y, 0);
			Frame();
		}
		Object.Destroy(water);
		Frame();
	}

	static void DropOn(float x, float y) {
		Press(0, 0);
		DragTo(x, y);
		Release();
		Run(2.2f);
	}

	static DragItemToTarget Item(string name, Collider2D rack) {
		GameObject item = Box(name, -6, 0);
		item.AddComponent<Drag>();
		DragItemToTarget drop = item.AddComponent<DragItemToTarget>();
		drop.target = rack;
		drop.useMoveEffect = false;
		return drop;
	}

	[Fact]
	public void DishRoundTakesEachItemThroughItsStepsAndEnds() {
		Manager();
		Collider2D rack = Box("Rack", 4, 0, 2).collider2D;
		DragItemToTarget bowl = Item("Bowl", rack), cup = Item("Cup", rack);
		ShowHint showHint = bowl.gameObject.AddComponent<ShowHint>();
		showHint.getFromDrag = true;
		showHint.HintSample = Make("Arrow", 9, 9);
		GameObject checker = Make("Checker", -6, 0, bowl.gameObject);
		ItemChecker steps = checker.AddComponent<ItemChecker>();
		steps.hintSample = Make("Hand", 9, 9);
		steps.hintPos = Make("TapPos", 0, 3);
		steps.StorePos = Make("RackPos", 4, 3);
		Dust(checker, Make("Sponge", 0, 0));
		Make("Water", -6, 0, checker);
		Dirt("Soap", -6, -1, checker);
		GameObject checker3 = Make("Checker3", -6, 0, cup.gameObject);
		Dirt("Water2", -6, 1, checker3);
		checker3.AddComponent<ItemPlay3Checker>();
		Play2Manager round = Make("Round", 0, 0).AddComponent<Play2Manager>();
		round.items = new System.Collections.Generic.List<GameObject> { bowl.gameObject, cup.gameObject };
		round.spawnPos = Make("Spawn", 0, 0).transform;
		round.effectWin = Make("Stars", 9, 9);
		round.nextBtn = Make("Next", 6, -3);
		round.nextBtn.SetActive(false);
		round.gio = Box("Basket", 7, 3);
		Frame();
		Assert.False(cup.gameObject.activeSelf);
		Run(4.2f);
		Assert.Equal(Vector3.zero, bowl.transform.position);
		Assert.Null(GameObject.Find("Dust"));
		Assert.NotNull(GameObject.Find("Hand(Clone)"));
		Assert.False(bowl.enabled);
		Wash(0, -1);
		Assert.True(GameObject.Find("Water").activeSelf);
		Assert.True(bowl.enabled && showHint.enabled);
		DropOn(3.5f, 0);
		Assert.True(bowl.checkDone());
		Assert.Null(GameObject.Find("Hand(Clone)"));
		Assert.False(round.gio.collider2D.enabled);
		Assert.Equal(Vector3.zero, cup.transform.position);
		Assert.False(cup.enabled);
		Wash(0, 1);
		Assert.True(cup.enabled);
		DropOn(3.5f, 0);
		Assert.Equal(3, System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Stars(Clone)").Length);
		Assert.True(round.nextBtn.activeSelf);
	}

	[Fact]
	public void ScrubbingBubblesTheDustUntilCleanThenWaterWashesThemAndTheItemGoes() {
		GameObject pan = Box("Pan", 0, 0, 2);
		DragItemToTarget drop = pan.AddComponent<DragItemToTarget>();
		drop.target = Box("Rack", 5, 0, 2).collider2D;
		pan.AddComponent<Drag>();
		ShowHint hint = pan.AddComponent<ShowHint>();
		hint.getFromDrag = true;
		hint.HintSample = Make("Arrow", 9, 9);
		ItemCanDust steps = pan.AddComponent<ItemCanDust>();
		steps.hintNuoc = Make("TapHint", 9, 9);
		GameObject wipe = Make("Wipe", 0, 0);
		wipe.SetActive(false);
		ClearDust dust = Dust(pan, wipe);
		dust.DelCheckerWhenEnd = false;
		dust.gameObject.AddComponent<BoxCollider2D>();
		dust.tag = "Dust";
		Make("Water", 0, 0, pan);
		GameObject sponge = Box("Sponge", 3, 3, 0.5f);
		Player2 scrub = sponge.AddComponent<Player2>();
		scrub.xaphongPrefab = Dirt("Bubble", 9, 9, null);
		scrub.checker = Make("SoapNeeded", 9, 9);
		scrub.checker.SetActive(false);
		scrub.checker2 = Make("Soap", 9, 9);
		scrub.checker2.AddComponent<SpriteRenderer>().enabled = false;
		Frame();
		Assert.False(pan.collider2D.enabled || drop.enabled || drop.target.enabled);
		for (int i = 0; i < 10; i++) { sponge.transform.position = new Vector3((1 - i % 2) * 0.2f, 0, 0); Frame(); }
		int bubbles = dust.transform.childCount;
		Assert.InRange(bubbles, 1, 10);
		Run(0.2f);
		Assert.Equal(bubbles, dust.transform.childCount);
		wipe.SetActive(true);
		Point(0.3f, 0);
		Run(0.1f);
		Assert.True(pan.collider2D.enabled && steps.hintNuoc.activeSelf);
		for (int i = 0; i < 5; i++) { sponge.transform.position = new Vector3(i % 2 * 0.2f, 0, 0); Frame(); }
		Assert.Equal(bubbles, dust.transform.childCount);
		Object.Destroy(sponge);
		Wash(0, 0);
		Frame();
		Assert.Null(GameObject.Find("Dust"));
		Assert.True(drop.enabled && drop.target.enabled && hint.enabled && GameObject.Find("Water").activeSelf);
		Assert.False(steps.hintNuoc.activeSelf);
	}

	[Fact]
	public void SoapBottleFillsTheSpongeThenTheHandPointsAtTheItem() {
		HintMutXP.canShow = false;
		Play2Manager round = Make("Round", 0, 0).AddComponent<Play2Manager>();
		round.items = new System.Collections.Generic.List<GameObject> { Make("Plate", -6, 0) };
		round.spawnPos = Make("Spawn", 1, 1).transform;
		round.gio = Box("Basket", 7, 3);
		GameObject bottle = Box("Bottle", -3, 0);
		Make("Drops", -3, -1, bottle);
		NuocRuaBatAction soap = bottle.AddComponent<NuocRuaBatAction>();
		soap.clearner = Make("Sponge", 2, 0);
		soap.step1 = Blank();
		soap.xaphong = Make("Foam", 2, 0);
		soap.xaphong.SetActive(false);
		soap.waterchecker = Make("Wet", 9, 9);
		soap.xaphongchecker = Make("Soaped", 9, 9);
		soap.xaphongchecker.SetActive(false);
		soap.Hint1 = Make("BottleHint", 9, 9);
		HintMutXP hand = Box("Table", 0, 3).AddComponent<HintMutXP>();
		hand.Hint1 = soap.Hint1;
		hand.Hint2 = Make("OtherHint", 9, 9);
		hand.Hint2.SetActive(false);
		hand.mHint = Make("Hand", 9, 9);
		Run(0.1f);
		Assert.True(soap.Hint1.activeSelf);
		Click(-3, 0);
		Assert.False(soap.Hint1.activeSelf);
		Run(1.1f);
		Assert.Equal(new Vector3(3, 1, 0), bottle.transform.position);
		Assert.True(bottle.transform.GetChild(0).gameObject.activeSelf);
		Assert.Same(soap.step1, bottle.GetComponent<SpriteRenderer>().sprite);
		Assert.False(hand.mHint.activeSelf);
		Run(3);
		Assert.True(soap.xaphong.activeSelf);
		Assert.NotSame(soap.step1, bottle.GetComponent<SpriteRenderer>().sprite);
		Assert.True(hand.mHint.activeSelf);
		Run(1.1f);
		Assert.Equal(new Vector3(-3, 0, 0), bottle.transform.position);
		Vector3 p = hand.mHint.transform.position;
		Assert.True(p.x < 6 && p.x > 3 && p.y < 6 && p.y > 3);
		Run(1);
		Assert.Equal(new Vector3(1, 1, 0), round.items[0].transform.position);
		Assert.True(hand.mHint.activeSelf);
		Click(0, 3);
		Assert.False(hand.mHint.activeSelf);
	}

	[Fact]
	public void WipingRoundOpensEachItemOnceItsWaterIsGone() {
		Manager();
		Collider2D rack = Box("Rack", 4, 0, 2).collider2D;
		Play4Manager round = Make("Round", 0, 0).AddComponent<Play4Manager>();
		for (int i = 0; i < 2; i++) {
			GameObject cup = Make("Cup" + i, -6, 0);
			DragItemToTarget body = Item("Body" + i, rack);
			body.transform.parent = cup.transform;
			body.delFromPlay4Manager = true;
			Dirt("Water" + i, -6, 0, body.gameObject);
			round.items.Add(cup);
		}
		round.spawnPos = Make("Spawn", 0, 0).transform;
		round.effectWin = Make("Stars", 9, 9);
		round.nextBtn = Make("Next", 6, -3);
		round.nextBtn.SetActive(false);
		round.HintSample = Make("Hand", 9, 9);
		round.tuPos = Make("Cupboard", 0, 3).transform;
		for (int i = 0; i < 2; i++) {
			GameObject body = GameObject.Find("Body" + i);
			Run(2.1f);
			Assert.Equal(Vector3.zero, body.transform.position);
			Assert.False(body.collider2D.enabled || round.HintSample.activeSelf);
			Wash(0, 0);
			Assert.True(body.collider2D.enabled && round.HintSample.activeSelf);
			Run(0.5f);
			Assert.InRange(round.HintSample.transform.position.y, 0.1f, 3f);
			DropOn(3.5f, 0);
			Assert.Same(rack.transform, body.transform.parent);
		}
		Assert.False(round.HintSample.activeSelf);
		Assert.True(round.nextBtn.activeSelf);
		Assert.Equal(3, System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "Stars(Clone)").Length);
	}
}
