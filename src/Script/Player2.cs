using UnityEngine;
/// <summary>
/// While touching a "Dust" trigger, spawns xaphongPrefab at its own position, parented to that
/// dust, for each physics step in which it has moved. This stops while checker is active, while
/// checker2's SpriteRenderer is enabled, or once the dust's ClearDust reports done.
/// </summary>
public class Player2 : MonoBehaviour {
    public GameObject xaphongPrefab;
    public GameObject checker, checker2;
    public AudioClip soundSlap;
    /// <summary>
    /// Updated only during dust contact, so the first step of a new contact compares against the
    /// last contact's position.
    /// </summary>
    Vector3 PrePos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
	
	}

    void OnTriggerStay2D(Collider2D other)
    {
        if (checker2.GetComponent<SpriteRenderer>().enabled)
            return;
        if (checker.activeSelf)
            return;

        if (other.tag == "Dust")
        {
            if (other.GetComponent<ClearDust>().checkDone())
                return;
            // Any movement counts; holding still creates no copies.
            if (Vector3.Distance(transform.position, PrePos) > 0)
            {
                Vector3 temp = transform.position;
                // Z is flattened to 0 so copies sit in the 2D plane.
                temp.z = 0;
                GameObject a = (GameObject)Instantiate(xaphongPrefab, temp, Quaternion.identity);
                a.transform.parent = other.transform;

                // Playing only when not already playing avoids restarting the clip every step.
                if(audio != null && !audio.isPlaying)
                {
                    audio.Play();
                }
            }
            else
            {
                
            }
            PrePos = transform.position;
        }
    }
}
