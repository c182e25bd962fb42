using UnityEngine;

/// <summary>
/// Shows mHint once canShow is set, by NuocRuaBatAction, and Hint1 and Hint2 are both inactive. It
/// loops mHint toward Play2Manager's current head item. Clicking this object hides mHint. isDone
/// makes the hint appear only once.
/// </summary>
public class HintMutXP : MonoBehaviour {
    public GameObject Hint1, Hint2, mHint;
    private bool isDone;
    public static bool canShow=false;
	// Use this for initialization
	void Start () {
        // canShow is static, so it is cleared here.
        canShow = false;
        mHint.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        ShowHint();
	}

    void ShowHint()
    {
        if (isDone)
            return;
        if(canShow && !Hint1.activeSelf && !Hint2.activeSelf)
        {
            mHint.SetActive(true);
            // The target position is read once when the tween starts, not tracked afterward.
            iTween.MoveTo(mHint, iTween.Hash("position", Play2Manager.tempItems[0].transform.position, "time", 2, "looptype", iTween.LoopType.loop));
            isDone = true;
        }
    }

    void OnMouseDown()
    {
        if(mHint.activeSelf)
        {
            
            mHint.SetActive(false);
        }
    }
}
