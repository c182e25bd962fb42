// The tests' scene helper: builds objects with the real scripts, runs frames, moves the pointer.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit creates a new instance for each test, so the constructor resets Engine and MyAdsManager
/// before building the MainCamera "CameraP" at z -10, which tests also find by name.
/// </summary>
public abstract class Scene {
	protected Scene() {
		Engine.Reset();
		MyAdsManager.Reset();
		GameObject cam = Make("CameraP", 0, 0);
		cam.transform.position = new Vector3(0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
	}

	protected static GameObject Make(string name, float x, float y, GameObject parent = null) {
		GameObject g = new GameObject(name);
		// The parent is set first and the position is assigned through transform.position, so x
		// and y are world coordinates even under a moved parent.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	// An object out of the way: a prefab, or a thing a script shows or hides.
	protected static GameObject Far(string name, bool active = true) {
		GameObject g = Make(name, 9, 9);
		g.SetActive(active);
		return g;
	}

	protected static Vector3 Vec(float x, float y, float z = 0) { return new Vector3(x, y, z); }

	protected static Vector3 Pos(GameObject g) { return g.transform.position; }
	protected static Vector3 Pos(Component c) { return c.transform.position; }

	protected static SpriteRenderer Sr(GameObject g) { return g.GetComponent<SpriteRenderer>(); }
	protected static SpriteRenderer Sr(Component c) { return Sr(c.gameObject); }

	/// <summary>
	/// Reads the last entry of AudioSource.playedAtPoint; if nothing has played, the index is -1
	/// and the list throws.
	/// </summary>
	protected static string LastPlayed() { return AudioSource.playedAtPoint[AudioSource.playedAtPoint.Count - 1].name; }

	/// <summary>
	/// Counts only Untagged objects named name + "(Clone)", so a clone given another tag is not
	/// counted.
	/// </summary>
	protected static int Clones(string name) {
		return System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == name + "(Clone)").Length;
	}

	// An object with a sprite and a box collider of the given size.
	protected static GameObject Box(string name, float x, float y, float size = 1, GameObject parent = null) {
		GameObject g = Make(name, x, y, parent);
		g.AddComponent<SpriteRenderer>().sprite = Blank();
		g.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		return g;
	}

	protected static DragItemToTarget Dropper(string name, float x, float y, Collider2D target) {
		GameObject g = Box(name, x, y);
		g.AddComponent<Drag>();
		DragItemToTarget drop = g.AddComponent<DragItemToTarget>();
		drop.target = target;
		return drop;
	}

	protected static ShowHint Hinted(Component item) {
		ShowHint hint = item.gameObject.AddComponent<ShowHint>();
		hint.getFromDrag = true;
		hint.HintSample = Far("Arrow");
		return hint;
	}

	protected static Sprite Blank(int w = 4, int h = 4) {
		// Creates a fresh w x h Texture2D with the pivot at the sprite's centre.
		return Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(.5f, .5f));
	}

	protected static AudioClip Clip(string name, float length = 1) {
		return new AudioClip { name = name, length = length };
	}

	protected static GameManager Manager() {
		GameObject g = Make("GameManager", 0, 0);
		g.AddComponent<AudioSource>();
		GameManager gm = g.AddComponent<GameManager>();
		// The good clips last 1 and 2 seconds and the bad one lasts 3.
		gm.Au_good = new[] { Clip("good1", 1), Clip("good2", 2) };
		gm.Au_bad = new[] { Clip("bad", 3) };
		return gm;
	}

	/// <summary>
	/// Each frame advances the engine by 0.02 seconds, which is 50 frames a second.
	/// </summary>
	protected static void Frame() { Engine.Step(0.02f); }

	protected static void Run(float seconds) {
		// Steps seconds * 50 frames, rounded to the nearest whole count. The 0.5 margin stops
		// float error from adding a frame, so Run(0.1f) steps 5 frames and Run(1.46f) steps 73.
		for (int i = 0; i < seconds * 50 - 0.5f; i++) Frame();
	}

	/// <summary>
	/// World units are scaled by 100 into the mouse position in pixels.
	/// </summary>
	protected static void Point(float x, float y) { Input.mousePosition = new Vector3(x * 100, y * 100, 0); }

	protected static void Press(float x, float y) { Point(x, y); Input.leftButton = true; Frame(); }

	protected static void DragTo(float x, float y) { Point(x, y); Frame(); }

	protected static void Release() { Input.leftButton = false; Frame(); }

	/// <summary>
	/// Takes three frames: a press at the start, one drag frame at the end point, and a release
	/// there.
	/// </summary>
	protected static void Drop(float x, float y, float toX, float toY) { Press(x, y); DragTo(toX, toY); Release(); }

	// Moves the object to and fro by 0.2 each frame.
	protected static void Scrub(GameObject g, float x, float y, int frames) {
		for (int i = 0; i < frames; i++) {
			g.transform.position = Vec(x + i % 2 * 0.2f, y);
			Frame();
		}
	}

	protected static void Click(float x, float y) { Press(x, y); Release(); }

	protected static void Key(KeyCode key) { Input.PressKey(key); Frame(); }
}
