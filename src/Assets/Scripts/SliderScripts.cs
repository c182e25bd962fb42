/*
 * Shows a random sprite from img, picks another on Escape and opens the matching entry of link on
 * click.
 */
using UnityEngine;

public class SliderScripts : MonoBehaviour {
		public Sprite[] img;
		public string[] link;
		private int index;
	// Use this for initialization
	void Start () {
		makeNewLink();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			makeNewLink();
		}
	}

	void OnMouseDown(){
		Application.OpenURL(link[index]);
	}

	void makeNewLink(){
		int rand;
		do{
			rand = Random.Range(0,img.Length);
		}while(rand == index && img.Length > 1);
		index = rand;
		GetComponent<SpriteRenderer>().sprite = img[index];
	}
}
