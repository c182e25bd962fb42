using UnityEngine;
using Xunit;

// Jobs 13 and 14: scrub and paint, water.
public class ScrubAndWaterTests : Scene {
	static Texture2D Solid(int w, int h) {
		Texture2D t = new Texture2D(w, h);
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
		clear.winEffect = Make("Stars", 9, 9);
		return clear;
	}

	static float Alpha(ClearDust d, int x, int y) { return d.GetComponent<SpriteRenderer>().sprite.texture.GetPixel(x, y).a; }

	[Fact]
	public void DustClearsAlongThePointerOnlyWhileTheCheckerIsActive() {
		GameObject sponge = Make("Sponge", 0, 0);
		sponge.SetActive(false);
		ClearDust dust = Dust(sponge);
		dust.DelCheckerWhenEnd = true;
		Point(-0.45f, 0.05f);
		Run(0.1f);
		Assert.Equal(1f, Alpha(dust, 5, 20));
		sponge.SetActive(true);
		Frame();
		Point(0, 0.05f);
		Frame();
		Assert.True(Alpha(dust, 5, 20) < 0.02f);
		Assert.Equal(1f, Alpha(dust, 95, 20));
		Assert.False(dust.checkDone());
		Point(0.45f, 0.05f);
		Frame();
		Assert.True(dust.checkDone());
		Assert.NotNull(GameObject.Find("Stars(Clone)"));
		Assert.False(dust.transform.parent.collider2D.enabled);
		Run(1.5f);
		Assert.True(sponge.transform.position.x < -1);
		Run(0.6f);
		Assert.False(sponge.activeSelf);
		Assert.False(dust.gameObject.activeSelf);
	}

	[Fact]
	public void PaintFillsTheCoverAlongThePenAndShowsTheNextThing() {
		GameObject brush = Make("Brush", -0.45f, 0.05f), checker = Make("Checker", 0, 0);
		GameObject next = Box("Cup", 5, 5);
		Drag drag = next.AddComponent<Drag>();
		checkClearnDoneNNext show = checker.AddComponent<checkClearnDoneNNext>();
		show.myO = next;
		show.newPos = Make("Shelf", 2, 2).transform;
		next.SetActive(false);
		GameObject wall = Make("Wall", 0, 0);
		wall.AddComponent<SpriteRenderer>();
		ClearDust paint = wall.AddComponent<ClearDust>();
		paint.checker = checker;
		paint.canFill = true;
		paint.pen = brush;
		paint.R = 25;
		paint.coverTex = Solid(100, 40);
		Frame();
		Assert.True(Alpha(paint, 50, 20) < 0.01f);
		for (float x = -0.45f; x <= 0.46f; x += 0.15f) {
			Assert.False(paint.checkDone());
			brush.transform.position = new Vector3(x, 0.05f, 0);
			Frame();
		}
		Assert.True(paint.checkDone());
		Assert.Equal(1f, Alpha(paint, 50, 20));
		Assert.True(next.activeSelf);
		Run(1.1f);
		Assert.Equal(new Vector3(2, 2, 0), next.transform.position);
		Press(2, 2);
		DragTo(0, 0);
		Release();
		Run(1);
		Assert.Equal(new Vector3(2, 2, 0), next.transform.position);
	}

	[Fact]
	public void SharedCheckerWaitsForAllItsDusts() {
		GameObject sponge = Make("Sponge", 0, 0);
		sponge.AddComponent<ClearnDustAddIn>().numOfDust = 2;
		checkClearnDoneNNext show = sponge.AddComponent<checkClearnDoneNNext>();
		show.numOfDust = 2;
		show.myO = Make("Cup", 5, 5);
		show.newPos = show.myO.transform;
		show.myO.SetActive(false);
		ClearDust first = Dust(sponge), second = Dust(sponge, 3);
		Wipe(0);
		Assert.True(Alpha(first, 90, 20) < 0.02f);
		Assert.False(first.checkDone());
		Assert.False(show.myO.activeSelf);
		Wipe(3);
		Assert.True(second.checkDone());
		Assert.True(show.myO.activeSelf);
	}

	static void Wipe(float x) {
		Point(x - 0.45f, 0.05f);
		Frame();
		Point(x + 0.45f, 0.05f);
		Frame();
	}

	// Moves the object to and fro by more than 0.1 each frame.
	static void Scrub(GameObject cloth, float x, int frames) {
		for (int i = 0; i < frames; i++) {
			cloth.transform.position = new Vector3(x + (i % 2) * 0.2f, 0, 0);
			Frame();
		}
	}

	[Fact]
	public void DirtFadesWhileMovingWaterTouchesItAndGoesUnderAThird() {
		GameObject dirt = Box("Dirt", 0, 0);
		dirt.AddComponent<AudioSource>();
		dirt.AddComponent<DestroyWhenTouchTag>().wineffect = Make("Stars", 9, 9);
		GameObject water = Box("Water", 0, 0, 0.5f);
		water.tag = "WaterKill";
		Run(0.5f);
		Assert.Equal(1f, dirt.GetComponent<SpriteRenderer>().color.a);
		Scrub(water, 0, 30);
		Assert.True(dirt.audio.isPlaying);
		Assert.True(dirt.GetComponent<SpriteRenderer>().color.a < 0.8f);
		water.transform.position = new Vector3(5, 5, 0);
		Frame();
		Assert.False(dirt.audio.isPlaying);
		Scrub(water, 0, 35);
		Assert.NotNull(GameObject.Find("Dirt"));
		Scrub(water, 0, 10);
		Assert.Null(GameObject.Find("Dirt"));
		Assert.NotNull(GameObject.Find("Stars(Clone)"));
	}

	[Fact]
	public void ValveStopsTheWaterOnceAndTheFlowFadesOut() {
		GameObject valve = Box("Valve", 0, 0);
		valve.AddComponent<AudioSource>();
		VanNuoc van = valve.AddComponent<VanNuoc>();
		van.water = Make("StaticWater", 9, 9);
		van.nextItem = Make("Cup", 8, 8);
		GameObject flow = Make("Flow", 3, 0);
		flow.AddComponent<SpriteRenderer>();
		Make("Drops", 3, -1, flow).AddComponent<SpriteRenderer>();
		flow.AddComponent<WaterKillThrough>().waterStatic = van.water;
		Frame();
		Assert.True(valve.audio.isPlaying);
		Assert.False(van.nextItem.activeSelf);
		Click(0, 0);
		Assert.False(van.water.activeSelf);
		Assert.True(van.nextItem.activeSelf);
		Assert.False(valve.audio.isPlaying);
		Run(1.1f);
		Assert.Equal(new Vector3(0, 0, 60), valve.transform.eulerAngles);
		van.water.SetActive(true);
		Click(0, 0);
		Assert.True(van.water.activeSelf);
		Run(1.1f);
		Assert.Equal(0f, flow.GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0f, flow.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a);
	}
}
