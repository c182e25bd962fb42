using UnityEngine;
using Xunit;

public class DragTests : Scene {
	[Fact]
	public void DraggedItemFollowsThePointerAndSpringsBack() {
		GameObject item = Box("item", 1, 1);
		item.AddComponent<Drag>();
		Frame();
		Press(1, 1);
		DragTo(3, 2);
		DragTo(4, -1);
		Assert.Equal(new Vector3(4, -1, 0), item.transform.position);
		Release();
		Run(1);
		Assert.Equal(new Vector3(1, 1, 0), item.transform.position);
	}
}
