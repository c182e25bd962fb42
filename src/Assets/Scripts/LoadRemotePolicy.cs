using UnityEngine;

public class LoadRemotePolicy : MonoBehaviour {
	public int loadTime = 5;
	public int showTime = 2;
	public int caseToUse = 2;
}
