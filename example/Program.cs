// The start: plays Unity's part. It builds the first scene with the game's scripts, registers the
// "Loading" scene and one level, clicks the level button, waits through the loading screen, drags the
// item onto its target and prints what happened. Blank textures stand in for the art.
using System;
using UnityEngine;

static class Program {
	static Sprite Blank() { return Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(.5f, .5f)); }

	/// <summary>
	/// A positive size adds a sprite renderer and a square box collider of that side, centred on
	/// (x, y); the default size of 0 leaves only the transform. For example, size 1 at (2, 0) gives
	/// bounds from x 1.5 to 2.5 and y -0.5 to 0.5.
	/// </summary>
	static GameObject Make(string name, float x, float y, float size = 0) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		if (size > 0) {
			g.AddComponent<SpriteRenderer>().sprite = Blank();
			g.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		}
		return g;
	}

	/// <summary>
	/// The loop runs fixed 0.02 s steps, 50 per second of game time: Run(1.5f) makes 75 steps and
	/// Run(6) makes 300.
	/// </summary>
	static void Run(float seconds) {
		for (int i = 0; i < seconds * 50; i++) Engine.Step(0.02f);
	}

	/// <summary>
	/// Screen pixels are world units times 100, which inverts the camera's ScreenToWorldPoint for a
	/// camera at the origin, so Pointer(2, 0) points at world (2, 0). Each call runs one step, so a
	/// press and its release take two calls.
	/// </summary>
	static void Pointer(float x, float y, bool held) {
		Input.mousePosition = new Vector3(x * 100, y * 100, 0);
		Input.leftButton = held;
		Engine.Step(0.02f);
	}

	static GameObject MainCamera() {
		GameObject cam = Make("CameraP", 0, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	static void Main() {
		MainCamera().AddComponent<FullScreen>();
		GameObject ads = Make("LoadAdsApp", 0, 0);
		ads.AddComponent<DontDestroyObject>();
		ads.AddComponent<LoadRemotePolicy>();
		ads.AddComponent<TestConnect>();
		GameObject manager = Make("GameManager", 0, 0);
		manager.AddComponent<AudioSource>();
		GameManager gm = manager.AddComponent<GameManager>();
		gm.Au_good = new[] { new AudioClip { name = "good", length = 1 } };
		gm.Au_bad = new[] { new AudioClip { name = "bad", length = 1 } };
		GameObject button = Make("Level1Button", 2, 0, 1);
		nextScene next = button.AddComponent<nextScene>();
		next.nameLever = "Level1";
		next.useLoad = true;
		next.autoPlay = false;
		button.AddComponent<LoadLevelChoose>().myLevel = 0;

		Engine.RegisterScene("Loading", () => {
			Make("Loading", 0, 0).AddComponent<LoadingScript>();
			Make("LoadingFront", 0, 0).AddComponent<Animator>();
			Make("Canvas", 0, 0);
		});
		Engine.RegisterScene("Level1", () => {
			MainCamera();
			GameObject target = Make("Basket", 3, 0, 2);
			GameObject items = Make("Items", 0, 0);
			GameObject nextButton = Make("NextButton", 4, -3, 1);
			nextButton.SetActive(false);
			checkWin win = items.AddComponent<checkWin>();
			win.effectWin = Make("Stars", 0, 10);
			win.NextBtn = nextButton;
			GameObject item = Make("Apple", -3, 0, 1);
			// The parent setter keeps the world position, so the apple stays at (-3, 0) under
			// Items, which sits at the origin.
			item.transform.parent = items.transform;
			item.AddComponent<Drag>();
			// The basket's 2 by 2 collider covers x 2 to 4 and y -1 to 1.
			item.AddComponent<DragItemToTarget>().target = target.collider2D;
		});

		Run(0.1f);
		Console.WriteLine("Scene: menu, level button at (2, 0)");
		Pointer(2, 0, true);
		Pointer(2, 0, false);
		Run(1.5f);
		Console.WriteLine("Level loaded: " + Application.loadedLevelName + ", next level " + GameManager.nextLevelname);
		Run(6);
		Console.WriteLine("Level loaded: " + Application.loadedLevelName);
		Run(0.1f);
		GameObject apple = GameObject.Find("Apple");
		Console.WriteLine("Apple at " + apple.transform.position + " under " + apple.transform.parent.name);
		Pointer(-3, 0, true);
		// Steps of 0.5 are exact in float, so x runs -3, -2.5, ... 3. That gives 13 more held
		// frames, then a release at (3, 0), which is inside the basket's collider.
		for (float x = -3; x <= 3; x += 0.5f) Pointer(x, 0, true);
		Pointer(3, 0, false);
		Run(3);
		Console.WriteLine("Apple at " + apple.transform.position + " under " + apple.transform.parent.name);
		// Find returns only objects that are active in the hierarchy, so this result is non-null
		// only if something activated the button, which starts inactive.
		GameObject nextShown = GameObject.Find("NextButton");
		Console.WriteLine("Next button shows: " + (nextShown != null));
		Console.WriteLine("LoadAdsApp kept: " + (GameObject.Find("LoadAdsApp") != null));
	}
}
