using UnityEngine;

/// <summary>
/// Unlocks an item in two stages. It starts with its own collider, Drag, ShowHint, DragItemToTarget
/// and that target's collider all disabled, and its water child hidden. When the dust's ClearDust
/// reports done, the item becomes draggable and hintNuoc appears. When the dust has no children
/// left, the dust is destroyed, the water and target are enabled, and hintNuoc gives way to
/// ShowHint.
/// </summary>
public class ItemCanDust : MonoBehaviour {
    public GameObject hintNuoc;
    GameObject water;
    GameObject dust;
    Drag drag;
    DragItemToTarget dragToTarget;
    ShowHint myHint;
    Collider2D myTarget;
	// Use this for initialization
	void Start () {
        hintNuoc.SetActive(false);
        collider2D.enabled = false;
        drag = GetComponent<Drag>();
        myHint = GetComponent<ShowHint>();
        dragToTarget = GetComponent<DragItemToTarget>();
        myTarget = dragToTarget.target;
        myTarget.enabled = false;
        dragToTarget.enabled = false;
        // The child tagged "Dust" becomes dust; any other child becomes water, so the last
        // non-Dust child wins.
        foreach(Transform child in transform)
        {
            if(child.tag =="Dust")
            {
                dust = child.gameObject;
            }
            else
            {
                water = child.gameObject;
            }
        }

        water.SetActive(false);
        drag.enabled = false;
        myHint.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
        // After Destroy, Unity's == treats dust as null, so Update stops here.
        if (dust == null)
            return;
        // !collider2D.enabled makes this unlock run once.
        if(!collider2D.enabled && dust.GetComponent<ClearDust>().checkDone())
        {
            collider2D.enabled = true;
            drag.enabled = true;
            hintNuoc.SetActive(true);
        }
        
        if(collider2D.enabled)
        {
            // The dust object's remaining children decide the second stage.
            if (dust.transform.childCount == 0)
            {
                myTarget.enabled = true;
                Destroy(dust);
                dragToTarget.enabled = true;
                hintNuoc.SetActive(false);
                water.SetActive(true);
                myHint.enabled = true;
            }
        }
	}
}
