using UnityEngine;
using Xunit;

// Scene effects, touch items, sprite cutting.
public class EffectAndTouchTests : Scene {
	[Fact]
	public void EffectsPlayOnStartOrClickAfterTheirDelay() {
		ActiveEffect show = Box("Show", 0, 0).AddComponent<ActiveEffect>();
		show.thing2control = Far("Star", false);
		show.playOnStart = !(show.playOnClick = true);
		ShakeEffect shake = show.gameObject.AddComponent<ShakeEffect>();
		shake.useOnStart = !(shake.useOnClick = true);
		shake.amount = Vec(0.5f, 0.5f);
		Far("Hide").AddComponent<ActiveEffect>().myMode = ActiveEffect.MODE.DISACTIVE;
		ActiveEffect paint = Box("Paint", 9, 9).AddComponent<ActiveEffect>();
		paint.myMode = ActiveEffect.MODE.CHANGESPRITE;
		paint.newSprite = Blank();
		setLayer layer = paint.gameObject.AddComponent<setLayer>();
		layer.LayerSort = 7;
		layer.LayerName = "Front";
		RotationEffect turn = Far("Turn").AddComponent<RotationEffect>();
		turn.targetRotation = Vec(0, 0, 90);
		turn.time = 1;
		turn.delay = 0.5f;
		ScaleEffect grow = turn.gameObject.AddComponent<ScaleEffect>();
		grow.targetScale = Vec(2, 2, 1);
		grow.time = 1;
		Run(0.9f);
		Assert.True(GameObject.Find("Hide") && turn.transform.eulerAngles.z < 40);
		Assert.True(layer.renderer.sortingOrder == 7 && layer.renderer.sortingLayerName == "Front");
		Run(0.2f);
		Assert.True(!GameObject.Find("Hide") && Sr(paint).sprite == paint.newSprite && grow.transform.localScale == Vec(2, 2, 1));
		Click(0, 0);
		Run(0.5f);
		Assert.True(!show.thing2control.activeSelf && Pos(shake) != Vector3.zero);
		Run(0.6f);
		Assert.True(show.thing2control.activeSelf && turn.transform.eulerAngles == Vec(0, 0, 90));
		Assert.Equal(Vector3.zero, Pos(shake));
	}

	[Fact]
	public void MovesComeFromTheirStartAfterTheirDelay() {
		GameObject from = Make("From", -4, 0), to = Make("To", 4, 2);
		MoveEffect direct = Box("Direct", 0, 0).AddComponent<MoveEffect>();
		direct.StartMode = direct.EndMode = MoveEffect.STARTPOSTIONMODE.USEDIRECTPOS;
		direct.startPoint = from.transform;
		direct.endPoint = to.transform;
		direct.time = 1;
		MoveEffect offset = Make("Offset", 1, 1).AddComponent<MoveEffect>();
		offset.startOffsetPos = Vec(0, 5);
		offset.endOffsetPos = Vec(1, 0);
		offset.time = 1;
		offset.delay = 1;
		MoveToMeEffect come = Box("Come", 2, 2).AddComponent<MoveToMeEffect>();
		come.startPoint = from.transform;
		come.time = 1;
		Frame();
		Assert.True(Pos(direct) == Vec(-4, 0) && Pos(come) == Vec(-4, 0));
		Run(0.9f);
		Assert.Equal(Vec(1, 6), Pos(offset));
		Run(1.3f);
		Assert.True(Pos(direct) == Vec(4, 2) && Pos(come) == Vec(2, 2));
		Assert.Equal(Vec(2, 1), Pos(offset));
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
		item.useNewPos = item.useNewRotation = true;
		item.newPos = Make("Table", -3, 1).transform;
		item.newRotaion = Vec(0, 0, 45);
		item.soundOnTouch = Clip("click");
		Click(0, 0);
		Assert.True(Sr(toy).sprite == toy.newSprite && !toy.collider2D.enabled && LastPlayed() == "squeak");
		Click(3, 0);
		Assert.Null(GameObject.Find("Pop"));
		Click(-3, 0);
		Click(-3, 1);
		Assert.True(Pos(item) == Vec(-3, 1) && item.transform.eulerAngles == Vec(0, 0, 45));
		Assert.Single(AudioSource.playedAtPoint, c => c.name == "click");
	}

	[Fact]
	public void HintsGoTheirThreeWays() {
		Hint1time byObject = Box("Tap", 0, 0).AddComponent<Hint1time>();
		Hint1time byScreen = Far("Anywhere").AddComponent<Hint1time>();
		byScreen.myMode = Hint1time.DelMode.DelWhenTouchScreen;
		byScreen.MyHint = Far("Finger");
		Hint1time byOther = Far("Wait").AddComponent<Hint1time>();
		byOther.myMode = Hint1time.DelMode.DelWhenOtherActive;
		byOther.checkThing = Far("Door", false);
		Run(0.1f);
		Click(5, 5);
		Assert.True(!byScreen.MyHint.activeSelf && byObject.gameObject.activeSelf);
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
		Assert.True(high.collider2D.enabled && !low.collider2D.enabled);
		Click(0, 0.3f);
		Frame();
		Assert.True(low.collider2D.enabled);
	}

	[Fact]
	public void SprayShowsWhileMovedAndTurnsAtTheBound() {
		GameObject spray = Box("Spray", 0, 0);
		GameObject mist = Make("Mist", 0, 0, spray);
		spray.AddComponent<Drag>();
		spray.AddComponent<XitGian>();
		Box("Wall", 3, 0).tag = "Bound";
		Frame();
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
		GameObject fan = Box("Fan", 5, 5);
		Animator spin = fan.AddComponent<Animator>();
		TurnFan button = Box("Switch", 0, 0).AddComponent<TurnFan>();
		button.myFan = spin;
		button.newSprite = Blank();
		button.fanSprite = Blank();
		button.myAu = Clip("click");
		GameObject bin = Box("Bin", -3, 0);
		bin.AddComponent<RecycleFan>().fanAni = spin;
		Run(0.5f);
		Assert.True(!bin.collider2D.enabled && Pos(bin) != Vec(-3, 0));
		Click(0, 0);
		Run(2);
		Assert.True(Pos(button) == Vec(3, 0) && spin.speed < 0.9f);
		Run(5);
		Assert.True(!spin.enabled && spin.speed == 0 && Sr(fan).sprite == button.fanSprite && bin.collider2D.enabled);
	}

	[Fact]
	public void CutSpriteKeepsTheTextureWithAScaledRect() {
		Sprite whole = Sprite.Create(new Texture2D(40, 20), new Rect(4, 2, 20, 10), Vector2.zero);
		Sprite cut = SpriteCutter.Cut(whole, 0.5f, 2, Vector2.zero);
		Assert.Same(whole.texture, cut.texture);
		Assert.Equal(new Rect(4, 2, 10, 20), cut.textureRect);
	}
}
