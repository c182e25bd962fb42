/*
 * Counts OnShow calls and, once they reach numOfDust, shows myO and tweens it to newPos over one
 * second. onE then passes myO's final local position to its Drag component.
 */
using UnityEngine;

public class checkClearnDoneNNext : MonoBehaviour {
	int tempNum=0;
	bool isshow;

public int numOfDust=1;
public Transform newPos;

	ClearDust[] myClearns;

	public GameObject myO;
	// Use this for initialization
	void Start () {
	isshow=false;
	
	}
	
	// Update is called once per frame
	void Update () {
	if (isshow)
			return;


		}


	public void OnShow(){
				if (isshow) {
						return;		
				}
				tempNum++;
				// With numOfDust set to 3, the first two calls return here and the third goes on.
				if(tempNum<numOfDust)return;
				myO.SetActive (true);
		iTween.MoveTo (myO, iTween.Hash ("position", newPos, "time", 1, "oncomplete", "onE", "oncompletetarget", gameObject));
	}
	void onE(){
		Drag d = myO.GetComponent<Drag>();
		if(d!=null){
				d.setStartPoint(myO.transform.localPosition);						
		}
	}
	bool isClearnDone(){
		foreach (ClearDust myclean in myClearns) {
						if(myclean!=null)
								return false;
				}
		return true;
	}
	void OnDisable(){

	}
}
