using UnityEngine;

public class TouchableObject : MonoBehaviour
{
	public bool delColliderAfterTouch;
	public bool delObjectAfterTouch;
	public bool changeSpriteAfterTouch;
	public Sprite newSprite;

	public bool playSoundOnTouch;
	public AudioClip soundOnTouch;


	SpriteRenderer sr;

	// Use this for initialization
	void Start ()
	{
		sr = GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}


	void OnMouseDown()
	{
		if (playSoundOnTouch)
		{
			// Plays at the world origin rather than at this object's position.
			AudioSource.PlayClipAtPoint (soundOnTouch, Vector3.zero);
		}

		if (changeSpriteAfterTouch)
		{
			sr.sprite = newSprite;
		}

		if (delColliderAfterTouch)
		{
			// With the collider disabled, further clicks no longer reach OnMouseDown.
			collider2D.enabled = false;
		}

		if (delObjectAfterTouch)
		{
			// Destruction comes last so the earlier steps still run, and the sound keeps playing
			// because PlayClipAtPoint uses its own temporary object.
			Destroy (gameObject);
		}

	}
}
