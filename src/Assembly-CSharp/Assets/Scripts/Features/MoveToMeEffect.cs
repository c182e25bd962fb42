/*
 * Slides the object into the place it was put in the scene. Awake records that spot as the target
 * and moves the object to a start point or an offset, Start tweens it back, and onC passes the
 * final local position to any Drag component.
 */
using UnityEngine;

public class MoveToMeEffect : MonoBehaviour {
	public enum STARTPOSTIONMODE{
	USEOFFSETPOS,
		USEDIRECTPOS
	}
	public Transform startPoint;
	public Vector3 offsetPos;
	
	public iTween.EaseType easetype;
	public float time;
	public float delay;
	public STARTPOSTIONMODE Mode=STARTPOSTIONMODE.USEDIRECTPOS;
	Vector3 endPoint;
	// Use this for initialization
	void Awake () {
		endPoint = transform.position;
		if (Mode == STARTPOSTIONMODE.USEDIRECTPOS) {
			transform.position=startPoint.position;		
		}
		if (Mode == STARTPOSTIONMODE.USEOFFSETPOS) {
			transform.position=transform.position+offsetPos;		
		}
		
	}
	void Start () {
		iTween.MoveTo (gameObject, iTween.Hash ("position", endPoint, "easetype", easetype, "time", time, "delay", delay,"oncomplete","onC"));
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
}
