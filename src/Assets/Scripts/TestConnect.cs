using UnityEngine;

public class TestConnect : MonoBehaviour {
	public bool Connected;
	// Use this for initialization
	void Start () {
		Connected = Application.internetReachability != NetworkReachability.NotReachable;
	}
}
