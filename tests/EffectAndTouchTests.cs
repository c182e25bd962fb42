using UnityEngine;
using Xunit;

// Jobs 19 to 21: scene effects, touch items, sprite cutting.
public class EffectAndTouchTests : Scene {
	[Fact]
	public void EffectsPlayOnStartOrClickAfterTheirDelay() {
		ActiveEffect show = Box("Show", 0, 0).AddComponent<ActiveEffect>();
		show.thing2control = Make("Star", 9, 9);
		show.thing2control.SetActive(false);
		show.playOnStart = false;
		show.playOnClick = true;
		ActiveEffect hide = Make("Hide", 9, 9).AddComponent<ActiveEffect>();
		hide.myMode = ActiveEffect.MODE.DISACTIVE;
		ActiveEffect paint = Make("Paint", 9, 9).AddComponent<ActiveEffect>();
		paint.myMode = ActiveEffect.MODE.CHANGESPRITE;
		paint.gameObject.AddComponent<SpriteRenderer>();
		paint.newSprite = Blank();
		RotationEffect turn = Make("Turn", 9, 9).AddComponent<RotationEffect>();
		turn.targetRotation = new Vector3(0, 0, 90);
		turn.time = 1;
		turn.delay = 0.5f;
		ScaleEffect grow = Make("Grow", 9, 9).AddComponent<ScaleEffect>();
		grow.targetScale = new Vector3(2, 2, 1);
		grow.time = 1;
		ShakeEffect shake = Box("Shake", 3, 0).AddComponent<ShakeEffect>();
		shake.useOnStart = false;
		shake.useOnClick = true;
		shake.amount = new Vector3(0.5f, 0.5f, 0);
		setLayer layer = Make("Layer", 9, 9).AddComponent<setLayer>();
		layer.gameObject.AddComponent<SpriteRenderer>();
		layer.LayerSort = 7;
		layer.LayerName = "Front";
		Run(0.4f);
		Assert.Equal(new Vector3(0, 0, 0), turn.transform.eulerAngles);
		Run(0.5f);
		Assert.True(GameObject.Find("Hide") != null && show.thing2control.activeSelf == false);
		Assert.Equal(7, layer.renderer.sortingOrder);
		Assert.Equal("Front", layer.renderer.sortingLayerName);
		Run(0.2f);
		Assert.Null(GameObject.Find("Hide"));
		Assert.Same(paint.newSprite, paint.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(new Vector3(2, 2, 1), grow.transform.localScale);
		Click(0, 0);
		Run(0.9f);
		Assert.False(show.thing2control.activeSelf);
		Run(0.2f);
		Assert.True(show.thing2control.activeSelf);
		Assert.Equal(new Vector3(0, 0, 90), turn.transform.eulerAngles);
		Click(3, 0);
		Run(0.5f);
		Assert.NotEqual(new Vector3(3, 0, 0), shake.transform.position);
		Run(0.6f);
		Assert.Equal(new Vector3(3, 0, 0), shake.transform.position);
	}

	[Fact]
	public void MovesComeFromTheirStartAndUpdateTheDragStart() {
		GameObject from = Make("From", -4, 0), to = Make("To", 4, 2);
		MoveEffect direct = Box("Direct", 0, 0).AddComponent<MoveEffect>();
		direct.StartMode = direct.EndMode = MoveEffect.STARTPOSTIONMODE.USEDIRECTPOS;
		direct.startPoint = from.transform;
		direct.endPoint = to.transform;
		direct.time = 1;
		direct.gameObject.AddComponent<Drag>();
		MoveEffect offset = Make("Offset", 1, 1).AddComponent<MoveEffect>();
		offset.startOffsetPos = new Vector3(0, 5, 0);
		offset.endOffsetPos = new Vector3(1, 0, 0);
		offset.time = 1;
		offset.delay = 1;
		MoveToMeEffect come = Box("Come", 2, 2).AddComponent<MoveToMeEffect>();
		come.startPoint = from.transform;
		come.time = 1;
		come.gameObject.AddComponent<Drag>();
		Frame();
		Assert.Equal(new Vector3(-4, 0, 0), direct.transform.position);
		Assert.Equal(new Vector3(1, 6, 0), offset.transform.position);
		Assert.Equal(new Vector3(-4, 0, 0), come.transform.position);
		Run(0.9f);
		Assert.Equal(new Vector3(1, 6, 0), offset.transform.position);
		Run(1.3f);
		Assert.Equal(new Vector3(4, 2, 0), direct.transform.position);
		Assert.Equal(new Vector3(2, 2, 0), come.transform.position);
		Assert.Equal(new Vector3(2, 1, 0), offset.transform.position);
		Press(4, 2);
		DragTo(0, 0);
		Release();
		Run(1);
		Assert.Equal(new Vector3(4, 2, 0), direct.transform.position);
	}

	[Fact]
	public void TouchablesChangeOnceAndGo() {
		TouchableObject toy = Box("Toy", 0, 0).AddComponent<TouchableObject>();
		toy.changeSpriteAfterTouch = toy.playSoundOnTouch = toy.delColliderAfterTouch = true;
		toy.newSprite = Blank();
		toy.soundOnTouch = Clip("squeak");
		TouchableObject pop = Box("Pop", 3, 0).AddComponent<TouchableObject>();
		pop.delObjectAfterTouch = true;
		TouchItem item = Box("Lamp", -3, 0).AddComponent<TouchItem>();
		item.useNewPos = item.useNewScale = item.useNewRotation = item.useNewSprite = item.DelColWhenEnd = true;
		item.newPos = Make("Table", -3, 1).transform;
		item.newScale = new Vector3(2, 2, 1);
		item.newRotaion = new Vector3(0, 0, 45);
		item.newSprite = Blank();
		item.soundOnTouch = Clip("click");
		Frame();
		Click(0, 0);
		Assert.Same(toy.newSprite, toy.GetComponent<SpriteRenderer>().sprite);
		Assert.False(toy.collider2D.enabled);
		Assert.Equal("squeak", AudioSource.playedAtPoint[0].name);
		Click(3, 0);
		Assert.Null(GameObject.Find("Pop"));
		Click(-3, 0);
		Assert.Equal(new Vector3(-3, 1, 0), item.transform.position);
		Assert.Equal(new Vector3(2, 2, 1), item.transform.localScale);
		Assert.Equal(new Vector3(0, 0, 45), item.transform.eulerAngles);
		Assert.Same(item.newSprite, item.GetComponent<SpriteRenderer>().sprite);
		Assert.Null(item.collider2D);
		Assert.True(item.checkDone());
	}

	[Fact]
	public void HintsGoTheirThreeWays() {
		Hint1time byObject = Box("Tap", 0, 0).AddComponent<Hint1time>();
		Hint1time byScreen = Make("Anywhere", 9, 9).AddComponent<Hint1time>();
		byScreen.myMode = Hint1time.DelMode.DelWhenTouchScreen;
		byScreen.MyHint = Make("Finger", 9, 9);
		Hint1time byOther = Make("Wait", 9, 9).AddComponent<Hint1time>();
		byOther.myMode = Hint1time.DelMode.DelWhenOtherActive;
		byOther.checkThing = Make("Door", 9, 9);
		byOther.checkThing.SetActive(false);
		Run(0.1f);
		Click(5, 5);
		Assert.False(byScreen.MyHint.activeSelf);
		Assert.True(byObject.gameObject.activeSelf && byOther.gameObject.activeSelf);
		Click(0, 0);
		Assert.False(byObject.gameObject.activeSelf);
		byOther.checkThing.SetActive(true);
		Frame();
		Assert.False(byOther.gameObject.activeSelf);
	}

	[Fact]
	public void OnlyTheHighestOfAPileIsClickable() {
		GameObject pile = Make("Pile", 0, 0);
		GameObject low = Box("Low", 0, 0, 1, pile), high = Box("High", 0, 0.5f, 1, pile);
		high.AddComponent<TouchableObject>().delObjectAfterTouch = true;
		pile.AddComponent<UpperCollider>();
		Run(0.1f);
		Assert.False(low.collider2D.enabled);
		Assert.True(high.collider2D.enabled);
		Click(0, 0.3f);
		Frame();
		Assert.True(low.collider2D.enabled);
	}

	[Fact]
	public void SprayShowsWhileMovedAndTurnsAtTheBound() {
		GameObject spray = Box("Spray", 0, 0);
		Make("Mist", 0, 0, spray);
		spray.AddComponent<Drag>();
		spray.AddComponent<XitGian>();
		Box("Wall", 3, 0).tag = "Bound";
		Frame();
		GameObject mist = spray.transform.GetChild(0).gameObject;
		Assert.False(mist.activeSelf);
		Press(0, 0);
		DragTo(1, 0);
		Assert.True(mist.activeSelf);
		DragTo(2.5f, 0);
		Assert.Equal(180, spray.transform.eulerAngles.y);
		Release();
		Run(1);
		Assert.False(mist.activeSelf);
	}

	[Fact]
	public void SwitchedOffFanSlowsToAStopAndTheBinStopsShaking() {
		GameObject fan = Make("Fan", 5, 5);
		fan.AddComponent<SpriteRenderer>();
		Animator spin = fan.AddComponent<Animator>();
		TurnFan button = Box("Switch", 0, 0).AddComponent<TurnFan>();
		button.myFan = spin;
		button.newSprite = Blank();
		button.fanSprite = Blank();
		button.myAu = Clip("click");
		GameObject bin = Box("Bin", -3, 0);
		bin.AddComponent<RecycleFan>().fanAni = spin;
		Run(0.5f);
		Assert.False(bin.collider2D.enabled);
		Assert.NotEqual(new Vector3(-3, 0, 0), bin.transform.position);
		Click(0, 0);
		Run(2);
		Assert.Equal(new Vector3(3, 0, 0), button.transform.position);
		Assert.InRange(spin.speed, 0.1f, 0.9f);
		Run(5);
		Assert.False(spin.enabled);
		Assert.Equal(0, spin.speed);
		Assert.Same(button.fanSprite, fan.GetComponent<SpriteRenderer>().sprite);
		Assert.True(bin.collider2D.enabled);
		Vector3 still = bin.transform.position;
		Run(1);
		Assert.Equal(still, bin.transform.position);
	}

	[Fact]
	public void CutSpriteKeepsTheTextureWithAScaledRect() {
		Sprite whole = Sprite.Create(new Texture2D(40, 20), new Rect(4, 2, 20, 10), new Vector2(.5f, .5f));
		Sprite cut = SpriteCutter.Cut(whole, 0.5f, 2, Vector2.zero);
		Assert.Same(whole.texture, cut.texture);
		Assert.Equal(new Rect(4, 2, 10, 20), cut.textureRect);
	}
}
