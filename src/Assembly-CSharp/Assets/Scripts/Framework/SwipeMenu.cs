/*
 * Scrolls a row or column of child buttons by dragging the parent, and selects the button under
 * the pointer on a tap, a still hold or a cross-axis drag. Update reads the mouse itself: a press
 * on this object's collider starts a touch, each held frame runs doMouseDrag, and release runs
 * doMouseUp. doMouseUp also springs the menu back inside the L/R or U/D limits with a one-second
 * iTween move. doButtonDown enlarges the hit button, moves the shared effect onto it, plays a
 * sound and sends onMouseDown to it.
 */
using UnityEngine;
using System.Collections.Generic;
public class SwipeMenu : MonoBehaviour {


	/// <summary>
	/// When Ngang is set the menu follows the pointer in x, and a drag of more than 20 pixels in y
	/// selects a button; Doc does the same with the axes swapped.
	/// </summary>
	public bool Ngang;
	public bool Doc;
	Vector3 touchPositionStart;

	Vector3 touchPositionUpdate;

	Vector3 curScreenPoint;

	bool onTouch;
	
	List<GameObject> buttons;
	Vector3 offset;

	GameObject MinButton;
	GameObject MaxButton;

	int touchTime;

	int holdTime;
	public float L;
	public float R;
	public float U;
	public float D;

	public iTween.EaseType easetype;

	public GameObject ButtonEffect;
	public AudioClip onButtonCickSound;

	Vector3 directDrag;
	bool takeAction;
	void Awake(){
		buttons = new List<GameObject> ();
		float lastMin = 0;
		float lastMax = 0;
		int first = 0;
		foreach (Transform item in transform) {
						buttons.Add (item.gameObject);
			float x = item.transform.position.x;
			// The first child seeds both extremes; MinButton and MaxButton are set only by a later
			// child lying strictly beyond the current extreme.
			if(first==0){
				lastMin=x;
				lastMax=x;
			}
			if(x < lastMin){
				lastMin=x;
				MinButton=item.gameObject;
			}
			if(x>lastMax){
				lastMax=x;
				MaxButton=item.gameObject;			
			}
				first++;
				}
		
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {



		if (Input.GetMouseButtonDown(0) && checkTouch(gameObject)) {
						onTouch=true;
						doMouseDown();
		}
		if(onTouch==true) {
			if(Input.GetMouseButton(0)){



				doMouseDrag();
			
			}

			
			if(Input.GetMouseButtonUp(0)){


				
				onTouch=false;
				doMouseUp();
				
			}

		}
	}
	bool checkTouch(GameObject a){
				// A zero-length ray from the pointer's world point returns every 2D collider under
				// it, so a match is found even where colliders overlap.
				Vector2 touch = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				RaycastHit2D[] results = Physics2D.RaycastAll (touch, Vector2.zero);
				foreach (RaycastHit2D hit in results) {
						if (hit.collider != null && hit.collider.gameObject.Equals (a)) {
				return true;
						}
			
				}
		return false;
		}
	void doMouseDown()
	{
		touchPositionStart = Input.mousePosition;
		touchPositionStart.z = 0;

		offset = transform.position - Camera.main.ScreenToWorldPoint
			(new Vector3(Input.mousePosition.x, Input.mousePosition.y,0));
	}
	void doMouseDrag()
	{
		if (!enabled)
			return;
		touchTime++;


		curScreenPoint=new Vector3(Input.mousePosition.x,Input.mousePosition.y,0);


		float distanceDrag = Vector3.Distance (curScreenPoint, touchPositionStart);
		 directDrag = curScreenPoint - touchPositionStart;

		Debug.Log ("DRAG DIRECT:" + (curScreenPoint - touchPositionStart));

		if(Ngang && Mathf.Abs(directDrag.y)>20){
				takeAction=true;
			}
		if(Doc && Mathf.Abs(directDrag.x)>20){
				takeAction=true;
			}






		
		if (distanceDrag < 5) {
						holdTime++;
				} else {
						holdTime = 0;
				}
		// A hold is more than 15 consecutive dragged frames within 5 pixels of the press point. A
		// hold or a cross-axis drag selects the button under the pointer and ends the touch at
		// once, so dragging stops until the next press on the menu.
		if (holdTime > 15||takeAction) {
			doButtonDown();

			onTouch=false;
			doMouseUp();

						
						holdTime=0;
				} else {

								
								Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint)+offset;
			// An axis that is not enabled keeps its current coordinate, so a menu with only Ngang
			// set moves purely in x.
			if(!Ngang)curPosition.x=transform.position.x;
			if(!Doc)curPosition.y=transform.position.y;
								transform.position = curPosition;
								
						}
		
	}
	
	void doMouseUp()
	{
		if (!enabled)
				return;

		if (takeAction) {
			takeAction=false;
		}

		Debug.Log ("TOUCH TIME:" + touchTime);
		// A release counts as a tap when it comes within 10 dragged frames and less than one pixel
		// from the press point.
		if (touchTime < 10 && Vector3.Distance(touchPositionStart,curScreenPoint)<1) {

			doButtonDown();
			}


		
		if (Ngang) {
						if (transform.position.x < L) {
								iTween.MoveTo (gameObject, iTween.Hash ("easetype", easetype, "time", 1, "position", new Vector3 (L, transform.position.y, transform.position.z)));
						}
						if (transform.position.x > R) {
								iTween.MoveTo (gameObject, iTween.Hash ("easetype", easetype, "time", 1, "position", new Vector3 (R, transform.position.y, transform.position.z)));
						}
				}

		if (Doc) {
			if (transform.position.y < D) {
				iTween.MoveTo (gameObject, iTween.Hash ("easetype", easetype, "time", 1, "position", new Vector3 (transform.position.x  , D, transform.position.z)));
			}
			if (transform.position.y > U) {
				iTween.MoveTo (gameObject, iTween.Hash ("easetype", easetype, "time", 1, "position", new Vector3 (transform.position.x  , U, transform.position.z)));
			}
				}
		touchTime = 0;





	
	}

	void doButtonDown(){
			foreach (GameObject item in buttons) {
			if(checkTouch(item)){
					ResetButton();
					item.transform.localScale=new Vector3(1.2f,1.2f,1f);
					if(ButtonEffect!=null){
						ButtonEffect.transform.parent=item.transform;
						ButtonEffect.transform.position=item.transform.position;
						ButtonEffect.transform.localScale = Vector3.one;
					}
					Debug.Log("PRESS:"+item.gameObject.name);
					if(onButtonCickSound!=null){
					AudioSource.PlayClipAtPoint(onButtonCickSound,Vector3.zero);
							}
					item.SendMessage("onMouseDown",SendMessageOptions.DontRequireReceiver);
					break;
			}
			
			}
		
	
	}
	void ResetButton(){
		foreach (Transform obj in transform) {
			obj.localScale=new Vector3(1,1,1);
		}

	}
}
