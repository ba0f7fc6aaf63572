/*
 * Maps the hero's current HP fraction to a blood-overlay breathing effect. Start caches the hero's
 * data and ShowPingPongEffect fetches it itself if that has not happened yet. Each call picks a
 * band from the HP ratio and reconfigures the alpha tween only when the band differs from
 * breath_rate. OnDisable resets that marker, so the next call applies its band again.
 */
using UnityEngine;

public class HKAnemiaLayer : MonoBehaviour
{
    public UISprite bloodSp;
    public TweenAlpha tween;
    float HpDev = 0.0f;
    HKSpriteData heroData;
    public float rate1;
    public float rate3;
    public float rate5;
    public int breath_rate = 0;
    void Start()
    {
        heroData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
    }

    void OnDisable()
    {
        breath_rate = -1;
        tween.enabled = false;
    }

    public void ShowPingPongEffect()
    {
        if (heroData == null)
        {
            heroData = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data;
        }
        // Both values are truncated to int before a float division, e.g. hp 25 and hp_max 100 give
        // 0.25, which lands in the 0.3 band with rate3. Above 0.5 no branch matches, so the tween
        // keeps whatever state it had.
        HpDev = (float)(int)heroData.hp / (int)heroData.hp_max;
        if (HpDev == 0)
        {
            if (breath_rate != 0)
            {
                // At zero HP the overlay is held fully opaque with no pulsing.
                breath_rate = 0;
                bloodSp.alpha = 1;
                tween.enabled = false;
            }
        }
        else if (HpDev <= 0.1f)
        {
            if (breath_rate != 1)
            {
                breath_rate = 1;
                tween.enabled = true;
                tween.duration = rate1;
            }
        }
        else if (HpDev <= 0.3f)
        {
            if (breath_rate != 3)
            {
                breath_rate = 3;
                tween.enabled = true;
                tween.duration = rate3;
            }
        }
        else if (HpDev <= 0.5f)
        {
            if (breath_rate != 5)
            {
                breath_rate = 5;
                tween.enabled = true;
                tween.duration = rate5;
            }
        }
    }
}
