using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static queue like Play2Manager, where each item has a child item with its own water child
/// carrying DestroyWhenTouchTag. UpdateZeroItem makes the head current. It disables the item's
/// collider and enables only that water's DestroyWhenTouchTag. When that water is destroyed, Update
/// enables the item's collider and shows HintSample looping from the item toward tuPos. NextItems
/// advances the queue; on the last item it hides the hint, spawns three effects and shows nextBtn.
/// </summary>
public class Play4Manager : MonoBehaviour {
    public static List<GameObject> tempItems=null;
    public List<GameObject> items;
    public Transform spawnPos;
    static Transform tempPos;
   
    private bool isStart;
    public GameObject effectWin;
    public GameObject nextBtn;
    static bool isDone;
    static GameObject myE;
    static GameObject myB;
    static GameObject myHint;
    static Transform myItem;
    static Transform myWater;
    public GameObject HintSample;
    public Transform tuPos;
	// Use this for initialization
	void Start () {

        myHint = HintSample;
        myHint.SetActive(false);
        isStart = false;
        isDone = false;
        // items must hold at least one entry, since the first Update reads tempItems[0].
        tempItems = new List<GameObject>(items);
        foreach(GameObject g in tempItems)
        {
            // After this loop, myItem and myWater point at the last item until UpdateZeroItem
            // replaces them.
            myItem = g.transform.GetChild(0);
            myWater = myItem.GetChild(0);
            myItem.collider2D.enabled = false;
            // Every water starts inert, so only the current item's water reacts.
            myWater.GetComponent<DestroyWhenTouchTag>().enabled = false;
        }
        if (spawnPos != null)
            tempPos = spawnPos;

        myE = effectWin;
        myB = nextBtn;
	}
	
	// Update is called once per frame
	void Update () {
        if (!isStart)
        {
            isStart = true;
            UpdateZeroItem();
            iTween.MoveTo(tempItems[0], tempPos.position, 2);
        }
        
        if (!isDone)
        {
            // Unity's == reports a destroyed object as null, so this fires once the water is gone.
            // Enabling the collider keeps it from firing again for the same item.
            if (!myItem.collider2D.enabled && myWater == null)
            {
                Debug.Log("Lau Xong");
               myHint.SetActive(true);
                
                myItem.collider2D.enabled = true;
                myHint.transform.position = myItem.transform.position;
                // HintSample is the same object as myHint, so this moves the hint that was just
                // positioned.
                iTween.MoveTo(HintSample, iTween.Hash("position", tuPos.position, "time", 1, "looptype", iTween.LoopType.loop));
            }
        }
	
	}
    
    public static void NextItems()
    {
        if (isDone)
            return;
        
            if (tempItems.Count > 0)
            {
                tempItems.RemoveAt(0);
                if (tempItems.Count <= 0)
                {
                    
                    isDone = true;
                    myHint.SetActive(false);
                    SpawnEffect();
                    EndGame();
                    return;
                }
                UpdateZeroItem();
                iTween.MoveTo(tempItems[0], tempPos.position, 2);
            }

    }
    
    static void UpdateZeroItem()
    {
        Debug.Log("UpdateZero");
       myHint.SetActive(false);
        // Requires each item to have a child whose own first child carries DestroyWhenTouchTag.
        myItem = tempItems[0].transform.GetChild(0);
        myWater = myItem.GetChild(0);
        myItem.collider2D.enabled = false;
        myWater.GetComponent<DestroyWhenTouchTag>().enabled = true;
        Debug.Log("UpdateZero done");
    }

    static void SpawnEffect()
    {
        for (int i = 0; i < 3; i++)
        {
            Instantiate(myE, new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), 0), Quaternion.identity);
        }
    }

    static void EndGame()
    {
        if (myB != null)
            myB.SetActive(true);
    }
}
