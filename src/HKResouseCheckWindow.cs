/*
 * Drives the startup screen: depending on the asset server agent, it either starts the default
 * scene resource check at once or first plays an intro CG. On Android the CG plays through the
 * platform full-screen player and the check starts afterwards. Elsewhere a CG manager prefab is
 * loaded and Update watches touches so the player can skip. A skip and the end of the media both
 * go through CGUnLoad, which releases the player, stops input polling and starts the resource
 * check.
 */
using System.Collections;
using System.Diagnostics;
using DG.Tweening;
using UnityEngine;

public class HKResouseCheckWindow : HKUIWindowBase
{
    private bool isUpdate = false;
    public GameObject mWindow;

    public UIProgressBar progressbar;
    public UILabel lable;

    public ParticleSystem mParticle;
    public TweenAlpha[] LogoTextures;
    public UITexture LordingWindow;
    public UISprite LogoWindow;
    public UISprite BlackShader;

    private string CGShowState = "Hidden";
    private bool isShowCG = true;
    private string CGName = "SS_CG.m4v";


    public UILabel mediaTipsLable;
    private bool isShowTipsLable = false;
    private float mDeTime = 3;
	public float cgDuration = 0;

	public override void  OnOpen()
    {
		
		lable.text = string.Empty;
        mediaTipsLable.text = "点击任意位置跳过";
        mediaTipsLable.gameObject.SetActive(false);
        mWindow.SetActive(false);

        // This agent skips both the CG and the logo steps.
        if (AssetServerConfig.CurAgent == AssetServerAgent.ASSETSERVER_GALRINEX)
        {
            BlackShader.gameObject.SetActive(false);
            mWindow.SetActive(true);
            HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().Init();
        }
        else
        {
            ToLogo3();
        }
    }

    private void SetCGOver()
    {

        HKDebug.Log("跳过CG", "g", "HKDEBUG");
        CGUnLoad();
    }
    private void CGOnEnd()
    {
        HKToolsUtil.GaeaStageEvent("CG-End");
        CGUnLoad();
    }
    private void CGUnLoad()
    {
        HKSingletonMonoBehaviour<HKCGMaager>.GetInstance().scrMedia.UnLoad();
        HKSingletonMonoBehaviour<HKCGMaager>.GetInstance().DesCGUManager();
        // Stops Update polling so no further touch can trigger a second unload.
        isUpdate = false;
        mediaTipsLable.gameObject.SetActive(false);
        mWindow.SetActive(true);
        HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().Init();
    }

    IEnumerator PalyCG()
    {
        Stopwatch sw = new Stopwatch();
        sw.Start();

        mWindow.SetActive(false);
        BlackShader.gameObject.SetActive(false);
        bool isFirstShowCG = false;
        // The first run stores Hidden so that later runs read it back, and only the first run can
        // report the CG-End stage event on Android.
        if (PlayerPrefs.HasKey("CGShowState"))
        {
            CGShowState = PlayerPrefs.GetString("CGShowState");
        }
        else
        {
            PlayerPrefs.SetString("CGShowState", FullScreenMovieControlMode.Hidden.ToString());
            isFirstShowCG = true;
        }
        HKDebug.Log("当前CG状态：" + CGShowState, "g", "HKDEBUG");
        //真机播放系统CG
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android this call returns once the movie finishes or is cancelled by input, so
            // the window and the resource check start after it.
            Handheld.PlayFullScreenMovie(CGName, Color.black, FullScreenMovieControlMode.CancelOnInput);
            mWindow.SetActive(true);
            HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().Init();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            sw.Stop();
            // Less than 65 seconds of elapsed time is logged as a skip; a longer time counts as
            // watched and sends CG-End, but only on the first run.
            if (sw.Elapsed.TotalSeconds < 65)
            {
                UnityEngine.Debug.Log("跳过CG播放了 second = " + sw.Elapsed.TotalSeconds);
            }
            else if (isFirstShowCG)
            {
                UnityEngine.Debug.Log("系统调用CG播放方法，播放CG结束 second = " + sw.Elapsed.TotalSeconds);
                HKToolsUtil.GaeaStageEvent("CG-End");
            }
        }
        else
        {           
            HKResLoad.GetInstance().Load("SytelixCGManager", true, AssetBundleType.Prefab);

			// CGOnEnd runs when playback finishes, and isUpdate lets Update poll for skip touches
			// in the meantime.
			HKSingletonMonoBehaviour<HKCGMaager>.GetInstance().scrMedia.OnEnd += CGOnEnd;
            isUpdate = true;
        }
    }
 
    /// <summary>
    /// Two-tap skip: the first ended touch shows the tip for 3 seconds and returns, so it cannot
    /// also count as the second tap, and a later ended touch skips only once mDeTime is below 2.5.
    /// For example, taps at 0 s and 1 s (mDeTime 2.0) skip, while a second tap at 0.3 s (mDeTime
    /// 2.7) is ignored. After 3 s the tip hides and the next tap starts over.
    /// </summary>
    void DoubleClickClose()
    {
        if (Input.touchCount > 0 && !isShowTipsLable)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                isShowTipsLable = true;
                mDeTime = 3;
                mediaTipsLable.gameObject.SetActive(true);
                return;
            }
        }

        if (isShowTipsLable && mDeTime > 0)
        {
            mDeTime -= Time.deltaTime;
            if (mDeTime < 0)
            {
                isShowTipsLable = false;
                mediaTipsLable.gameObject.SetActive(false);
            }
            if (mDeTime < 2.5 && Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    SetCGOver();
                }
            }
        }
    }

    private void Update()
    {   
        if (!isUpdate)
        {
            return;
        }
        // With CancelOnInput any single ended touch skips; any other stored state needs the
        // two-tap gesture.
        if (CGShowState == FullScreenMovieControlMode.CancelOnInput.ToString())
        {
            if (Input.touchCount > 0)
            {
                //someBody touch you need jump out CG
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    SetCGOver();
                }
            }
        }
        else
        {
            DoubleClickClose();
        }

    }
    public void ToLogo3()
    {
        //隐藏帧动画
        LogoWindow.gameObject.SetActive(false);
        //隐藏黑色遮罩
        if (!isShowCG)
        {
            BlackShader.gameObject.SetActive(false);
            mWindow.SetActive(true);
            HKSingletonMonoBehaviour<HKDefaultSceneResCheck>.GetInstance().Init();
        }
        else
        {
            HKSingletonMonoBehaviour<HKApplicationEvent>.GetInstance().setDesignContentScale();
            StartCoroutine("PalyCG");
        }
    }

    public void ToLogo2()
    {
        LogoTextures[1].PlayForward();
    }

}
