/*
 * Turns this button into a win cue once its hidden first child is activated. It spawns winEffect a
 * single time and starts an endless iTween loop that moves the button from 0.1 units left of its
 * start back to the start.
 */
using UnityEngine;

public class NextButton : MonoBehaviour {
public GameObject winEffect;
	GameObject checker;
	bool isDone;
	Vector3 startPos;
	// Use this for initialization
	void Start () {
	checker=transform.GetChild(0).gameObject;
		checker.SetActive(false);
		isDone=false;
	startPos=transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	if(isDone==false&&checker.activeSelf==true){
			isDone=true;
			if(winEffect!=null)
				Instantiate(winEffect,transform.position,Quaternion.identity);
			transform.position=startPos-new Vector3(0.1f,0f,0f);
			iTween.MoveTo(gameObject, iTween.Hash("position",startPos, "time",2,"looptype", iTween.LoopType.loop));
		}
	
	}
}
