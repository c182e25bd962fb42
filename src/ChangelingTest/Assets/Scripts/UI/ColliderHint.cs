/*
 * Makes an object with an enabled collider pulse as a hint, growing by 0.1 in x and y and back
 * every half second, or flashing gray in color mode. Static fields are shared by every instance:
 * once any hinted object leaves its start position, all hints stop and reset until that object
 * returns, is disabled or is destroyed.
 */
using UnityEngine;

public class ColliderHint : MonoBehaviour {

	private enum HINTMODE {
		color,scale
    }

	private bool canShow = false;

	private static HINTMODE hintMode = HINTMODE.scale;
	private static bool useStartPosRule = true;
	private static float timeUpdate = .5f;

	[HideInInspector]
    public static bool globalShow = true;
    private static ColliderHint hider;

    public bool controlOther =false;

    public GameObject otherThing;
    
	private Vector3 targetScale;
    private Vector3 tempScale;
    private Vector3 startScale;

	private SpriteRenderer sr;

    private Vector3 startPos;

	// Use this for initialization
	void Start () {
		targetScale = Vector3.one;
		tempScale = Vector3.one;
		startScale = transform.localScale;
		sr = GetComponent<SpriteRenderer> ();
        startPos = transform.localPosition;
       
		// ScaleDo flips the target on a fixed timer, and Update eases toward it every frame.
		InvokeRepeating("ScaleDo", 0, timeUpdate);
	}

	void Update() {
		//Check either enable
		if (!collider2D.enabled) {
			if (canShow) {
				canShow = false;
			}
		} 
		else {
			if (!canShow) {
				canShow = true;
			}
		}

		//Check MyPos
        if (useStartPosRule) {
            if (transform.localPosition != startPos) {
                globalShow = false;
                hider = this;
            }

            // !hider is true once the remembered object is destroyed, so hints also return then.
            if (!globalShow && (!hider || !hider.enabled || hider.transform.localPosition == hider.startPos)) {
                globalShow = true;
            }
        }

        if (!globalShow) {
			canShow = false;
		}


		//if not sulotion
		if (!canShow||!globalShow) {
            if (transform.localScale != startScale) {
                transform.localScale = startScale;
            }

			if (sr.color != Color.white) {
				sr.color = Color.white;
			}
		}
		else if (hintMode == HINTMODE.scale){
			// Covers 10% of the remaining gap per frame, so the pulse is smooth but tied to frame
			// rate.
			tempScale = Vector3.Lerp(transform.localScale, targetScale, .1f);
			transform.localScale = tempScale;

            if (controlOther) {
                // otherThing gets the same scale and must be set whenever controlOther is on.
                otherThing.transform.localScale = tempScale;
            }
		}
	}

	void ScaleDo() {
		if (!canShow) {
			return;
		}

		if (hintMode == HINTMODE.scale) {
			if (targetScale == startScale) {
                targetScale = startScale+new Vector3(.1f,.1f,0);
			}
			else {
				targetScale = startScale;
			}
		}
		else if (hintMode == HINTMODE.color) {
			if (sr.color == Color.white) {
				sr.color = Color.gray;
			}
			else {
				sr.color = Color.white;
			}
		}
	}

	
}
