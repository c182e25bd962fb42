using UnityEngine;

public class FullScreen : MonoBehaviour {
	public bool EnableBanner = true;
}
