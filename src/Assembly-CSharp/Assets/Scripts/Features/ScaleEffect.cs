/*
 * Tweens the object's local scale to targetScale through iTween, on start or on click, using the
 * configured time, delay, loop type and easing.
 */
using UnityEngine;

public class ScaleEffect : MonoBehaviour {

	public bool playOnClick;
	public bool playOnStart=true;

	Vector3 startScale;

	public Vector3 targetScale;

	public float time;

	public float delay;

	public iTween.LoopType loopType;
	public iTween.EaseType easetype;
	// Use this for initialization
	void Awake () {
		startScale = transform.localScale;
	}
	void Start () {
		if (playOnStart) {
			doAction();		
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
		// The completion message onC is sent to this same object.
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", targetScale, "time", time, "delay", delay, "looptype", loopType, "easetype", easetype, "oncomplete", "onC", "oncompletetarget", gameObject));
	}
}
