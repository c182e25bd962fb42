/*
 * Keeps three fish children alive and counts kills through the static num, which FishController
 * increments. Each frame below 50 kills, it spawns at most one random ghost prefab at a random
 * start point. At 50 kills, it destroys all children and spawns winEffect at nextThing2Active
 * before activating it, once. A sound repeats every 4 seconds after a 3-second delay until then.
 */
using UnityEngine;

public class GhostGamePlay : MonoBehaviour {
    public GameObject[] ghost;
    public Transform[] startPos;
    public GameObject Bum;
    public GameObject nextThing2Active;
    [HideInInspector]
    public static int num = 0;
    public GameObject winEffect;
    public AudioClip ghost_sound;
    private bool isDone;
	// Use this for initialization
	void Start () {
        // num is static, so it is reset here; otherwise a previous run's kills would carry over.
        num = 0; isDone = false;
        InvokeRepeating("PlaySound", 3,4);
	}
	
	// Update is called once per frame
	void Update () {
        if (num>=50)
        {
            if (!isDone)
            {
                foreach (Transform child in transform)
                {
                    Destroy(child.gameObject);
                }
                isDone = true;
                Instantiate(winEffect, nextThing2Active.transform.position, Quaternion.identity);
                nextThing2Active.SetActive(true);
            }
            return;
        }

        // Spawning one per frame refills the three slots over up to three frames.
        if(transform.childCount <3)
        {
            GameObject a = (GameObject)Instantiate(ghost[Random.Range(0, ghost.Length)], startPos[Random.Range(0, startPos.Length)].position, Quaternion.identity);
            // Every ghost prefab must carry a FishController.
            a.GetComponent<FishController>().DiePrefab = Bum;
            a.transform.parent = transform;
        }
	}

    void PlaySound()
    {
        if (!isDone)
            AudioSource.PlayClipAtPoint(ghost_sound, Vector3.zero);
    }
}
