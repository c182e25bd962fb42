using UnityEngine;

/// <summary>
/// Lives under an item whose parent holds DragItemToTarget and ShowHint, and disables both at start
/// while hiding the child "Water". After the child "Dust" goes inactive, it spawns one hint moving
/// toward hintPos while more than two children remain. At two or fewer, it shows the water, sends
/// the hint toward StorePos and enables drag and hint. When dragging is done, it advances
/// Play2Manager and removes itself.
/// </summary>
public class ItemChecker : MonoBehaviour {
    public GameObject hintSample;
    public GameObject hintPos;
    public GameObject StorePos;
    GameObject dust, water;
    DragItemToTarget drag2Target;
    ShowHint showHint;
    GameObject temp;
    bool isShowHint;
	// Use this for initialization
	void Start () {
        drag2Target = transform.parent.GetComponent<DragItemToTarget>();
        showHint = transform.parent.GetComponent<ShowHint>();
        showHint.enabled = false;
        drag2Target.enabled = false;
        foreach(Transform child in transform)
        {
            if(child.name.Equals("Dust"))
            {
                dust = child.gameObject;
            }

            if( child.name.Equals("Water"))
            {
                water = child.gameObject;
                water.SetActive(false);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
        if(!dust.activeSelf)
        {
            // Inactive Dust and Water still count, so 2 means only they remain; with 4 children
            // the hint shows instead.
            if(transform.childCount <= 2)
            {
                if(!water.activeSelf)
                {
                    water.SetActive(true);
                    if (isShowHint)
                    {
                        // A second named tween on the same hint, now looping toward StorePos.
                        iTween.MoveTo(temp, iTween.Hash("name","2Hint", "position", StorePos.transform, "time", 3, "looptype", iTween.LoopType.loop));
                    }
                    drag2Target.enabled = true;
                    showHint.enabled = true;
                }
            }
            else
            {
                if(!isShowHint)
                {
                    Debug.Log("Show hint");
                    isShowHint = true;
                    temp = (GameObject)Instantiate(hintSample, transform.position, Quaternion.identity);
                    iTween.MoveTo(temp, iTween.Hash("name","1Hint", "position", hintPos.transform, "time", 3, "looptype", iTween.LoopType.loop));
                }
            }
        }

        // Destroy(this) takes effect at frame end, so NextItems is called only once for this item.
        if(drag2Target.checkDone())
        {
            Play2Manager.NextItems();
            if(temp != null)
            Destroy(temp);
            Destroy(this);
        }
	}
}
