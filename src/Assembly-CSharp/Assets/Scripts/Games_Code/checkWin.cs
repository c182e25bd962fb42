using UnityEngine;

public class checkWin : MonoBehaviour {
public GameObject effectWin;
	public GameObject NextBtn;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Every child is gone, so spawn three effects at integer positions from -3 to 2, then remove
	// this component so it runs once.
	if (transform.childCount <= 0) {
						for(int i=0;i<3;i++){
								Instantiate(effectWin,new Vector3(Random.Range(-3,3),Random.Range(-3,3),0),Quaternion.identity);	
						}
						NextBtn.SetActive(true);
						Destroy(this);
			
					}
	}
}
