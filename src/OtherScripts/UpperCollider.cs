using UnityEngine;

/// <summary>
/// Disables every child's collider at start. Each frame it enables the collider of the child with
/// the highest world Y, so items become clickable top-down as higher ones are removed. Colliders
/// stay enabled once set.
/// </summary>
public class UpperCollider : MonoBehaviour {
    private Transform temp;
	// Use this for initialization
	void Start () {
        foreach(Transform child in transform)
        {
            // Every child must have a Collider2D.
            child.collider2D.enabled = false;
        }
 	}
	
	// Update is called once per frame
	void Update () {
        if (transform.childCount <= 0)
            return;
        Transform maxChild = getMax();
        if (!maxChild.collider2D.enabled)
        {
            maxChild.collider2D.enabled = true;
        }
	}

    Transform getMax()
    {
        if (transform.childCount <= 0)
            return null;
        if (transform.childCount == 1)
        {
            return transform.GetChild(0);
        }
        float max;
        max = transform.GetChild(0).position.y;
        temp = transform.GetChild(0);
        foreach(Transform child in transform)
        {
            float p = child.position.y;
            // A strict comparison means that on equal heights the earliest child keeps the slot.
            if(max < p)
            {
                max = p;
                temp = child;
            }
        }
        return temp;
    }
}
