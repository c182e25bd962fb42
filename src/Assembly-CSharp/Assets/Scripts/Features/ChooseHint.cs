using UnityEngine;

public class ChooseHint : MonoBehaviour {

	int currentLevel;
	public GameObject[] levels;
	public GameObject HintSample;

	// Use this for initialization
	void Start () {
		currentLevel = PlayerPrefs.GetInt ("Level");
		if (currentLevel < 4) {
			Instantiate(HintSample,levels[currentLevel].transform.position,Quaternion.identity);	
				}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
