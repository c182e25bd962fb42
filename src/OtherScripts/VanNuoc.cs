using UnityEngine;

/// <summary>
/// Hides nextItem and plays any attached AudioSource at start. The first click rotates the object
/// to 60° about Z over 1 second, hides water, shows nextItem and stops the audio. isDone makes the
/// click act only once; water must be assigned, while nextItem is optional.
/// </summary>
public class VanNuoc : MonoBehaviour {

    public GameObject water,nextItem;
    private bool isDone;
	// Use this for initialization
	void Start () {
        if(nextItem!=null)
            nextItem.SetActive(false);
        isDone = false;
        if (audio != null)
        {
            audio.Play();
        }
	}
	
	// Update is called once per frame
	void Update () {	}

    void OnMouseDown()
    {
        if (!isDone)
        {
            isDone = true;
            iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 60), "time", 1));
            water.SetActive(false);
            if (nextItem != null)
                nextItem.SetActive(true);
            if (audio != null)
                audio.Stop();
        }
    }
}
