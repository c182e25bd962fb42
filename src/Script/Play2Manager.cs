using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static queue shared with ItemChecker, which calls NextItems, and HintMutXP, which reads
/// tempItems[0]. Start copies items and hides them all; the first Update shows the head and moves
/// it to spawnPos over 2 seconds. Each NextItems drops the head and brings in the next. When the
/// list empties, it spawns three win effects and shows nextBtn once. Because the state is static,
/// only one manager per scene works correctly.
/// </summary>
public class Play2Manager : MonoBehaviour {
    public static List<GameObject> tempItems=null;
    public List<GameObject> items;
    public Transform spawnPos;
    static Transform tempPos;
    
    private bool isStart;
    public GameObject effectWin;
    public GameObject nextBtn,gio;
    static bool isDone;
    static GameObject myE;
    static GameObject myB;
    
    static GameObject myGio;
	// Use this for initialization
	void Start () {
        myGio = gio;
        isStart = false;
        isDone = false;
        // Copying lets RemoveAt shrink the queue without touching the inspector list.
        tempItems = new List<GameObject>(items);
        foreach(GameObject g in tempItems)
        {
            g.SetActive(false);
        }
        // With spawnPos null, tempPos keeps whatever a previous manager stored.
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
            // items must hold at least one entry.
            tempItems[0].SetActive(true);
            iTween.MoveTo(tempItems[0], tempPos.position, 2);
        }
        
        
        
	
	}
    
    public static void NextItems()
    {
        if (isDone)
            return;
        // gio's collider is disabled on every advance.
        myGio.collider2D.enabled = false;
            if (tempItems.Count > 0)
            {
                // With N items, the Nth call empties the list and ends the game.
                tempItems.RemoveAt(0);
                if (tempItems.Count <= 0)
                {
                    
                    isDone = true;
                    SpawnEffect();
                    EndGame();
                    return;
                }
                tempItems[0].SetActive(true);
                iTween.MoveTo(tempItems[0], tempPos.position, 2);
            }

    }

    static void SpawnEffect()
    {
        for (int i = 0; i < 3; i++)
        {
            // Integer Random.Range(−3, 3) gives −3..2 for each coordinate.
            Instantiate(myE, new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), 0), Quaternion.identity);
        }
    }

    static void EndGame()
    {
        if (myB != null)
            myB.SetActive(true);
    }
}
