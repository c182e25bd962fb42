/*
 * Leaves the current scene automatically on start or when clicked. It plays an optional sound,
 * waits DelayTime, pulses the object's scale, destroys every object tagged "par" and the listed
 * objects, then loads the scene named nameLever. It loads through GameManager.LoadLevel when
 * useLoad is set and through Application.LoadLevel otherwise.
 */
using UnityEngine;
using System.Collections;

public class nextScene : MonoBehaviour {
	public string nameLever;
	public AudioClip soundOnClick;
	public bool useLoad;
	public bool autoPlay=true;
	public float DelayTime;
	public GameObject[] thing2Destroy;
	// Use this for initialization
	void Start () {
		if (nameLever != null && autoPlay) {
			if(soundOnClick!=null)
				AudioSource.PlayClipAtPoint(soundOnClick,transform.position);
						StartCoroutine(LoadLever());
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnMouseDown(){
		if (nameLever != null) {
				
			if(soundOnClick!=null)
				AudioSource.PlayClipAtPoint(soundOnClick,transform.position);
			SpriteRenderer t = GetComponent<SpriteRenderer>();
			// Raising this sprite and each child sprite by ten sorting orders draws the pressed
			// button above its neighbours while it pulses.
			t.sortingOrder=t.sortingOrder+10;
			foreach (Transform obj in transform) {
				SpriteRenderer s =obj.GetComponent<SpriteRenderer>();
				if(s!=null)
					s.sortingOrder+=10;
			}
			StartCoroutine(LoadLever());
		}
		else{
			Debug.Log("NO NAME LEVER");
		}
	}
	/// <summary>
	/// Public entry that runs the same path as a mouse click, so callers outside the mouse events
	/// can trigger the scene change.
	/// </summary>
	public void OnClick(){
		Debug.Log ("On Click");
		OnMouseDown ();
	}
	public void TestClick(){
		Debug.Log ("You're test");
	}
	IEnumerator LoadLever(){


		yield return new WaitForSeconds (DelayTime);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.one * 1.2f, "time", 1, "looptype", iTween.LoopType.pingPong));
			
			yield return new WaitForSeconds(1);
			
			
		GameObject[] temp = GameObject.FindGameObjectsWithTag ("par");
			
		foreach (GameObject g in temp) {
				Destroy(g);		
			}	
		foreach (GameObject g in thing2Destroy) {
				Destroy(g);
				
			}
		if (useLoad) {
					GameManager.LoadLevel (nameLever);
			}
			else {
					Application.LoadLevel (nameLever);
					}

	}
}
