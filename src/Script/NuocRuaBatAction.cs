using UnityEngine;

/// <summary>
/// A click moves the object near clearner. On arrival, NextAction shows the first child and step1.
/// Three seconds later, EndAction shows xaphong, restores the look, moves back and sets
/// HintMutXP.canShow. Before the first click, Update shows Hint1 while waterchecker is active and
/// xaphongchecker is not.
/// </summary>
public class NuocRuaBatAction : MonoBehaviour {
    public GameObject clearner;
    public Sprite step1;
    public GameObject xaphong;
    SpriteRenderer sr;
    Sprite step0;
    GameObject droper;
    Vector3 startPos;
    public GameObject waterchecker, xaphongchecker,Hint1;
    /// <summary>
    /// Set on the first click and never cleared, so Hint1 is never auto-shown again.
    /// </summary>
    bool onHint;
	// Use this for initialization
	void Start () {
        sr = GetComponent<SpriteRenderer>();
        step0 = sr.sprite;
        droper = transform.GetChild(0).gameObject;
        droper.SetActive(false);
        // World position is stored so EndAction can return here.
        startPos = transform.position;
      Hint1.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if(waterchecker.activeSelf && !xaphongchecker.activeSelf && !Hint1.activeSelf && !onHint)
        {
            Hint1.SetActive(true);
        }
	}

    void OnMouseDown()
    {
        onHint = true;
        Hint1.SetActive(false);
        // oncompletetarget makes iTween send NextAction to this object when the 1-second move
        // ends.
        iTween.MoveTo(gameObject, iTween.Hash("position", clearner.transform.position+new Vector3(1,1,0), "time", 1,"oncomplete", "NextAction","oncompletetarget", gameObject));
    }

    void NextAction()
    {
        Debug.Log("OK");
     droper.SetActive(true);
     sr.sprite = step1;
        // Three seconds of dropper display before EndAction.
        Invoke("EndAction", 3);
     
    }

    void EndAction()
    {
        xaphong.SetActive(true);
        droper.SetActive(false);
        sr.sprite = step0;
        iTween.MoveTo(gameObject, iTween.Hash("position", startPos, "time", 1));
        HintMutXP.canShow = true;
    
    }
}
