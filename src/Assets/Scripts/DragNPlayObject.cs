/*
 * Runs a one-off action when a dragged object reaches its target, matched either by one collider
 * or by tag. On contact it hides and disables itself, then either activates an object or sets the
 * Animator integer "stage". It can also disable the colliders of every object tagged with
 * buttonsTab. After time2enableBack seconds, ComeBack and ActiveButtonBack undo these changes;
 * both are invoked by name.
 */
using UnityEngine;

public class DragNPlayObject : MonoBehaviour {
	public enum TargetMode{BYCOL,BYTAG};
	public TargetMode targetmode;
	public Collider2D target;
	public string targetTag;
	public enum ActionMode{ActiveObject,ChangeAnimaionStage};
	public ActionMode actionMode;
    public float time2enableBack = 3f;
	public GameObject onTargetAction;
		//ChangeAnimaionStage
	public Animator onTargetAnimator;
	public int onTargetAnimatorStage;
	public bool delOnTarget;
	public bool disableButtonsOnAction;
	public string buttonsTab = "ButtonItem";

	private Drag drag;
	private SpriteRenderer sr;
	// Use this for initialization
	void Start () {
	    if( onTargetAction != null){
	    	// The action object starts hidden, so contact shows it and ComeBack hides it again.
	    	onTargetAction.SetActive(false);
	    }
	    drag = GetComponent<Drag>();
	    sr = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D other){
		if(targetmode == TargetMode.BYCOL && other == target){
			OnTriggerEnter2DEvent(other);
		}
		if(targetmode == TargetMode.BYTAG && other.tag.Equals(targetTag)){
			OnTriggerEnter2DEvent(other);
		}
	}

	private void OnTriggerEnter2DEvent(Collider2D other){
		if(drag!=null){
			drag.onGoal = true;
    	}
    	// Disabling its own collider stops repeat triggers until ComeBack turns it back on.
    	collider2D.enabled = false;
    	if(disableButtonsOnAction){
			GameObject[] objects = GameObject.FindGameObjectsWithTag(buttonsTab);
			foreach (GameObject item in objects){
				if(item.collider2D!=null){
					item.collider2D.enabled = false;
				}
			}
		}
    	if(sr!=null){
   			sr.enabled = false;
   		}
   		if(actionMode == ActionMode.ActiveObject){
    		onTargetAction.SetActive(true);
    	}
    	if(actionMode == ActionMode.ChangeAnimaionStage){
    		onTargetAnimator.SetInteger("stage",onTargetAnimatorStage);
    	}
    	
    	if(!delOnTarget){
    		// With delOnTarget set, the object stays hidden and its collider stays off, because
    		// ComeBack is never scheduled.
    		Invoke("ComeBack",time2enableBack);
    	}
    	if(disableButtonsOnAction){
    		Invoke("ActiveButtonBack",time2enableBack);
    	}
	}

		void ComeBack(){
			if(actionMode == ActionMode.ActiveObject){
    			onTargetAction.SetActive(false);
    		}
    		if(drag!=null){
    			drag.Reset();
    		}
    		collider2D.enabled = true;
    		if(sr!=null){
   				sr.enabled = true;
   			}
	}
	void ActiveButtonBack(){
		if(disableButtonsOnAction){
			GameObject[] objects = GameObject.FindGameObjectsWithTag(buttonsTab);
			foreach (GameObject item in objects){
				if(item.GetComponent<SpriteRenderer>() !=null ){
					// Buttons whose sprite is hidden stay unclickable; objects with no
					// SpriteRenderer always get their collider back.
					if(item.GetComponent<SpriteRenderer>().enabled == false){
						continue;
					}
				}
				if(item.collider2D!=null){
					item.collider2D.enabled = true;
				}
			}
		}
	}
}
