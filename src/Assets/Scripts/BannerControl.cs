using UnityEngine;

public class BannerControl : MonoBehaviour {
	public bool showBanner;
}
