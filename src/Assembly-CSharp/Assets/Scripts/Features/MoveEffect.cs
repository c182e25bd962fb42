/*
 * Tweens the object from a chosen start position to a chosen end position with iTween, on start or
 * on click, after a delay. Awake places the object at its start and fixes the end point before
 * Start runs. doAction waits the delay, then doAction2 optionally changes the sorting layer and
 * starts the tween. When the tween completes, onC passes the new local position to any Drag
 * component.
 */
using UnityEngine;

public class MoveEffect : MonoBehaviour {

	public enum STARTPOSTIONMODE{
		USEOFFSETPOS,
		USEDIRECTPOS
	}

	public bool playOnClick;
	public bool playOnStart=true;

	public STARTPOSTIONMODE StartMode=STARTPOSTIONMODE.USEOFFSETPOS;
	public STARTPOSTIONMODE EndMode=STARTPOSTIONMODE.USEOFFSETPOS;

	public Transform startPoint;
	public Vector3 startOffsetPos;

	public Transform endPoint;
	public Vector3 endOffsetPos;

	public iTween.EaseType easetype;
	public iTween.LoopType looptype;

	public float time;
	public float delay;
	public bool useNewLayer;
	public int newLayerSort;
	public string newLayername=string.Empty;
	
	Vector3 endP;
	void Awake () {
		Vector3 originalPos = transform.position;
		if (StartMode == STARTPOSTIONMODE.USEDIRECTPOS) {
			transform.position=startPoint.position;		
		}
		if (StartMode == STARTPOSTIONMODE.USEOFFSETPOS) {
			transform.position=transform.position+startOffsetPos;		
		}
		
		if (EndMode == STARTPOSTIONMODE.USEDIRECTPOS) {
			endP=endPoint.position;
		}
		// The offset end is measured from the position held before Awake shifted the object: an
		// original of (0,0,0), a start offset of (0,5,0) and an end offset of (2,0,0) give a start
		// of (0,5,0) and an end of (2,0,0).
		if (EndMode == STARTPOSTIONMODE.USEOFFSETPOS) {
			endP=originalPos+endOffsetPos;
		}
		
	}
	void Start () {
		if (playOnStart) {
			doAction();		
		}
	}
	void onC(){
		Drag d = GetComponent<Drag>();
		if (d != null) {
			d.setStartPoint(transform.localPosition);		
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseDown() {
		if (playOnClick)
			doAction();
	}
	void doAction(){
		
		Invoke("doAction2",delay);
	}
	void doAction2(){
		if (useNewLayer) {
			SpriteRenderer s = GetComponent<SpriteRenderer>();
			s.sortingOrder=newLayerSort;
			s.sortingLayerName=newLayername;
		}
		iTween.MoveTo (gameObject, iTween.Hash ("position", endP, "easetype", easetype, "time", time, "oncomplete", "onC", "looptype", looptype));
	}
}
