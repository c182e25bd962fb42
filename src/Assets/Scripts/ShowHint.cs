/*
 * Shows a hint object over a target collider while this object is pressed, and hides it for good
 * once the object touches that target. Start picks the target and creates the hidden hint. Mouse
 * down and up set canShow, which doShowHint checks, so a delayed show that fires after release
 * does nothing.
 */
using UnityEngine;

public class ShowHint : MonoBehaviour {
	public bool getFromDrag;
	public Collider2D manualTarget;
	public GameObject HintSample;
	public bool secondHintHideRule;
	public bool showIfNotStartPos;

	private GameObject myHint;
	private Collider2D targetTemp;
	private bool canShow;
	private bool FirstTime = true;
	private Vector3 startPos;
	// Use this for initialization
	void Start () {
		if(getFromDrag){
			DragItemToTarget dfdt = GetComponent<DragItemToTarget>();
			if(dfdt != null){
				targetTemp = dfdt.target;
			}
			DragNPlayObject dnpo = GetComponent<DragNPlayObject>();
			if(dnpo != null){
				// When both drag components exist, this later assignment wins.
				targetTemp = dnpo.target;
			}
		}else{
			targetTemp = manualTarget;
		}
		myHint = (GameObject)Instantiate(HintSample,targetTemp.transform.position,Quaternion.identity);
		myHint.SetActive(false);
		startPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	    if(showIfNotStartPos && transform.localPosition != startPos){
    		if(!myHint.activeSelf){
    			myHint.SetActive(true);
				myHint.transform.position = targetTemp.collider2D.bounds.center;
				canShow = false;
    		}
    	}
	}

	void OnMouseDown(){
		if(!enabled){
			return;
		}
		
		canShow = true;
		if(FirstTime){
			doShowHint();
			FirstTime = false;
		}else{
			if(secondHintHideRule){
				// Later presses are delayed, and releasing within the second clears canShow, so
				// the hint never appears.
				Invoke("doShowHint",1f);
			}else{
				Invoke("doShowHint",0);
			}
		}
	}

	void OnMouseUp(){
		if(!enabled){
			return;
		}
		myHint.SetActive(false);
		canShow = false;
	}

	void doShowHint(){
		if(canShow){
			if(!myHint.activeSelf){
				myHint.SetActive(true);
				myHint.transform.position = targetTemp.collider2D.bounds.center;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if(!enabled){
			return;
		}
		
		if(other.Equals(targetTemp)){
			showIfNotStartPos = false;
			canShow = false;
			myHint.SetActive(false);
			// Removes only this component, so no further hints appear.
			Destroy(this);
		}
	}
}
