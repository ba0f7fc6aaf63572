/*
 * Runs a revive countdown bar: StartRevive shows the object and tweens the sprite width from
 * spriteMaxWidth to 0 over reviveTime seconds, which Start copies into the tween.
 */
using UnityEngine;

public class HKReviveLife : MonoBehaviour
{

    public UISprite spriteTime;
    public int spriteMaxWidth = 233;
    public float reviveTime = 10.0f;

    // Use this for initialization
    void Start() {

        spriteTime.GetComponent<TweenWidth>().duration = reviveTime;
    }

    // Update is called once per frame
    void Update() {

    }

    public void StartRevive()
    {
        gameObject.SetActive(true);
        TweenWidth tw = spriteTime.GetComponent<TweenWidth>();
        tw.from = spriteMaxWidth;
        tw.to = 0;
        tw.enabled = true;
        // Resetting restarts the tween from full width even if it ran before.
        tw.ResetToBeginning();
    }

    public void OnFinished()
    {
        gameObject.SetActive(false);
    }
}
