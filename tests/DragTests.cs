using UnityEngine;
using Xunit;

// Drag, drop on target.
public class DragTests : Scene {
	[Fact]
	public void DraggedItemsFollowThePointerAndComeBackUnderAMovedParent() {
		GameObject item = Box("Item", 1, 1, 1, Make("Shelf", 2, -2)), toy = Box("Toy", 1, -3, 1, Make("Menu", 0, -3));
		Drag drag = item.AddComponent<Drag>();
		DragOnMenu menu = toy.AddComponent<DragOnMenu>();
		Press(1, -3);
		Assert.False(toy.collider2D.enabled || menu.checkThingInAction());
		DragTo(-2, -3);
		Release();
		Assert.True(Pos(toy) == Vec(-2, -3) && menu.checkThingInAction());
		Press(1, 1);
		DragTo(4, -1);
		Assert.Equal(Vec(4, -1), Pos(item));
		Release();
		Run(1);
		Assert.True(Pos(item) == Vec(1, 1) && Pos(toy) == Vec(1, -3) && toy.collider2D.enabled);
		Press(1, 1);
		DragTo(4, -1);
		drag.SelfD();
		menu.SelfD();
		Assert.True(Pos(item) == Vec(1, 1) && Pos(toy) == Vec(1, -3));
	}

	[Fact]
	public void ColliderOnlyInTheDrop() {
		Drag drag = Box("Item", 1, 1).AddComponent<Drag>();
		drag.colJustInDrop = true;
		Press(1, 1);
		Assert.False(drag.collider2D.enabled);
		DragTo(3, 1);
		Release();
		Assert.True(drag.collider2D.enabled);
		Run(0.12f);
		Assert.False(drag.collider2D.enabled);
		Run(1);
		Assert.True(drag.collider2D.enabled);
	}

	DragItemToTarget Item() {
		Manager();
		DragItemToTarget item = Dropper("Plate", 0, 0, Box("Sink", 4, 0, 2).collider2D);
		item.useRange = item.useOffsetByTargetSize = false;
		item.onTargetOffsetByManual = Vec(0.5f, 0);
		item.useNewSprite = true;
		item.newSprite = Blank();
		item.thing2Active = Box("Bubbles", 9, 9);
		return item;
	}

	[Fact]
	public void ItemOnItsTargetSpinsLiftsSettlesAndActs() {
		DragItemToTarget item = Item();
		item.useNewRotation = item.haveNewParent = item.ActiveOtherOnTarget = true;
		item.newRotation = Vec(0, 0, 30);
		item.newParent = Make("Shelf", -5, 0).transform;
		item.thing2Active.SetActive(false);
		item.soundPlay = Clip("splash");
		item.DelayTimeSoundPlay = 1.5f;
		item.winffect = Far("Stars");
		ShowHint hint = Hinted(item);
		Press(0, 0);
		Assert.Equal(Vec(4, 0), GameObject.Find("Arrow(Clone)").transform.position);
		DragTo(3.5f, 0);
		Assert.True(Clones("Arrow") == 0 && item.transform.parent == item.target.transform);
		Release();
		Run(0.9f);
		Assert.True(Pos(item).y > 1.7f && item.transform.eulerAngles.z > 0 && Sr(item).sprite != item.newSprite);
		Run(0.6f);
		Assert.True(LastPlayed() == "splash" && Clones("Stars") == 1);
		Run(0.6f);
		Assert.Equal(Vec(4.5f, 0), Pos(item));
		Assert.Same(item.newSprite, Sr(item).sprite);
		Assert.Equal(Vec(0, 0, 30), item.transform.eulerAngles);
		Assert.True(item.transform.parent.name == "Shelf" && item.thing2Active.activeSelf && item.checkDone());
	}

	[Fact]
	public void OnlyItsOwnTargetWhenEnabledThenStraightToANewPlaceWithSpriteOnEnterThenRenderersOnAndGone() {
		DragItemToTarget item = Item();
		item.useMoveEffect = item.useScaleEffect = false;
		item.useEndMovoNewPos = item.scaleOnTarget = item.ActiveOtherSpriteRenderOnTarget = item.DestroyOnDone = true;
		item.EndMoveNewPos = Make("Rack", 5, 1).transform;
		item.SpriteChangeMode = DragItemToTarget.SPRITECHANGEMODE.changeOnTriggerEnter;
		item.onTargetScale = Vec(2, 2, 1);
		SpriteRenderer foam = Box("Foam", 9, 9, 1, item.thing2Active).GetComponent<SpriteRenderer>();
		foam.enabled = Sr(item.thing2Active).enabled = false;
		Box("Other", 0, 3, 2);
		item.enabled = false;
		Drop(0, 0, 3.5f, 0);
		Run(1);
		item.enabled = true;
		Drop(0, 0, 0, 3);
		Run(1);
		Assert.Equal(Vector3.zero, Pos(item));
		Press(0, 0);
		DragTo(3.5f, 0);
		Assert.Same(item.newSprite, Sr(item).sprite);
		Release();
		Run(0.9f);
		Assert.True(Pos(item).x > 4.5f && Pos(item).y > 0.7f);
		Assert.Equal(Vector3.one, item.transform.localScale);
		Run(0.2f);
		Assert.Equal(Vec(2, 2, 1), item.transform.localScale);
		Assert.True(Sr(item.thing2Active).enabled && foam.enabled);
		Frame();
		Assert.False(item);
	}

	[Fact]
	public void RestingDraggablesPulseButNotAwayOrWithoutCollider() {
		GameObject a = Box("A", 0, 0), b = Box("B", 3, 0);
		foreach (GameObject g in new[] { a, b }) { g.AddComponent<Drag>(); g.AddComponent<ColliderHint>(); }
		Run(0.3f);
		Assert.NotEqual(Vector3.one, a.transform.localScale);
		Press(3, 0);
		DragTo(3, 3);
		Run(0.6f);
		Assert.Equal(Vector3.one * 2, a.transform.localScale + b.transform.localScale);
		Release();
		Run(1);
		a.collider2D.enabled = false;
		Run(0.6f);
		Assert.Equal(Vector3.one, a.transform.localScale);
		Assert.NotEqual(Vector3.one, b.transform.localScale);
	}
}
