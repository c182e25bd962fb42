/*
 * Lets the player drag an object with the mouse and, on release, slides it back to its stored
 * start position unless onGoal is set. The start position is kept in local space, while dragging
 * works in world space. The collider is disabled during the return and re-enabled when the object
 * arrives. The drop position and bounds captured at release are exposed so other scripts can test
 * where the object landed.
 */
using UnityEngine;

public class Drag : MonoBehaviour 
{
	/// <summary>
	/// While true, dragging does not move the object and Update does not pull it back.
	/// </summary>
	public bool onGoal = false;

	public bool colJustInDrop = false;

	private Vector3 screenPoint;
	private Vector3 offset;
    private Vector3 thingStartPosition;
    private bool onMove = false;
    private bool onTouch = false;
    private Vector3 dropPotision;
    private Bounds dropBounds;
    private int tempSortLayer = 0;

    public float speedMoveBack = 10f;

	// Use this for initialization
	void Start () 
	{
        thingStartPosition = transform.localPosition;
        dropBounds = transform.gameObject.collider2D.bounds;
        dropPotision = transform.position;
	}

    public void setStartPoint(Vector3 x) {
        thingStartPosition = x;
    }

    public bool checkThingInAction() {
        // The object counts as in action once it is more than 2 local units from its start.
        if (Vector3.Distance(transform.localPosition, thingStartPosition) > 2f) {
            return true;
        }
        return false;
    }

    bool checkDestroy() {
        // Within 0.2 units, Update snaps the object to its start, re-enables the collider and ends
        // the return.
        if (Vector3.Distance(transform.localPosition, thingStartPosition) < .2f) {
            return true;
        }
        return false;
    }

	void Update () {
        if (onMove) {
            // MoveTowards covers at most speedMoveBack units per second, so at 10 a 5-unit return
            // takes half a second.
            if (!onGoal) {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, thingStartPosition, speedMoveBack * Time.deltaTime);
            }
            if (checkDestroy()) {
                transform.localPosition = thingStartPosition;
                if (collider2D != null) {
                    collider2D.enabled = true;
                }

                onMove = false;
            }
        }
	}

    public void SelfD() {
        onMove = false;
        onGoal = false;
        transform.localPosition = thingStartPosition;
    }

	void OnMouseDown() 
	{
        if (!collider2D.enabled) {
            return;
        }

      

        if (!enabled) {
            return;
        }

        onTouch = true;
        onMove = false;

       

        // The offset keeps the grabbed point under the cursor instead of jumping the pivot to it.
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        // With colJustInDrop, the collider stays off for the whole drag.
        if (colJustInDrop) {
           
            collider2D.enabled = false;
           
        }
	}

	void OnMouseDrag() 
	{
        if (!enabled) {
            return;
        }

        onTouch = true;

		if (!onGoal) {
            onMove = false;

            Vector3 mouseScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

            Vector3 tmpPos = Camera.main.ScreenToWorldPoint(mouseScreenPoint) + offset;
            transform.position = tmpPos;
		}
        else {
            onMove = false;
        }
	}

	void OnMouseUp()
	{
        // The drop point is recorded before the enabled check, so it is updated even while the
        // component is disabled.
        dropPotision = transform.position;

        if (!enabled) {
            return;
        }

        dropBounds = transform.gameObject.collider2D.bounds;

        if (collider2D != null) {
            collider2D.enabled = false;
        }

        // The collider is switched back on for 0.1 s so trigger checks at the drop spot can see
        // it. EndWait then turns it off and starts the return.
        if (colJustInDrop) {
            Invoke("EndWait", .1f);
            if (collider2D != null) {
                collider2D.enabled = true;
            }
        }
        else {
            onTouch = false;
            onMove = true;
        }
	}

    void EndWait() {
        if (collider2D != null) {
            collider2D.enabled = false;
        }
        onTouch = false;
        onMove = true;
    }

    public bool isOnTouch() {
        return onTouch;
    }

    public Bounds getDropBounds() {
        return dropBounds;
    }

    public Vector3 getDropPotision() {
        return dropPotision;
    }

    /// <summary>
    /// Reset goes back to the stored start and clears all flags. ReUpdate instead makes the current
    /// position the new start.
    /// </summary>
    public void Reset() {
        transform.localPosition = thingStartPosition;
        onGoal = false;
        onTouch = false;
        onMove = false;
    }

    public void ReUpdate() {
        thingStartPosition = transform.localPosition;
        onGoal = false;
        onTouch = false;
        onMove = false;
    }

    public void UpdateStartPos(Vector3 trans) {
        thingStartPosition = trans;
        Debug.Log("i'm UPDATE:" + thingStartPosition);
    }

    /// <summary>
    /// Shifts the sorting order of this renderer and its direct children only, not deeper
    /// descendants.
    /// </summary>
    public void UpdateLayer(int u) {
        if (renderer != null) {
            renderer.sortingOrder += u;
        }

        foreach (Transform t in transform) {
            if (t.renderer != null) {
                t.renderer.sortingOrder += u;
            }
        }
    }

    public Vector3 getStartPos() {
        return thingStartPosition;
    }
}
