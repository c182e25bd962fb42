/*
 * Shows the first child as an effect while the object is away from its starting local position,
 * and hides it when the object is back. A "Bound" trigger turns it around.
 */
using UnityEngine;

public class XitGian : MonoBehaviour {

    private GameObject myEffect;
    private Vector3 startPos;
	// Use this for initialization
	void Start () {
        startPos = transform.localPosition;
        myEffect = transform.GetChild(0).gameObject;
        // Requires at least one child, which starts hidden.
        myEffect.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	    // Unity's Vector3 != compares within a tiny tolerance, so near-exact returns count as back
	    // home.
	    if(transform.localPosition != startPos)
        {
            if (!myEffect.activeSelf)
            {
                myEffect.SetActive(true);
            }
        }
        else
        {
            if (myEffect.activeSelf)
            {
                myEffect.SetActive(false);
            }
        }
	}

     void OnMouseDown()
    {
    }
     void OnTriggerEnter2D(Collider2D other)
     {
         if(other.tag == "Bound")
         {
             // Adds 180° to Y on each touch, so two touches restore the facing.
             transform.eulerAngles = transform.eulerAngles + new Vector3(0, 180, 0);
         }
     }
}
