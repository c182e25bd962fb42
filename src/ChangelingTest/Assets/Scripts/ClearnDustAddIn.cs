/*
 * Approves deletion only from the numOfDust-th call onward; with 3, the first two calls refuse.
 */
using UnityEngine;

public class ClearnDustAddIn : MonoBehaviour {
    int temp = 0;

    public int numOfDust = 1;

	void Start () {
        temp = 0;
	}
	
	void Update () {

	}

    public bool canDel() {
        temp++;
        if (temp < numOfDust) {
            return false;
        }
        return true;
    }
}
