using UnityEngine;

/// <summary>
/// A click swaps to newSprite, plays myAu and slides the object 3 units right after a 1-second
/// delay. While the sprite is newSprite, Update eases myFan's animator speed down, then disables it
/// and shows fanSprite.
/// </summary>
public class TurnFan : MonoBehaviour {
    public Animator myFan;
    public Sprite newSprite;
    public Sprite fanSprite;
    public AudioClip myAu;
    private SpriteRenderer sr;
    private float mySpeed = 1;

	// Use this for initialization
	void Start () {
        sr = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        if(mySpeed >0)
        {
            if (sr.sprite == newSprite)
            {
                // Each frame keeps 99% of the speed: 1 → 0.99 → 0.98…, dropping below 0.1 after
                // about 230 frames, so the timing depends on frame rate.
                mySpeed = Mathf.Lerp(mySpeed, 0, 0.01f);
                myFan.speed = mySpeed;
                if (mySpeed < 0.1f)
                {
                    // Setting mySpeed to 0 ends the outer check, so this block runs once.
                    mySpeed = 0;
                    myFan.speed = 0;
                    myFan.enabled = false;
                    myFan.GetComponent<SpriteRenderer>().sprite = fanSprite;
                }
            }
        }
	
	}

    void OnMouseDown()
    {
        // Once the sprite has been swapped, clicks do nothing, so Check runs only once.
        if (sr.sprite == newSprite)
            return;
        Check();
    }

    void Check()
    {
        Debug.Log("Cleck");

        AudioSource.PlayClipAtPoint(myAu, Vector3.zero);

        sr.sprite = newSprite;
        iTween.MoveTo(gameObject, iTween.Hash("position", transform.position + new Vector3(3,0,0), "time", 1, "delay", 1));
    }
}
