/*
 * Keeps audio, dialog and scene-loading helpers behind static methods. Start copies the inspector
 * clip arrays, the home dialog prefab and the AudioSource into static fields. So PlayGood,
 * PlayBad, PauseSound, PlaySound and showHomeDialog work only after a GameManager has started.
 * LoadLevel stores the wanted scene name and opens the Loading scene, where LoadingScript reads
 * nextLevelname and loads that scene.
 */
using UnityEngine;


public class GameManager : MonoBehaviour {
	private static AudioSource myAu;
	public static string myURL = "market://search?q=pub:Sample+Publisher";
	public AudioClip[] backMusic;
	public AudioClip[] Au_good;
	public AudioClip[] Au_bad;

	private static GameObject _HomeDialog;
	private static GameObject _QuitDialog;

	public static string nextLevelname;
	public GameObject WinnerEffect;
	public GameObject QuitDialog;
	public GameObject HomeDialog;

	private static AudioClip[] Au_good_temp;
	private static AudioClip[] Au_bad_temp;
	private static GameObject HomeDialog_temp;
	private static float soundLength;

	public static void LoadLevel (string nameLevel){
		nextLevelname = nameLevel;
		Application.LoadLevel ("Loading");
	}

	public void changeBackGround(int ID){
		// ID indexes backMusic directly and must lie within the array's bounds.
		audio.clip = backMusic[ID];
		audio.Play();
	}

	void Awake(){
	}

	// Use this for initialization
	void Start () {
		myAu = audio;
		Au_bad_temp = Au_bad;
		Au_good_temp = Au_good;
		HomeDialog_temp = HomeDialog;
		HideBanner();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public static void PauseSound(){
		myAu.Pause();
	}

	public static void PlaySound(){
		myAu.Play();
	}

	public static void PlayGood(){
		Debug.Log("GOOD");
		// Integer Random.Range excludes the maximum, so any clip in the array can be picked;
		// soundLength keeps the last clip's length for getSoundLength.
		AudioClip ac = Au_good_temp[Random.Range(0,Au_good_temp.Length)];
		AudioSource.PlayClipAtPoint(ac,Vector3.zero);
		soundLength = ac.length;
	}

	public static void PlayBad(){
		AudioClip ac = Au_bad_temp[Random.Range(0,Au_bad_temp.Length)];
		AudioSource.PlayClipAtPoint(ac,Vector3.zero);
		soundLength = ac.length;
	}
	public static float getSoundLength(){
		return soundLength;
	}

	public static void showHomeDialog(){
		// Only one home dialog exists at a time; once it is destroyed, Unity's null check passes
		// and the next call makes a new one.
		if(_HomeDialog == null){
			_HomeDialog = (GameObject)Instantiate(HomeDialog_temp,HomeDialog_temp.transform.position,HomeDialog_temp.transform.rotation);
		}
	}
	
	public void showQuitDialog(){
		if(_QuitDialog == null){
			_QuitDialog = (GameObject)Instantiate(QuitDialog,QuitDialog.transform.position,QuitDialog.transform.rotation);
		}
	}

	public static void ShowBanner(){
		MyAdsManager.ShowBanner();
	}

	public static void HideBanner(){
		MyAdsManager.HideBanner();
	}

	public static void ShowInterStitial(){
		MyAdsManager.ShowInterStitial();
	}

	void OnDestroy(){

	}
}
