using UnityEngine;

/// <summary>
/// When mySr shows myS, Next is scheduled 2 seconds later. Next activates myWin only if the sprite
/// still matches, and isDone stops any second scheduling, so a sprite that reverts within those 2
/// seconds never activates myWin.
/// </summary>
public class WinCheck : MonoBehaviour {
    public SpriteRenderer mySr;
    public Sprite myS;
    public GameObject myWin;
    private bool isDone;
	// Use this for initialization
	void Start () {
        isDone = false;
	}
	
	// Update is called once per frame
	void Update () {
        if(!isDone && mySr.sprite == myS)
        {
            isDone = true;
            Invoke("Next", 2f);
        }
	}

    void Next()
    {
        if (!myWin.activeSelf && mySr.sprite == myS)
        {
            myWin.SetActive(true);
        }
    }
}
