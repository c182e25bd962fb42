/*
 * Runs the loading screen between scenes and may show an interstitial ad before loading the scene
 * named in GameManager.nextLevelname. Start reads loadTime, showTime and caseToUse from
 * LoadRemotePolicy on the LoadAdsApp object, then picks one of three flows; any other case value
 * does nothing. InvokeRepeating counts seconds into timeSpend, and CancelInvoke stops the count
 * once a scene load or an ad begins.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour {
	private GameObject canvasPause;

	private int loadTime = 5;
	private int showTime = 2;
	private int caseToUse = 2;

	private int timeSpend = -1;
	// Use this for initialization
	void Start () {
		MyAdsManager.HideBanner();

		loadTime = GameObject.Find("LoadAdsApp").GetComponent<LoadRemotePolicy>().loadTime;
		showTime = GameObject.Find("LoadAdsApp").GetComponent<LoadRemotePolicy>().showTime;
		caseToUse = GameObject.Find("LoadAdsApp").GetComponent<LoadRemotePolicy>().caseToUse;

		GameObject.Find("LoadingFront").GetComponent<Animator>().enabled = false;
		
		switch(caseToUse){
			case 1:
				// Case 1 starts at 0 because its first tick comes after one second, so the scene
				// loads after loadTime ticks.
				timeSpend = 0;
				docase1();
				break;
			case 2:
				// Starts at -1 because docase2 calls doLoadingCount once straight away, which
				// brings it to 0 before the one-second ticks begin.
				timeSpend = -1;
				docase2();
				break;
			case 3:
				timeSpend = -1;
				docase3();
				break;
		}
	}

	void loadingCase(){
		timeSpend ++;
		Debug.Log("timer "+timeSpend);
		if(timeSpend >= loadTime){
			CancelInvoke();
			Next();
		}
	}
	public void startCaseone(){
		canvasPause.SetActive(true);

								// Animator speed falls as loadTime grows: loadTime 5 gives 0.4,
								// and loadTime 2 gives 1.
								float animationShow = 2f/loadTime;
								Debug.Log("animationShow "+animationShow);
		GameObject.Find("LoadingFront").GetComponent<Animator>().speed	= animationShow;

		GameObject.Find("LoadingFront").GetComponent<Animator>().enabled = true;
		
		InvokeRepeating("loadingCase",1,1);
	}
	void docase1(){
		canvasPause = GameObject.Find("Canvas");
		canvasPause.SetActive(false);
		// Ads are offered only while fewer than 4 have been shown; when one is loaded, the loading
		// animation starts 0.5 seconds after the ad is requested.
		if(MyAdsManager.GetNumAdsShow()<4){
			Debug.Log("MyAdsManager.interstitial.IsLoaded()  "+MyAdsManager.interstitial.IsLoaded());
			if(MyAdsManager.interstitial.IsLoaded()){
				Invoke("startCaseone",0.5f);
				MyAdsManager.ShowInterStitial();
			}else{
				startCaseone();
			}
		}else{
						startCaseone();
		}
	}

	void docase2(){

		float animationShow = 2f/loadTime;
		GameObject.Find("LoadingFront").GetComponent<Animator>().speed	= animationShow;
		GameObject.Find("LoadingFront").GetComponent<Animator>().enabled = true;

		doLoadingCount();

		if(loadTime == 0){
			if(MyAdsManager.GetNumAdsShow()<4){
				if(MyAdsManager.interstitial.IsLoaded()){
					CancelInvoke();
					MyAdsManager.ShowInterStitial();
				}else{
					Next();
				}
			}else{
				Next();
			}
		}else{
			InvokeRepeating("doLoadingCount",1,1);
		}
	}

	void docase3(){
		
		GameObject.Find("Canvas").SetActive(false);
		if(MyAdsManager.GetNumAdsShow()<4){
			if(MyAdsManager.interstitial.IsLoaded()){
				MyAdsManager.ShowInterStitial();
			}else{

			}
		}else{

		}
		// Case 3 loads the next scene straight away, whether or not an ad was shown.
		Next();
	}

	void ShowInterStitial(){
		if(MyAdsManager.GetNumAdsShow()<4 && MyAdsManager.interstitial.IsLoaded()){
			CancelInvoke();
			// Loads the next scene before showing the ad.
			Next();
			MyAdsManager.ShowInterStitial();
		}
	}
	// Update is called once per frame
	void Update () {
		
	}

		void doLoadingCount(){
			timeSpend ++;
			if(timeSpend>=loadTime){
				Debug.Log("Done Loading");
				CancelInvoke();
				Next();
			}
			// Example with loadTime 5 and showTime 2: the ticks bring timeSpend to 2 after two
			// seconds, and an ad is tried. If no ad is allowed or loaded, counting goes on and the
			// scene loads at 5.
			if(timeSpend>=showTime){
				ShowInterStitial();
			}
		}

	public void Next(){
		Application.LoadLevel(GameManager.nextLevelname);
	}

	void OnDestroy(){
		
	}
}
