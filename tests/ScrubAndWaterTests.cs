/*
 * Checks ClearDust erasing and filling texture pixels under a pointer or pen, the checkers that
 * wait on dust, DestroyWhenTouchTag fading dirt under moving water, and the VanNuoc valve with
 * WaterKillThrough. Dust builds an opaque 100 x 40 texture on a plate, and Alpha reads one pixel's
 * alpha back. With the centred pivot, pixel (5, 20) lies at about world (-0.45, 0).
 */
using UnityEngine;
using Xunit;

// Scrub and paint, water.
public class ScrubAndWaterTests : Scene {
	static Texture2D Solid(int w, int h) {
		Texture2D t = new Texture2D(w, h);
		// Every pixel gets the same colour with alpha 1.
		for (int x = 0; x < w; x++) for (int y = 0; y < h; y++) t.SetPixel(x, y, new Color(.5f, .3f, 0, 1));
		return t;
	}

	// A dust of 100 x 40 pixels (1 x 0.4 units) on a plate, cleared while the checker is active.
	ClearDust Dust(GameObject checker, float x = 0) {
		GameObject plate = Box("Plate", x, 0);
		GameObject dust = Make("Dust", x, 0, plate);
		dust.AddComponent<SpriteRenderer>().sprite = Sprite.Create(Solid(100, 40), new Rect(0, 0, 100, 40), new Vector2(.5f, .5f));
		ClearDust clear = dust.AddComponent<ClearDust>();
		clear.checker = checker;
		clear.canClear = true;
		clear.R = 25;
		clear.winEffect = Far("Stars");
		return clear;
	}

	static float Alpha(ClearDust d, int x, int y) { return Sr(d).sprite.texture.GetPixel(x, y).a; }

	[Fact]
	public void DustClearsAlongThePointerOnlyWhileTheCheckerIsActive() {
		GameObject sponge = Make("Sponge", 0, 0);
		sponge.SetActive(false);
		ClearDust dust = Dust(sponge);
		dust.DelCheckerWhenEnd = true;
		// The pointer sits over the left end, but nothing is cleared while the sponge is inactive.
		Point(-0.45f, 0.05f);
		Run(0.1f);
		Assert.Equal(1f, Alpha(dust, 5, 20));
		sponge.SetActive(true);
		Frame();
		Assert.True(Alpha(dust, 5, 20) < 0.02f);
		Point(0, 0.05f);
		Frame();
		// With the pointer at the middle, the right end at pixel 95 is still untouched and the
		// dust is not done.
		Assert.True(Alpha(dust, 95, 20) == 1 && !dust.checkDone());
		Point(0.45f, 0.05f);
		Frame();
		Assert.True(dust.checkDone() && Clones("Stars") == 1 && !dust.transform.parent.collider2D.enabled);
		Run(2.1f);
		// DelCheckerWhenEnd is on, so two seconds after finishing, the sponge and the dust are
		// both inactive.
		Assert.False(sponge.activeSelf || dust.gameObject.activeSelf);
	}

	[Fact]
	public void PaintFillsTheCoverAlongThePenAndShowsTheNextThing() {
		GameObject brush = Make("Brush", -0.45f, 0.05f), checker = Make("Checker", 0, 0);
		GameObject next = Box("Cup", 5, 5);
		next.AddComponent<Drag>();
		checkClearnDoneNNext show = checker.AddComponent<checkClearnDoneNNext>();
		show.myO = next;
		show.newPos = Make("Shelf", 2, 2).transform;
		next.SetActive(false);
		Make("Wall", 0, 0).AddComponent<SpriteRenderer>();
		ClearDust paint = GameObject.Find("Wall").AddComponent<ClearDust>();
		paint.checker = checker;
		paint.canFill = true;
		paint.pen = brush;
		paint.R = 25;
		paint.coverTex = Solid(100, 40);
		Frame();
		// Filling starts from a transparent surface, so the middle pixel is near zero before the
		// pen moves.
		Assert.True(Alpha(paint, 50, 20) < 0.01f);
		// There are seven pen stops from -0.45 to 0.45 in steps of 0.15, and the 0.46 bound keeps
		// the last stop despite float error in the sum.
		for (float x = -0.45f; x <= 0.46f; x += 0.15f) {
			Assert.False(paint.checkDone());
			brush.transform.position = Vec(x, 0.05f);
			Frame();
		}
		Assert.True(paint.checkDone() && Alpha(paint, 50, 20) == 1 && next.activeSelf);
		Run(1.1f);
		Drop(2, 2, 0, 0);
		Run(1);
		// The cup is dragged away after 1.1 seconds and is expected back at the Shelf one second
		// later.
		Assert.Equal(Vec(2, 2), Pos(next));
	}

	[Fact]
	public void SharedCheckerWaitsForAllItsDusts() {
		GameObject sponge = Make("Sponge", 0, 0);
		sponge.AddComponent<ClearnDustAddIn>().numOfDust = 2;
		checkClearnDoneNNext show = sponge.AddComponent<checkClearnDoneNNext>();
		show.numOfDust = 2;
		show.myO = Far("Cup", false);
		show.newPos = show.myO.transform;
		ClearDust first = Dust(sponge), second = Dust(sponge, 3);
		Wipe(0);
		// Both checkers wait for two dusts, so after wiping only the first, nothing is done or
		// shown yet.
		Assert.True(Alpha(first, 90, 20) < 0.02f && !first.checkDone() && !show.myO.activeSelf);
		Wipe(3);
		Assert.True(second.checkDone() && show.myO.activeSelf);
	}

	static void Wipe(float x) {
		// Moves the pointer from the left end to the right end of a dust centred at x, one frame
		// at each end.
		Point(x - 0.45f, 0.05f);
		Frame();
		Point(x + 0.45f, 0.05f);
		Frame();
	}

	[Fact]
	public void DirtFadesWhileMovingWaterTouchesItAndGoesUnderAThird() {
		GameObject dirt = Box("Dirt", 0, 0);
		dirt.AddComponent<AudioSource>();
		dirt.AddComponent<DestroyWhenTouchTag>().wineffect = Far("Stars");
		GameObject water = Box("Water", 0, 0, 0.5f);
		water.tag = "WaterKill";
		// Water resting on the dirt for 0.5 seconds leaves it fully opaque, so only movement fades
		// it.
		Run(0.5f);
		Assert.Equal(1f, Sr(dirt).color.a);
		Scrub(water, 0, 0, 30);
		Assert.True(dirt.audio.isPlaying && Sr(dirt).color.a < 0.8f);
		water.transform.position = Vec(5, 5);
		Frame();
		Assert.False(dirt.audio.isPlaying);
		// The dirt survives 65 scrubbing frames but is expected to be gone by 75.
		Scrub(water, 0, 0, 35);
		Assert.True(GameObject.Find("Dirt"));
		Scrub(water, 0, 0, 10);
		Assert.True(!GameObject.Find("Dirt") && Clones("Stars") == 1);
	}

	[Fact]
	public void ValveStopsTheWaterOnceAndTheFlowFadesOut() {
		GameObject valve = Box("Valve", 0, 0);
		valve.AddComponent<AudioSource>();
		VanNuoc van = valve.AddComponent<VanNuoc>();
		van.water = Far("StaticWater");
		van.nextItem = Far("Cup");
		GameObject flow = Box("Flow", 3, 9);
		Box("Drops", 3, 9, 1, flow);
		flow.AddComponent<WaterKillThrough>().waterStatic = van.water;
		Frame();
		// At the start the water sound plays, and Cup, which Far made active, has been hidden.
		Assert.True(valve.audio.isPlaying && !van.nextItem.activeSelf);
		Click(0, 0);
		Assert.True(!van.water.activeSelf && van.nextItem.activeSelf && !valve.audio.isPlaying);
		Run(1.1f);
		Assert.Equal(Vec(0, 0, 60), valve.transform.eulerAngles);
		van.water.SetActive(true);
		Click(0, 0);
		// A second click does not stop the water again.
		Assert.True(van.water.activeSelf);
		Run(1.1f);
		Assert.True(Sr(flow).color.a == 0 && Sr(flow.transform.GetChild(0)).color.a == 0);
	}
}
