using UnityEngine;

public class WaterKillThrough : MonoBehaviour {
    public GameObject waterStatic;
    private bool isDone;
	// Use this for initialization
	void Start () {
        isDone = false;
	}
	
	// Update is called once per frame
	void Update () {
        // Once waterStatic is off, this object fades to alpha 0 over 2 s, only once.
        if (!isDone)
        {
            if (!waterStatic.activeSelf )
            {
                isDone = true;
                iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 2));
            }
        }
	}

    void DoKill()
    {
    }
}
