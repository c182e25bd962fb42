/*
 * Applies one configured change to a target object after delay seconds, when the scene starts,
 * when the object is clicked, or both: it turns the target on, turns it off, or swaps its sprite.
 * The target falls back to this object itself.
 */
using UnityEngine;

public class ActiveEffect : MonoBehaviour {
	public enum MODE{
		ACTIVE,
		DISACTIVE,
		CHANGESPRITE,
	}

	public GameObject thing2control;
	public bool playOnClick;
	public bool playOnStart=true;

	public float delay=1;

	public MODE myMode=MODE.ACTIVE;
	public Sprite newSprite;
	// Use this for initialization
	void Start () {
		if (thing2control == null) {
			thing2control=gameObject;				
				}
		if (playOnStart)
				Invoke("doAction",delay);
	}
	void OnMouseDown() {
		if (playOnClick)
				Invoke("doAction",delay);
	}
	// Update is called once per frame
	void Update () {
	
	}
	void doAction(){
		Debug.Log(thing2control.name + "start do action");
		switch (myMode) {
				case MODE.ACTIVE:
					thing2control.SetActive (true);
						break;
				case MODE.DISACTIVE:
					thing2control.SetActive (false);
						break;
				case MODE.CHANGESPRITE:
				// The target must carry a SpriteRenderer for this mode, since the component is
				// used without a check.
				thing2control.GetComponent<SpriteRenderer>().sprite=newSprite;
						break;		
				}
	}
}
