using UnityEngine;

/// <summary>
/// Runs a two-stage door. The first click sets the Animator "stage" to 1, hides the hint and
/// activates nextGame. A later click works only once items has no children: it hides things2Hide,
/// sets stage −1, shows nextButton and nextObject, and locks further clicks. When items empties,
/// Update re-shows the hint once.
/// </summary>
public class Door : MonoBehaviour {
    public GameObject myHint;
    public GameObject items;
    public GameObject nextButton;
    public GameObject nextObject;
    public GameObject nextGame;
    public GameObject[] things2Hide;
    private Animator ani;
    public bool isEnd;
    public GameObject menu1, menu2;
    private TestConnect Connect;
    private bool isOpen;
    private bool isDone;
    private bool isC;
    private bool showEndOnce = true;

    // Use this for initialization
    void Start () {
        // nextGame stays hidden until the door is first opened.
        nextGame.SetActive(false);
        myHint.SetActive(true);
        ani = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
        // isC limits this to once; the hint is inactive here only after the first click hid it.
        if (!isC&& items.transform.childCount<=0 )
        {
            if(!myHint.activeSelf)
            {
                myHint.SetActive(true);
                isC = true;
                
            }
        }
	}

    void OnMouseDown()
    {
        Debug.Log("COCK COCK");
        if (isDone)
            return;
        if(!isOpen)
        {
            ani.SetInteger("stage", 1);
            myHint.SetActive(false);
            isOpen = true;
             nextGame.SetActive(true);
        }
        else
        {
            // Clicking the open door while items still has children does nothing.
            if (items.transform.childCount <= 0)
            {
                Debug.Log("Im close");
                foreach (GameObject g in things2Hide)
                {
                    g.SetActive(false);
                }
                
                ani.SetInteger("stage", -1);
                myHint.SetActive(false);
                nextButton.SetActive(true);
                nextObject.SetActive(true);
                isOpen = false;
                isDone = true;
                if(isEnd)
                {
                    Debug.Log("aaa");
                    // When isEnd is set, the first close looks up TestConnect on "LoadAdsApp". If
                    // Connected, it calls MyAdsManager.HideBanner, clears EnableBanner on the
                    // FullScreen of "CameraP" and shows both menus.
                    if(showEndOnce)
                    {
                        showEndOnce = false;
                        // GameObject.Find needs objects with exactly these names in the scene.
                        Connect = GameObject.Find("LoadAdsApp").GetComponent<TestConnect>();
                        if (Connect.Connected)
                        {
                            MyAdsManager.HideBanner();
                            GameObject.Find("CameraP").GetComponent<FullScreen>().EnableBanner = false;
                            menu1.SetActive(true);
                            menu2.SetActive(true);
                        }
                    }
                }
            }
        }

    }
}
