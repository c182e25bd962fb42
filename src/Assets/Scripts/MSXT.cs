using UnityEngine;

/// <summary>
/// Keeps its own collider disabled until it has at least numChildMustHad children and every object
/// in thingsMustActive is active; then it enables the collider once. After that, touching the
/// DragItemToTarget's target removes the ColliderHint and sets the scale to 0.6.
/// </summary>
public class MSXT : MonoBehaviour {

    public int numChildMustHad;
    public GameObject[] thingsMustActive;
    private bool isDone;
    private ColliderHint hint;
    private DragItemToTarget dragItem;
    private Collider2D target;
    private int step;
	// Use this for initialization
	void Start () {
        isDone = false;
        collider2D.enabled = false;
        hint = GetComponent<ColliderHint>();
        dragItem = GetComponent<DragItemToTarget>();
        // Start needs a DragItemToTarget on the same object, since its target is cached here.
        target = dragItem.target;
	}
	
	// Update is called once per frame
	void Update () {
        if (!isDone)
        {
            if (checkDone())
            {
                isDone = true;
                collider2D.enabled = true;
            }
        }
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other == target)
        {
            Destroy(hint);
             transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        }
        
    }

    bool checkDone()
    {
        // With an empty thingsMustActive, the child count alone decides.
        if (transform.childCount >= numChildMustHad)
        {
            foreach(GameObject t in thingsMustActive)
            {
                if (!t.activeSelf)
                    return false;
            }
            return true;
        }
        else
            return false;
    }
}
