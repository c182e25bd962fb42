/*
 * Shows one of the first five sprites at random and picks a different one on Escape. A click opens
 * the url with the same index, so pics and url are parallel arrays.
 */
using UnityEngine;

public class ImageSlides : MonoBehaviour {
	public Sprite[] pics;
	public string[] url;
	private int index;
	// Use this for initialization
	void Start () {
		index = Random.Range(0,5);
		GetComponent<SpriteRenderer>().sprite = pics[index];
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			// Rerolls until the index differs from the current one.
			while(true){
				int rand = Random.Range(0,5);
				if(rand != index){
					index = rand;
					break;
				}
			}
			GetComponent<SpriteRenderer>().sprite = pics[index];
		}
	}

	void OnMouseDown(){
		Application.OpenURL(url[index]);
	}
}
