/*
 * Shakes the object's position by amount through iTween, on start, on click or both, using the
 * configured time, delay and loop type.
 */
using UnityEngine;

public class ShakeEffect : MonoBehaviour {
public bool useOnClick;
public bool useOnStart=true;
public Vector3 amount=Vector3.zero;
	public float time=1;
	public float delay;
	public iTween.LoopType looptype;
	// Use this for initialization
	void Start () {
			if (useOnStart) {
			doAction();		
				}

		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown(){
		if (useOnClick) {
						doAction ();			
				}
		
	}
	void doAction(){
		iTween.ShakePosition(gameObject,iTween.Hash("amount",amount,"time",time,"delay",delay,"looptype",looptype));
	}
}
