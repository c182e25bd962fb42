/*
 * Moves a draggable object onto its target when its trigger touches the target collider, and does
 * this once only. OnTriggerEnter2D works out a landing point from the target's bounds, plus an
 * optional random spread and offset. It starts iTween moves, reparents the object and ends
 * dragging by destroying the Drag component. When the last move ends, iTween calls OnTargetAction,
 * which applies the final scale, sprite, rotation, parent and activations. isDone blocks a second
 * placement and is read through checkDone.
 */
using UnityEngine;

public class DragItemToTarget : MonoBehaviour {
	public Collider2D target;
	public AudioClip soundPlay;
    public GameObject winffect;
	public float DelayTimeSoundPlay;
	// on target position setting
	public Vector3 onTargetScale = Vector3.one;

	public bool useMoveEffect = true;
	public bool useScaleEffect = true;

	public bool useRange = true;
	public bool useRangeByTargetSize = true;
	public Vector3 onTargetRangeByManual = Vector3.zero;
	public Vector3 onTargetRangeByTargetSize = new Vector3(0.25f,0,0);
	// on Target modify
	public bool useOffset = true;
	public bool useOffsetByTargetSize = true;
	public Vector3 onTargetOffsetByManual = Vector3.zero;
	public Vector3 onTargetOffsetByTargetSize = Vector3.zero;
	public bool scaleOnTarget;
	public bool useNewRotation;
	public Vector3 newRotation = Vector3.zero;

	public bool useEndMovoNewPos;
	public Transform EndMoveNewPos;
	//sprite Change
	public enum SPRITECHANGEMODE{changeOnTriggerEnter,changeOnDoneMove};
	public SPRITECHANGEMODE SpriteChangeMode = SPRITECHANGEMODE.changeOnDoneMove;
	public bool useNewSprite;
	public Sprite newSprite;
	public bool haveNewParent;
	public Transform newParent;
	//del thing
	public bool DestroyOnDone;
	public bool DelColliderOnTarget;
	public bool ActiveOtherOnTarget; //active game object
	public bool ActiveOtherSpriteRenderOnTarget; //active sprite renderer of Other
	public GameObject thing2Active;
	
	public bool delFromPlayManager;
	public bool delFromPlay4Manager;

	//other
	private Vector3 startPoint;
	private Vector3 onTargetPos;
	private Drag drag;
	
	private bool isDone;
	// Use this for initialization
	void Start () {
		drag = GetComponent<Drag>();
		startPoint = transform.localPosition;
	}
	void OnTriggerEnter2D(Collider2D other){
		if(!enabled){
			return;
		}
		
		// Any trigger contact turns off the hint, even a wrong collider or one after placement,
		// because this runs before the isDone and target checks.
		if(GetComponent<ColliderHint>()!=null){
			GetComponent<ColliderHint>().enabled = false;
		}
		
		if(isDone){
			return;
		}
	    if(other.Equals(target)){
	    	
			// Integer Random.Range excludes its maximum, so this picks 0, 1 or 2: a one-in-three
			// chance of the praise sound.
			if(Random.Range(0,3)==0){
				GameManager.PlayGood();
			}	    	
			if(DelColliderOnTarget){
				collider2D.enabled = false;
			}
			// Marks the drag as finished before the Drag component is destroyed further down.
			drag.onGoal = true;
	    	// manage target position
	    	Vector3 targetPos = other.collider2D.bounds.center;
	    	float tx = other.collider2D.bounds.size.x;
	    	float ty = other.collider2D.bounds.size.y;
	    	float tz = other.collider2D.bounds.size.z;
	    	Vector3 range = Vector3.zero;
	    	if(useRange){
		    	if(useRangeByTargetSize){
		    		// The spread is scaled by the target's bounds. A target 2 units wide with
		    		// factor 0.25 gives range.x anywhere from -0.5 to 0.5, and the default zero y
		    		// and z factors give no spread on those axes.
		    		range.x = Random.Range(-tx*onTargetRangeByTargetSize.x,tx*onTargetRangeByTargetSize.x);
		    		range.y = Random.Range(-ty*onTargetRangeByTargetSize.y,ty*onTargetRangeByTargetSize.y);
		    		range.z = Random.Range(-tz*onTargetRangeByTargetSize.z,tz*onTargetRangeByTargetSize.z);
		    	}else{
		    		range.x = Random.Range(-onTargetRangeByManual.x,onTargetRangeByManual.x);
		    		range.y = Random.Range(-onTargetRangeByManual.y,onTargetRangeByManual.y);
		    		range.z = Random.Range(-onTargetRangeByManual.z,onTargetRangeByManual.z);
		    	}
	    	}
	    	
	    	Vector3 offset = Vector3.zero;
	    	if(useOffset){
	    		if(useOffsetByTargetSize){
					offset.x = tx*onTargetOffsetByTargetSize.x;
					offset.y = ty*onTargetOffsetByTargetSize.y;
					offset.z = tz*onTargetOffsetByTargetSize.z;
	    		}else{
	    			offset.x = onTargetOffsetByManual.x;
	    			offset.y = onTargetOffsetByManual.y;
	    			offset.z = onTargetOffsetByManual.z;
	    		}
	    	}
	    	
	    	if(!useEndMovoNewPos){
	    		// The bounds centre is in world space, so onTargetPos is a world position, as
	    		// EndMoveNewPos.position is.
	    		onTargetPos = targetPos+range+offset;
	    	}else{
	    		onTargetPos = EndMoveNewPos.position;
	    	}
	    	//run effect
	    	if(useMoveEffect){
	    		// Spins to a z angle between 1080 and 1109 degrees over 2 seconds, which covers
	    		// both 1-second moves: first a lift to 2 units above the target, then, after a
	    		// 1-second delay, the move to the landing point.
	    		iTween.RotateTo(gameObject,new Vector3(0,0,Random.Range(1080,1110)),2f);
		    	iTween.MoveTo(gameObject,iTween.Hash("position",other.transform.position+Vector3.up*2f,"time",1));
		    	// iTween calls OnTargetAction by name when this move ends, so that method must
		    	// keep its name.
		    	iTween.MoveTo(gameObject,iTween.Hash("position",onTargetPos,"time",1,"delay",1,"oncomplete","OnTargetAction"));
	    	}else{
	    		iTween.MoveTo(gameObject,iTween.Hash("position",onTargetPos,"time",1,"oncomplete","OnTargetAction"));
	    	}
	    	if(scaleOnTarget && useScaleEffect){
	    		// The 1-second delay matches the second move, so the object changes size while it
	    		// settles onto the target.
	    		iTween.ScaleTo(gameObject,iTween.Hash("scale",onTargetScale,"time",1,"delay",1));
	    	}
	    	//change parent
	    	gameObject.transform.parent = other.transform;
	    	//other
	    	if(useNewSprite && SpriteChangeMode == SPRITECHANGEMODE.changeOnTriggerEnter ){
	    		GetComponent<SpriteRenderer>().sprite = newSprite;
	    	}
	    	if( soundPlay !=null ){
	    		// PlaySound is invoked by name after DelayTimeSoundPlay seconds; it also spawns
	    		// the win effect wherever the object is at that moment.
	    		Invoke("PlaySound",DelayTimeSoundPlay);
	    	}

	    	Destroy(drag);
	    	// From here on, every later trigger contact returns early.
	    	isDone = true;
	    }
	}
	public void OnTargetAction(){
		// Without the scale tween, the target scale is applied in one step when the move finishes.
		if(scaleOnTarget && !useScaleEffect){
	    	transform.localScale = onTargetScale;
		}
		if(useNewSprite && SpriteChangeMode == SPRITECHANGEMODE.changeOnDoneMove ){
			GetComponent<SpriteRenderer>().sprite = newSprite;
		}
		if(useNewRotation){
			transform.localRotation = Quaternion.Euler(newRotation);
		}
		if(haveNewParent){
			transform.parent = newParent;
		}
		if(ActiveOtherOnTarget){
			thing2Active.SetActive(true);
		}
		if(ActiveOtherSpriteRenderOnTarget){
			thing2Active.GetComponent<SpriteRenderer>().enabled = true;
			// Enables the renderers of thing2Active's direct children only, not of deeper
			// descendants.
			foreach(Transform item in thing2Active.transform){
				item.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
		if(DestroyOnDone){
			// Destroy takes effect at the end of the frame, so the manager calls below still run.
			Destroy(gameObject);
		}

		if(delFromPlayManager){
			Play2Manager.NextItems();
		}

		if(delFromPlay4Manager){
			Play4Manager.NextItems();
		}
	}

	public bool checkDone(){
		return isDone;
	}

	private void PlaySound(){
		if(soundPlay!=null){
					// The clip plays at the world origin, not at the object's position.
					AudioSource.PlayClipAtPoint(soundPlay,Vector3.zero);
		}
		if(winffect!=null){
			Instantiate(winffect,transform.position,Quaternion.identity);
		}
	}
}
