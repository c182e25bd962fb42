/*
 * Moves a sprite around inside the box x −4..4, y −2..0.7 and reverses at each edge.
 * RandomNextStep picks a new random direction and vertical drift every 5 to 9 seconds. Touching a
 * "GK" trigger calls onDie. That stops movement, freezes the child animator and adds one to
 * GhostGamePlay.num. Depending on myDieWay, it then either spawns DiePrefab and destroys at once,
 * or spins and drops the object with iTween and destroys it after 1 second.
 */
using UnityEngine;
using System.Collections;

public class FishController : MonoBehaviour {
    public enum WAY { L, R};
    private GameObject fish;
    public float speed=10;
    public AudioClip soundTouch;
    private float up;

    public enum DieWay {USEEFFECT,USEDROPEFFECT}
    public DieWay myDieWay;
    public GameObject DiePrefab;
    public WAY defautWay = WAY.R;
    /// <summary>
    /// Only a starting value: RandomNextStep overwrites it on the first frame.
    /// </summary>
    private WAY way = WAY.R;
    /// <summary>
    /// Per-frame step factor: with speed 10, the fish moves 0.001 × 10 = 0.01 units horizontally
    /// each frame.
    /// </summary>
    private float range = 0.001f;
    private float forward = 1;

    public bool canRandomSpeed;
    public float speedMin, speedMax;

    private bool canMove = true;

	// Use this for initialization
	void Start () {
        StartCoroutine(RandomNextStep());
	}
	
	// Update is called once per frame
	void Update () {
        if (!canMove)
            return;
        // The bounds only set up or down at the edges, so the random drift from RandomNextStep is
        // replaced by a full ±1 climb or dive.
        if (transform.position.y >= 0.7f)
        {
            up = -1;
        }
        else if (transform.position.y <= -2f)
        {
            up = 1;
        }

        if (transform.position.x >= 4f)
        {
            way = WAY.L;
        }
        else if (transform.position.x <= -4f)
        {
            way = WAY.R;
        }

        if (way == WAY.R)
            forward = 1;
        else
            forward = -1;
        // The sprite is drawn facing defautWay, so only the opposite direction needs the 180° turn
        // about Y.
        if (way == defautWay)
        {
            transform.rotation = Quaternion.identity;
        }
        else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }

        // Re-rolled every frame, not once per spawn.
        if (canRandomSpeed)
            speed = Random.Range(speedMin, speedMax);

        transform.position += new Vector3(forward * range*speed, up* range * speed,0f);
    }

   IEnumerator RandomNextStep()
    {
        while (true)
        {
            int i = Random.Range(0, 2);
            if (i == 0)
                way = WAY.R;
            else
                way = WAY.L;

            up = Random.Range(-1f, 1f);

            // Integer Random.Range excludes the upper bound, so the wait is a whole 5 to 9
            // seconds.
            yield return new WaitForSeconds(Random.Range(5, 10));
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "GK")
        {
            onDie();
            // Disabling the collider stops further triggers; onDie also guards itself with
            // canMove.
            collider2D.enabled = false;
        }
    }

    void onDie()
    {
        if (!canMove)
            return;

        if (soundTouch!=null)
            AudioSource.PlayClipAtPoint(soundTouch, Vector3.zero);
        canMove = false;
        // Requires a first child carrying an Animator.
        transform.GetChild(0).GetComponent<Animator>().speed = 0;
        if (myDieWay == DieWay.USEEFFECT)
        {
            if(DiePrefab!=null)
                Instantiate(DiePrefab, transform.position, Quaternion.identity);
            GhostGamePlay.num++;
            Destroy(gameObject);
        }

        if (myDieWay == DieWay.USEDROPEFFECT)
        {
            // Integer Random.Range(−10, 10) gives −10..9, so the local Z target lies between −700°
            // and 630°.
            iTween.RotateTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("rotation", new Vector3(0, 0, Random.Range(-10, 10) * 70), "time", 1, "islocal", true));
            iTween.MoveTo(gameObject, transform.position + new Vector3(0, -5, 0), 1);
            GhostGamePlay.num++;
            // The 1-second delay matches the 1-second drop tween.
            Destroy(gameObject,1f);
        }
    }

    void OnBecameInvisible()
    {
        // When it leaves the screen, it is pointed back toward x = 0.
        if (transform.position.x < 0)
            way = WAY.R;
        else
            way = WAY.L;
    }
}
