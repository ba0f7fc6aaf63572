/*
 * Moves an object between the local position captured in Awake (oldPostion) and offset, using
 * iTween, which calls updateValue each step. In the code, show leaves the object at offset and
 * hide tweens it back to oldPostion. isHide stops a second hide from starting another tween, and
 * OnDisable snaps the object to offset and removes any running tween.
 */
using UnityEngine;
/// <summary>
/// 
/// 显示一个对象弹出来的动画效果。
/// 需要选择弹出的位置
/// 
/// </summary>
public class HKUIShowAnimation : MonoBehaviour {
    //当前显示满足时的位置：
    private Vector3 oldPostion;
    //一开始的位置，隐藏的时侯就会变到这里
    public Vector3 offset = Vector3.zero;
    //播放的时间
    public float AnimationTime = 1;

    //延迟播放的时间
    public float delayTime = 0.5f;

    //默认始终是隐藏的
    private bool isHide = true;

    /// <summary>
    /// Runs before any show call, so the layout position is recorded; ResetOldPosition can replace
    /// it later.
    /// </summary>
    void Awake()
    {
        //获取当前的对象位置信息
        oldPostion = this.gameObject.transform.localPosition;
    }

    /// <summary>
    /// The onupdate target named in the iTween hashes, which receives each interpolated position.
    /// </summary>
    public void updateValue(Vector3 _value)
    {
        this.gameObject.transform.localPosition = _value;
    }

    public void OnDisable()
    {
        // Removing the iTween component stops a tween started before disabling from carrying on
        // after the object is enabled again.
        this.gameObject.transform.localPosition = offset;
        var oldTween = this.GetComponent<iTween>();
        if(oldTween != null)
        {
            DestroyObject(oldTween);
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="isAnimation">是否显示的动画效果，默认没有动画效果立即显示</param>
    public void show(bool isAnimation = false)
    {
        if (isAnimation)
        {
            isHide = false;
            // Snaps to oldPostion first, so the tween always starts there whatever the current
            // position is.
            this.gameObject.transform.localPosition = oldPostion;
            // Waits delayTime, then eases over AnimationTime with easeinoutback, which overshoots
            // both ends slightly.
            iTween.ValueTo(gameObject,
                          iTween.Hash("from", oldPostion, "time",
                          AnimationTime, "delay", delayTime, "to", offset, "onupdate",
                          "updateValue", "easetype", "easeinoutback"));
        }
        else
        {
            isHide = false;
            this.gameObject.transform.localPosition = offset;
        }
        
    }
    /// <summary>
    /// 隐藏动画调用
    /// </summary>
    public bool hide()
    {
        // Repeated hides return false and start no tween.
        if (isHide)
        {
            //已经完全隐藏了，不用走了
            return false;
        }
        else
        {
            isHide = true;
        }
        // Returns true only when a tween actually starts. If the object is already at oldPostion,
        // isHide is still set but nothing moves.
        if (this.gameObject.transform.localPosition != oldPostion)
        {
            iTween.ValueTo(gameObject,
                          iTween.Hash("from", this.gameObject.transform.localPosition, "time",
                          AnimationTime, "delay", 0.1f, "to", oldPostion, "onupdate",
                          "updateValue", "easetype", "easeinoutback"));
            return true;
        }
        return false;

    }

    /// <summary>
    /// 优化动画效果：一下子点出来，快速隐藏
    /// </summary>
    public void reset()
    {
        // Does not change isHide.
        this.gameObject.transform.localPosition = offset;
    }

    public void ResetOldPosition(Vector3 pos)
    {
        oldPostion = pos;
    }
}
