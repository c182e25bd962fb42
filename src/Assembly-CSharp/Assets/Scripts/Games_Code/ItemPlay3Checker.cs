/*
 * Hides the first child until this object leaves its start position, and keeps the parent's
 * DragItemToTarget disabled until this object has no children. When the drag reports done, it
 * calls Play2Manager.NextItems and removes this component.
 */
using UnityEngine;

public class ItemPlay3Checker : MonoBehaviour {

	DragItemToTarget drag;
	GameObject water;
	Vector3 startPos;
	
	// Use this for initialization
	void Start () {
		startPos=transform.position;
		drag=transform.parent.GetComponent<DragItemToTarget>();
		drag.enabled=false;
		water=transform.GetChild(0).gameObject;
		water.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	if(transform.position!=startPos&&water!=null&&water.activeSelf==false){
			water.SetActive(true);
		}
	if(transform.childCount==0){
			drag.enabled=true;
		}
	if(drag.checkDone()){
			Play2Manager.NextItems();
		Destroy(this);
		}
	}
}
