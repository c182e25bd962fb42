using UnityEngine;
using Xunit;

// Jobs 9 to 12: drag, drop on target, drop to play, swipe menu.
public class DragTests : Scene {
	[Fact]
	public void DraggedItemFollowsThePointerAndSpringsBack() {
		GameObject item = Box("Item", 1, 1);
		item.AddComponent<Drag>();
		Frame();
		Press(1, 1);
		DragTo(4, -1);
		Assert.Equal(new Vector3(4, -1, 0), item.transform.position);
		Release();
		Run(1);
		Assert.Equal(new Vector3(1, 1, 0), item.transform.position);
	}

	[Fact]
	public void ColliderOnlyInTheDropAndLayersRaised() {
		GameObject item = Box("Item", 1, 1);
		Make("Shine", 1, 1, item).AddComponent<SpriteRenderer>();
		Drag drag = item.AddComponent<Drag>();
		drag.colJustInDrop = true;
		Frame();
		Press(1, 1);
		Assert.False(item.collider2D.enabled);
		DragTo(3, 1);
		Release();
		Assert.True(item.collider2D.enabled);
		Run(0.12f);
		Assert.False(item.collider2D.enabled);
		Run(1);
		Assert.True(item.collider2D.enabled);
		drag.UpdateLayer(5);
		Assert.Equal(5, item.renderer.sortingOrder);
		Assert.Equal(5, item.transform.GetChild(0).renderer.sortingOrder);
	}

	[Fact]
	public void MenuItemSpringsBackAfterItsDrop() {
		GameObject item = Box("Item", 1, 1);
		item.AddComponent<DragOnMenu>();
		Frame();
		Press(1, 1);
		Assert.False(item.collider2D.enabled);
		DragTo(-2, 1);
		Release();
		Assert.True(item.collider2D.enabled);
		Assert.Equal(new Vector3(-2, 1, 0), item.transform.position);
		Run(0.3f);
		Assert.Equal(new Vector3(1, 1, 0), item.transform.position);
		Assert.True(item.collider2D.enabled);
	}

	GameObject target;

	DragItemToTarget Item() {
		Manager();
		target = Box("Sink", 4, 0, 2);
		GameObject item = Box("Plate", 0, 0);
		item.AddComponent<Drag>();
		DragItemToTarget toTarget = item.AddComponent<DragItemToTarget>();
		toTarget.target = target.collider2D;
		toTarget.useRange = false;
		toTarget.useOffsetByTargetSize = false;
		toTarget.onTargetOffsetByManual = new Vector3(0.5f, 0, 0);
		toTarget.useNewSprite = true;
		toTarget.newSprite = Blank();
		toTarget.thing2Active = Box("Bubbles", 9, 9);
		return toTarget;
	}

	[Fact]
	public void ItemOnItsTargetSpinsLiftsSettlesAndActs() {
		DragItemToTarget item = Item();
		item.useNewRotation = true;
		item.newRotation = new Vector3(0, 0, 30);
		item.haveNewParent = true;
		item.newParent = Make("Shelf", -5, 0).transform;
		item.ActiveOtherOnTarget = true;
		item.thing2Active.SetActive(false);
		item.soundPlay = Clip("splash");
		item.DelayTimeSoundPlay = 1.5f;
		item.winffect = Make("Stars", 9, 9);
		ShowHint hint = item.gameObject.AddComponent<ShowHint>();
		hint.getFromDrag = true;
		hint.HintSample = Make("Arrow", 9, 9);
		Frame();
		Press(0, 0);
		Assert.Equal(new Vector3(4, 0, 0), GameObject.Find("Arrow(Clone)").transform.position);
		DragTo(2, 0);
		DragTo(3.5f, 0);
		Assert.Null(GameObject.Find("Arrow(Clone)"));
		Assert.Same(target.transform, item.transform.parent);
		Release();
		Run(0.9f);
		Assert.True(item.transform.position.y > 1.7f);
		Assert.NotEqual(Vector3.zero, item.transform.eulerAngles);
		Assert.NotSame(item.newSprite, item.GetComponent<SpriteRenderer>().sprite);
		Run(0.6f);
		Assert.Equal("splash", AudioSource.playedAtPoint[AudioSource.playedAtPoint.Count - 1].name);
		Assert.NotNull(GameObject.Find("Stars(Clone)"));
		Run(0.6f);
		Assert.Equal(new Vector3(4.5f, 0, 0), item.transform.position);
		Assert.Same(item.newSprite, item.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(new Vector3(0, 0, 30), item.transform.eulerAngles);
		Assert.Equal("Shelf", item.transform.parent.name);
		Assert.True(item.thing2Active.activeSelf);
		Assert.True(item.checkDone());
	}

	[Fact]
	public void OnlyItsOwnTargetTakesItAndNotWhileDisabled() {
		DragItemToTarget item = Item();
		Box("Other", 0, 3, 2);
		Frame();
		Press(0, 0);
		DragTo(0, 3);
		Release();
		Run(1);
		Assert.Equal(Vector3.zero, item.transform.position);
		item.enabled = false;
		Press(0, 0);
		DragTo(4, 0);
		Release();
		Run(1);
		Assert.Equal(Vector3.zero, item.transform.position);
		Assert.False(item.checkDone());
	}

	[Fact]
	public void StraightToANewPlaceWithSpriteOnEnterThenRenderersOnAndGone() {
		DragItemToTarget item = Item();
		item.useMoveEffect = false;
		item.useEndMovoNewPos = true;
		item.EndMoveNewPos = Make("Rack", 5, 1).transform;
		item.SpriteChangeMode = DragItemToTarget.SPRITECHANGEMODE.changeOnTriggerEnter;
		item.scaleOnTarget = true;
		item.useScaleEffect = false;
		item.onTargetScale = new Vector3(2, 2, 1);
		item.ActiveOtherSpriteRenderOnTarget = true;
		Box("Foam", 9, 9, 1, item.thing2Active);
		foreach (SpriteRenderer sr in new[] { item.thing2Active.GetComponent<SpriteRenderer>(), GameObject.Find("Foam").GetComponent<SpriteRenderer>() }) sr.enabled = false;
		item.DestroyOnDone = true;
		Frame();
		Press(0, 0);
		DragTo(3.5f, 0);
		Assert.Same(item.newSprite, item.GetComponent<SpriteRenderer>().sprite);
		Release();
		Run(0.9f);
		Assert.True(item.transform.position.x > 4.5f && item.transform.position.y > 0.7f);
		Assert.Equal(Vector3.one, item.transform.localScale);
		Run(0.2f);
		Assert.Equal(new Vector3(2, 2, 1), item.transform.localScale);
		Assert.True(item.thing2Active.GetComponent<SpriteRenderer>().enabled);
		Assert.True(GameObject.Find("Foam").GetComponent<SpriteRenderer>().enabled);
		Frame();
		Assert.True(item == null);
	}

	[Fact]
	public void ShowHintShowsWhileHeldAndAfterASecondOnTheSecondTouch() {
		DragItemToTarget item = Item();
		ShowHint hint = item.gameObject.AddComponent<ShowHint>();
		hint.manualTarget = target.collider2D;
		hint.HintSample = Make("Arrow", 9, 9);
		hint.secondHintHideRule = true;
		Frame();
		Click(0, 0);
		GameObject arrow = GameObject.Find("Arrow(Clone)");
		Assert.Null(arrow);
		Press(0, 0);
		Run(0.9f);
		Assert.Null(GameObject.Find("Arrow(Clone)"));
		Run(0.2f);
		Assert.NotNull(GameObject.Find("Arrow(Clone)"));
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
		Assert.Equal(Vector3.one, b.transform.localScale);
		Release();
		Run(1);
		a.collider2D.enabled = false;
		Frame();
		Assert.Equal(Vector3.one, a.transform.localScale);
		Run(0.6f);
		Assert.Equal(Vector3.one, a.transform.localScale);
		Assert.NotEqual(Vector3.one, b.transform.localScale);
	}
}
