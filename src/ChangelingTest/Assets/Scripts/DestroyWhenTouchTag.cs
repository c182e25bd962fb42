/*
 * Fades and finally destroys its sprite while an object tagged targetTag keeps moving inside its
 * trigger. The attached audio plays during that contact and stops when the object leaves.
 */
using UnityEngine;

public class DestroyWhenTouchTag : MonoBehaviour {
    public string targetTag = "WaterKill";
    public GameObject wineffect;
    private Vector3 prePos = new Vector3();
    private SpriteRenderer sr;

	void Start () {
        sr = GetComponent<SpriteRenderer>();
	}
	
	void Update () {
	}

    void OnTriggerStay2D(Collider2D other) {
        if (!enabled) {
            return;
        }
        if (other.gameObject.tag == targetTag) {
            Vector3 otherPos = other.transform.position;
            otherPos.z = 0;
            // Only movement of more than 0.1 units since the last stay event counts, with z
            // flattened, so a resting object causes no fading.
            if (Vector3.Distance(otherPos, prePos) > 0.1f) {
                UpdateMi();
            }
            prePos = otherPos;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (!enabled) {
            return;
        }
        if (other.gameObject.tag == targetTag && audio != null && audio.isPlaying) {
            audio.Stop();
        }
    }

    void UpdateMi() {
        if (audio != null && !audio.isPlaying) {
            audio.Play();
        }

        Color c = sr.color;
        c.a -= 0.01f;


        // Each step removes 0.01 alpha. From full opacity, about seventy moving frames pass before
        // alpha would drop below 0.3 and the effect replaces the object.
        if (c.a >= 0.3f) {
            sr.color = c;
        }
        else {
            //Destroy!!
            if (wineffect != null) {
                Instantiate(wineffect, transform.position, Quaternion.identity);
            }
            Destroy(gameObject);
        }
    }
}
