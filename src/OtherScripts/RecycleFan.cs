using UnityEngine;

/// <summary>
/// While fanAni is enabled, the collider is off and the object shakes with a ping-pong iTween named
/// "shake". Once the animator is disabled, the collider comes back and the named shake is stopped.
/// </summary>
public class RecycleFan : MonoBehaviour {
    public Animator fanAni;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (fanAni.enabled)
        {
            collider2D.enabled = false;
           // The "shake" name is what StopByName uses to end this tween.
           iTween.ShakePosition(gameObject, iTween.Hash("name", "shake", "amount", new Vector3(.01f, .01f, 0), "time", 3, "loop", iTween.LoopType.pingPong));
        }
        else
        {
            collider2D.enabled = true;
            iTween.StopByName(gameObject,"shake");
        }
	}

}
