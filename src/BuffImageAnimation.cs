/*
 * Plays a pop-in and float-away effect for a UILabel buff icon. On Start, the label's width and
 * height grow from 20 below their original size back to full size over 0.15 s. The object then
 * rises one unit over a second and destroys itself.
 */
using UnityEngine;

/// <summary>
/// 类名：Buffer ImageAnimation
/// 描述：Buffer图片动态效果
/// </summary>
public class BuffImageAnimation : MonoBehaviour {
    UILabel image;
    void Start() {
        image = GetComponent<UILabel>();
        // iTween reports each tweened value by calling the method named in onupdate on this
        // object, so these strings must match preludeHeightValue and preludeWidthValue.
        iTween.ValueTo(gameObject, iTween.Hash("from", image.height - 20, "to", image.height, "time", 0.15f, "easeType", iTween.EaseType.easeInCirc, "onupdate", "preludeHeightValue"));
        iTween.ValueTo(gameObject, iTween.Hash("from", image.width - 20, "to", image.width, "time", 0.15f, "easeType", iTween.EaseType.easeInCirc, "onupdate", "preludeWidthValue"));
        iTween.MoveBy(gameObject, iTween.Hash("y", 1, "time", 1f, "delay", 0.15f, "easeType", iTween.EaseType.easeInCirc, "oncomplete", "complete", "oncompletetarget", this.gameObject));
    }

    void preludeHeightValue(float value) {
        // The value is truncated to an int, so 47.8 sets the height to 47.
        image.height = (int)value;
    }

    void preludeWidthValue(float value) {
        image.width = (int)value;
    }

    void complete() {
        Destroy(gameObject);
    }
}
