/*
 * Login screen that first runs a resource version check and then shows the account and password
 * panel. Start hooks the login button, publishes this window as the static instance and as
 * HKUIManager.callParam, then creates and starts the version check. Update polls its stepFlag
 * every frame to switch between the progress window and the login panel. Clicking the button sends
 * an account login request with the two label texts.
 */
using UnityEngine;

public class LoginWindow : HKUIWindowBase {

    public static LoginWindow instance;

    public GameObject loWindow;
    public UISprite button;

    public UILabel id;
    public UILabel pwd;


    HKResouseVersionCheck versionCheck;

    public GameObject rescouseWindow;

    public GameObject progress;

    /// <summary>
    /// Stays 0 until the progress window has been shown once.
    /// </summary>
    int rescouseWindowShown;
    void Start()
    {
        UIEventListener.Get(button.gameObject).onClick += onClick;

        instance = this;

        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().callParam = this;

        versionCheck = new HKResouseVersionCheck();

        versionCheck.Start();
    }

    public void init()
    {

    }
	// Update is called once per frame
	void Update () 
    {
        // stepFlag 1 means resources are downloading. The progress window opens once, guarded by
        // rescouseWindowShown, and the login panel is shown when progress reaches 100. stepFlag 2 goes straight
        // to login.
        if (versionCheck.stepFlag == 1)
        {
            if (instance == null)
            {
                return;
            }

            if (rescouseWindowShown == 0)
            {
                rescouseWindowShown = 1;

                showRescouseWindow();
            }

            versionCheck.Update();

            float process = versionCheck.loadingProcess();

            if (process >= 100)
            {
                showlogWindow();
            }

            // Receives the raw loadingProcess value, the same one compared with 100 above.
            // setProgress ignores calls once showlogWindow has hidden the resource window.
            instance.setProgress(versionCheck.loadingProcess());
        }
        else if (versionCheck.stepFlag == 2)
        {
            showlogWindow();
        }
	}


    public void showlogWindow()
    {
        loWindow.SetActive(true);
        rescouseWindow.SetActive(false);
    }

    public void showRescouseWindow()
    {
        loWindow.SetActive(false);
        rescouseWindow.SetActive(true);
    }


    public void setProgress(float v)
    {
        if (rescouseWindow.activeSelf == false)
        {
            return;
        }
        UISlider slider = progress.GetComponent<UISlider>();

        slider.value = v;
    }

    public void onClick(GameObject obj)
    {
        //login begin.

        HKDebug.Log("click", "g", "HKDEBUG");

        HKRequestManager.getInstance().reqLoginAccount(id.text, pwd.text);

        HKSingletonMonoBehaviour<HKSDKUtils>.GetInstance().GaeaDataSDKAutoEvent(string.Empty);
    }


}
