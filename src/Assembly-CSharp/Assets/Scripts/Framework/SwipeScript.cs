/*
 * Detects quick single-finger swipes on touch screens and calls one of four empty virtual handlers
 * for subclasses to override, while easing the object toward NewPotision every frame.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour {

	private Vector2 fingerStartPos = Vector2.zero;
	
	private bool isSwipe = false;
	
	private float minSwipeDist  = 50;
	
	private float maxSwipeTime  = 0.5f;
	
	float fingerStartTime  = 0.0f;

	/// <summary>
	/// Subclasses move the object by changing NewPotision. Update closes 10 × deltaTime of the gap
	/// each frame, so at 60 fps about a sixth of the remaining distance is covered per frame.
	/// </summary>
	protected Vector3 NewPotision;	// Use this for initialization
	void Start () {
		NewPotision = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		transform.position = Vector3.Lerp (transform.position,NewPotision,10*Time.deltaTime);
		if ( Input.touchCount > 0 )
		{
			foreach (Touch t in Input.touches)
			{
				
				switch ( t.phase )
				{
					
					case TouchPhase.Began :
						isSwipe = true;
						fingerStartTime = Time.time;
						fingerStartPos = t.position;
						break;
						
					case TouchPhase.Canceled :
						
						isSwipe = false;
						break;
					
					case TouchPhase.Ended :
						
						float gestureTime = Time.time - fingerStartTime;
						float gestureDist = (t.position - fingerStartPos).magnitude;
						
						
						// A swipe must end less than 0.5 s after it began and more than 50 pixels
						// from its start point; a cancel in between blocks it.
						if ( isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist )
						{
							Vector2 direction = t.position - fingerStartPos;
							
							Vector2 swipeType = Vector2.zero;
							
							// The larger component picks the axis, so (80,-30) is a right swipe
							// and (20,-60) a down swipe; only one handler runs per touch.
							if ( Mathf.Abs(direction.x) > Mathf.Abs(direction.y) )
							{
								// the swipe is horizontal:
								swipeType = Vector2.right * Mathf.Sign(direction.x); 
							}
							else
							{
								// the swipe is vertical:
								swipeType = Vector2.up * Mathf.Sign(direction.y); 
							}
							
							if(swipeType.x != 0.0f)
							{
								if(swipeType.x  > 0.0f)
								{
									//DO SWIPE RIGHT HERE
									OnSwipeRight();
								}
								else
								{
									//DO SWIPE LEFT HERE
									OnSwipeLeft();
								}
						}
							if(swipeType.y != 0.0f)
							{
								if(swipeType.y > 0.0f)
								{
									//DO SWIPE UP HERE
									OnSwipeUp();
								}
								else
								{
									//DO SWIPE DOWN HERE
									OnSwipeDown();
								}
							}
					}
						break;
				}
			}
		}
	}
	public virtual void OnSwipeRight(){
		
	}
	public virtual void OnSwipeLeft(){
		
	}
	public virtual void OnSwipeUp(){
		
	}
	public virtual void OnSwipeDown(){
		
	}
	
}
