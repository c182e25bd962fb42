/*
 * Plays a sound after delayTime on start or on first touch, or at once on destruction, then can
 * drive an animator for the sound's length. The sound is this object's AudioSource clip or
 * GameManager's good or bad sound. doAction stores its length in length2Back, and aniBack later
 * sets "stage" back to 0.
 */
using UnityEngine;

public class SoundPlayAddon : MonoBehaviour {
	public enum PLAYMODE{MYSOUND,GOOD,BAD};
	public PLAYMODE mode;
	public float delayTime;
	public bool play1Time;
	public bool playOnDel;
	public bool playOnStart = true;
	public bool playIfNoChild;
	public bool playOnTouch;
	public bool makeAnimation;
	public Animator ani2Control;

	private bool isPlay = false;
	private float length2Back;
	// Use this for initialization
	void Start () {
		if(playOnStart){
			play();
		}
	}

	void OnMouseDown(){
		if(playOnTouch){
			play();
			// Clearing the flag limits touch playback to the first click.
			playOnTouch = false;
		}
	}

	void OnDestroy(){
		if(playOnDel){
			// Runs at once rather than through play, skipping delayTime.
			doAction();
		}
	}

	public void play(){
				Debug.Log("play");
		Invoke("doAction",delayTime);
	}

	void doAction(){
		
				Debug.Log("do play");
		if(play1Time && isPlay){
			return;
		}
		switch(mode){
			case PLAYMODE.MYSOUND:
				if(audio != null){
					Debug.Log("play my sound"+audio.clip.length);
					length2Back = audio.clip.length;
					audio.Play();
				}
				break;
			case PLAYMODE.GOOD:
				Debug.Log("play sound good");
				GameManager.PlayGood();
				length2Back = GameManager.getSoundLength();
				break;
			case PLAYMODE.BAD:
				Debug.Log("play sound bad");
				GameManager.PlayBad();
				length2Back = GameManager.getSoundLength();
				break;
		}
		if(play1Time){
			isPlay = true;
		}

		if(makeAnimation){	
			ani2Control.SetInteger("stage",1);
			Invoke("aniBack",length2Back);
		}
	}

	void aniBack(){
		ani2Control.SetInteger("stage",0);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
