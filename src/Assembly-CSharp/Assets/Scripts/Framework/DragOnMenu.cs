/*
 * Lets the player drag an object with the mouse and, on release, slides it back to its starting
 * local position unless onGoal is set. OnMouseDown records the grab offset and disables the
 * collider, and OnMouseDrag follows the pointer. OnMouseUp stores the drop position and bounds,
 * re-enables the collider and schedules MakeMove 0.1 s later. MakeMove disables the collider
 * again, and Update then moves the object back; within 0.1 units of its start it snaps home and
 * turns the collider back on.
 */
using UnityEngine;

public class DragOnMenu : MonoBehaviour {

	public bool onGoal;

	Vector3 screenPoint;

	Vector3 offset;

	Vector3 thingStartPosition;

	bool onMove;

	bool onTouch;

	Vector3 dropPotision;

	Bounds dropBounds;

	public float speedMoveBack=30;
	void Start () {
		thingStartPosition = transform.localPosition;
		dropBounds = gameObject.collider2D.bounds;
		dropPotision = transform.position;
	}
	public bool checkThingInAction(){
		// True once the object is more than 2 local units from its start: at (2.5,0,0) against a
		// start at the origin it is true, at (1,0,0) false.
		if (Vector3.Distance (transform.localPosition, thingStartPosition) > 2) {
			return true;
		}
		return false;
	}
	bool checkDestroy(){
		if (Vector3.Distance (transform.localPosition, thingStartPosition) < 0.1f) {
			return true;
		}
		return false;
	}
	void Update () {
		if (onMove) {
			if(!onGoal)
				transform.localPosition = Vector3.MoveTowards (transform.localPosition, thingStartPosition, speedMoveBack * Time.deltaTime);
			if(checkDestroy ()){
				transform.localPosition = thingStartPosition;
				collider2D.enabled = true;		
				onMove = false;
			}
		}
	}

	public void SelfD(){

		onMove = false;
		onGoal = false;
		transform.localPosition = thingStartPosition;	
	}	

	void OnMouseDown()
	{
		if (!enabled)
			return;



		collider2D.enabled = false;
		onTouch = true;
		onMove = false;
		offset = transform.position - Camera.main.ScreenToWorldPoint
			(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

	}
	void OnMouseDrag()
	{
		if (!enabled)
			return;
		onTouch = true;
		if (!onGoal) {
			onMove = false;
			Vector3 curScreenPoint=new Vector3(Input.mousePosition.x,Input.mousePosition.y,screenPoint.z);
			
			
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint)+offset;
			transform.position = curPosition;
		}
		else {
			onMove=false;
		}
	}

	void OnMouseUp()
	{
		dropPotision = transform.position;
		if (!enabled)
			return;

		dropBounds= gameObject.transform.collider2D.bounds;
		
		onTouch = false;
		collider2D.enabled = true;
		Invoke ("MakeMove", 0.1f);
	}
	public bool isOnTouch(){
		return onTouch;
	}
	public Bounds getDropBounds(){
		return dropBounds;
	}
	public Vector3 getDropPotision(){
		return dropPotision;
	}

	public void MakeMove(){
		Debug.Log ("MAKE MOVE");
		collider2D.enabled = false;
		onMove = true;
	}
}
