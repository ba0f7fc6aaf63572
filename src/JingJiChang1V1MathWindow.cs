/*
 * Runs the 1v1 arena matching screen. OnOpen hides the arena menu window, parks the reveal panel
 * at x 900, fills the player's own labels and starts a coroutine that counts elapsed seconds. When
 * findOtherPlayer gets an opponent, it fills the other labels and schedules the reveal: the panel
 * slides in, the fight image scales down into place, and an effect and a sound play. The reveal
 * also sets isPlayAnimation, which ends the counter. closeWindow closes this window and shows the
 * arena menu again.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
/// <summary>
/// 角色亮相
/// </summary>
public class JingJiChang1V1MathWindow : HKUIWindowBase
{
    /// <summary>
    /// 匹配持续时间
    /// </summary>
    public static float MathTime = 100.0f;

    public UILabel roleName1;
    public UILabel rolePower1;
    public UILabel roleLevel1;

    public UILabel roleName2;
    public UILabel rolePower2;
    public UILabel roleLevel2;

    public UISprite uiFightImg;

    public GameObject mathRoleAnimation;
    public GameObject fightFx;
    public UILabel surplusTime;

    /// <summary>
    /// Set when the reveal starts; the counter coroutine checks it each frame and stops once it is
    /// true.
    /// </summary>
    private bool isPlayAnimation;

    /// <summary>
    /// Holds the elapsed seconds, updated by the counter each frame.
    /// </summary>
    private float Surplus = 0;

    public override void OnOpen()
    {
        base.OnOpen();

        GameObject objBackWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance()
            .GetWindow(HKUIDefine.WindowType.JingJiChangWindow);
        if (objBackWindow != null && objBackWindow.activeSelf)
        {
            objBackWindow.SetActive(false);
        }

        uiFightImg.gameObject.SetActive(false);

        // Parks the panel at x 900 so the reveal tween can slide it to x 0.
        Vector3 vec = mathRoleAnimation.gameObject.transform.localPosition;
        vec.x = 900;
        mathRoleAnimation.gameObject.transform.localPosition = vec;

        startMathRole();

        RefreshShow();
    }

    public void RefreshShow()
    {

    }
    //匹配计时器
    private IEnumerator countDown()
    {
        // Counts up from zero and shows whole seconds, so 2.6 seconds shows 3. It ends after
        // MathTime seconds or as soon as the reveal starts, and yield return 0 waits one frame per
        // step.
        float timer = 0;
        while (timer < MathTime)
        {
            timer += Time.deltaTime;

            Surplus = timer;
            surplusTime.text = Mathf.RoundToInt(timer) + (string.Empty);

            //已经有角色亮相，关闭计时器
            if (isPlayAnimation)
            {
                yield break;
            }

            yield return 0;
        }
    }

    public void startMathRole()
    {
        // Reset before the coroutine starts so that a true left from an earlier match does not
        // stop the new counter at once.
        isPlayAnimation = false;
        setHeroSelfData(HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero);
        System.Random random = new System.Random();
        StartCoroutine(countDown());
    }

    /// <summary>
    /// 设置自己的数据
    /// </summary>
    public void setHeroSelfData(HKHeroL hero)
    {
        roleName2.text = hero.Data.m_name_i18n;
        rolePower2.text = hero.Data.power + (string.Empty);
        roleLevel2.text = "[5e7479]Lv.[-][77e8ef]" + hero.Data.level + "[-]";

        roleName1.text = string.Empty;
        rolePower1.text = string.Empty;
        roleLevel1.text = string.Empty;
    }

    /// <summary>
    /// randomValue is a delay in seconds, and the reveal begins two seconds before it; for example,
    /// 5 starts it after 3 seconds. The method returns randomValue unchanged.
    /// </summary>
    public float findOtherPlayer(string name, int power, int randomValue, short level)
    {
        mathRoleAnimation.SetActive(true);
        roleName1.text = name;
        rolePower1.text = power + (string.Empty);
        roleLevel1.text = "[5e7479]Lv.[-][77e8ef]" + level + "[-]";

        //开始匹配，有一个随机时间点展示匹配结果
        vp_Timer.In(randomValue - 2, () =>
        {
            isPlayAnimation = true;
            mathRoleAnimation.gameObject.transform.DOLocalMoveX(0, 0.5f).SetEase(Ease.OutQuart).OnComplete(() =>

            {
                // Once the slide ends, the fight image appears at three times its size and shrinks
                // to normal over half a second.
                uiFightImg.gameObject.transform.localScale = new Vector3(3, 3, 3);
                uiFightImg.gameObject.SetActive(true);

                uiFightImg.gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.5f)
                .SetEase(Ease.OutQuart);


                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().
                PlayUIEffect(fightFx.GetComponent<ParticleSystem>(), false);

                HKSingletonMonoBehaviour<HKUIManager>.GetInstance().
                PlayUIEffect(fightFx.GetComponent<ParticleSystem>(), true);

                HKAudio.Play("Sound_UI_PVP_MatchingSuc", 1);

            });
        });
        return randomValue;
    }

    public void closeWindow()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(
        HKUIDefine.WindowType.JingJiChang1V1MathWindow);

        GameObject objBackWindow = HKSingletonMonoBehaviour<HKUIManager>.GetInstance()
            .GetWindow(HKUIDefine.WindowType.JingJiChangWindow);
        // Shows the arena menu again, the window that OnOpen hid.
        if (!objBackWindow.activeSelf)
        {
            objBackWindow.SetActive(true);
        }
    }
}
