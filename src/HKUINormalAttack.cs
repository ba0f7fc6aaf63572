/*
 * Drives the normal-attack button and tells a tap from a long press. A press records its start
 * time. Update promotes a press held longer than 0.2 s to a long press, which starts a repeating
 * vp_Timer that casts the normal attack every 0.2 s until release cancels it. A release before
 * that point casts once. The press state is static, so all instances share it.
 */
using UnityEngine;
using DG.Tweening;

public class HKUINormalAttack : HKUISkillAttack
{
    public static int defaultSpellId = 1001;

    /// <summary>
    /// Shared by pressDown, which starts the repeating cast, and by click and pressUp, which cancel
    /// it.
    /// </summary>
    public vp_Timer.Handle longPressHandle = new vp_Timer.Handle();

    public static int currentId = defaultSpellId;

    /// <summary>
    /// 0 means no pending press; Update acts only while this is above 0.
    /// </summary>
    private static float pressTime = 0;
    private static bool isPress = false;
    private static bool hasDown = false;
    private static float PressUpdateSpanTime = 0.5f;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(this.gameObject).onPress = press;
    } 
    /// <summary>
    /// 需要延迟0.2秒才会进入长按（0.2秒发起一个积蒸法术的请求）
    /// </summary>
    public override void press(GameObject obj, bool isDown)
    {
        // Here isChangeScale is true while the button is at normal size, the reverse of its
        // meaning in the base class.
        if (isDown)
        {
            pressTime = Time.time;
            hasDown = true;

            if (isChangeScale)
            {
                gameObject.transform.DOScaleX(1.2f, 0.1f);
                gameObject.transform.DOScaleY(1.2f, 0.1f);
                isChangeScale = false;
            }
        }
        else
        {
            if (!isChangeScale)
            {
                isChangeScale = true;
                gameObject.transform.DOScaleX(1f, 0.1f);
                gameObject.transform.DOScaleY(1f, 0.1f);
            }
            // isPress is set only by Update. For example, down at t=1.0 and Update at t=1.25 sees
            // 0.25 > 0.2, so the release calls pressUp; a release at t=1.1 calls click instead.
            if (isPress && hasDown)
            {
                pressUp();
                isPress = false;
                hasDown = false;
            }
            else if(hasDown)
            {
                click();
                pressTime = 0;
                hasDown = false;
            }
        }
    }

    void Update()
    {
        if (pressTime > 0 && Time.time - pressTime > 0.2f)
        {
            pressDown();
            isPress = true;
            // Resetting pressTime makes the long press fire once per hold.
            pressTime = 0;
        }
    }

    private void click()
    {
        HKDebug.Log("点击", "g", "HKDEBUG");
        HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpellByShortKey(HKSpellDefine.SpellShortKey.NormalAttack);

        if (longPressHandle != null)
        {
            longPressHandle.Cancel();
        }
    }

    //检测到长按进入法术焦点模式
    private void pressDown()
    {
        HKDebug.Log("按压下", "g", "HKDEBUG");
        // No initial delay, unlimited repeats (-1) at 0.2 s intervals, tied to longPressHandle so
        // that Cancel stops it.
        vp_Timer.In(0, (a) =>
        {
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.SpellByShortKey(HKSpellDefine.SpellShortKey.NormalAttack);
        }, null, -1, 0.2f, longPressHandle);
    }

    //离开法术焦点模式
    private void pressUp()
    {
        HKDebug.Log("按压起", "g", "HKDEBUG");
        if (longPressHandle != null)
        {
            longPressHandle.Cancel();
        }
    }

    public override HKSpellDefine.SpellShortKey getSkillGroup()
    {
        return HKSpellDefine.SpellShortKey.NormalAttack;
    }
}
