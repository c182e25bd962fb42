/*
 * Rotates this object toward targetRotation with iTween, using the inspector's time, delay, loop
 * and easing, on start, on click, or both, depending on the two flags.
 */
using UnityEngine;

public class RotationEffect : MonoBehaviour {
	public bool playOnClick;
	public bool playOnStart=true;

	Vector3 startRotation;

	public Vector3 targetRotation;

	public float time;

	public float delay;

	public iTween.LoopType loopType;
	public iTween.EaseType easetype;
	// Use this for initialization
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
		// The rotation runs from whatever orientation the object has at the moment of the call.
		iTween.RotateTo (gameObject, iTween.Hash ("rotation",targetRotation, "time", time, "delay", delay, "looptype", loopType, "easetype", easetype));
	}
}
