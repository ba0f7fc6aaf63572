/*
 * A chapter entry for a chapter list: RefreshItem stores the unlock state, recolours the name and
 * number labels and swaps the button sprite between a bright and a grey background. Enabling the
 * object starts EventAction, which reads that stored state after a 0.3 second delay, so a
 * RefreshItem call made within that delay still decides whether the event flag flashes. A click
 * plays the select sound and passes the chapter index to the m_checkItem callback when the stored
 * state is not negative.
 */
using System.Collections;
using UnityEngine;

public class HKChapterItem : MonoBehaviour
{
    public UILabel m_chapterNum;
    public UILabel m_chapterName;
    public UISprite m_hasEventFlag;
    public UIButton m_button;
    /// <summary>
    /// Set by RefreshItem; any negative value counts as locked, and only 1 makes the event flag
    /// flash.
    /// </summary>
    private int m_unlockState = 0;

    public int m_chapterIndex;

    public CheckItem m_checkItem;

    /// <summary>
    /// The callback that OnClick calls with this item's chapter index and a fixed zoom time of 0.2.
    /// </summary>
    public delegate void CheckItem(int _index, float _zoomTime = 0.2f);

    void Awake()
    {
        m_button = GetComponent<UIButton>();
    }

    void OnEnable()
    {
        StartCoroutine(EventAction());
    }

    private IEnumerator EventAction()
    {
        // The flag is hidden first, so a locked chapter never shows it, even after an earlier
        // flash left it visible.
        m_hasEventFlag.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        if (m_unlockState == 1)
        {
            m_hasEventFlag.gameObject.SetActive(true);
            // The NGUI TweenAlpha.Begin takes a duration and then a target alpha: this snaps the
            // flag to transparent, then fades it in over one second, out over one second and back
            // in, leaving it visible.
            TweenAlpha.Begin(m_hasEventFlag.gameObject, 0f, 0f);
            TweenAlpha.Begin(m_hasEventFlag.gameObject, 1f, 1f);
            yield return new WaitForSeconds(1f);
            TweenAlpha.Begin(m_hasEventFlag.gameObject, 1f, 0f);
            yield return new WaitForSeconds(1f);
            TweenAlpha.Begin(m_hasEventFlag.gameObject, 1f, 1f);
        }
    }

    public void RefreshItem(int _unlockState)
    {
        m_unlockState = _unlockState;
        string color = string.Empty;
        string newBg = string.Empty;
        // Index 6 always takes the grey branch, whatever the unlock state.
        if (m_unlockState >= 0 && m_chapterIndex != 6)
        {
            //解锁
            color = "L";
            newBg = "UI_Map_ST_shine";
            // The colour tag wraps the current text after any colour tag from an earlier call
            // has been removed.
            m_chapterName.text = "[ffebb6]" + StripColour(m_chapterName.text) + "[-]";
        }
        else
        {
            //未解锁
            color = "G";
            newBg = "UI_Map_ST_grey";
            m_chapterName.text = "[6e6e6e]" + StripColour(m_chapterName.text) + "[-]";
        }
        // The number label gets the "L" or "G" colour code chosen above.
        HKUILableNumberUtil.LatinToLabel(m_chapterIndex, m_chapterNum, color);
        if (m_button != null)
        {
            m_button.normalSprite = newBg;
            // The tween target's sprite is resized to the pixel size of the new background sprite.
            m_button.tweenTarget.GetComponent<UISprite>().MakePixelPerfect();
        }
        else
        {
            HKDebug.Log("按钮找不到。。。什么鬼", "g");
        }
    }

    private static string StripColour(string _text)
    {
        // The loop removes nested tags, and the 11-character minimum is the 8-character opening
        // tag plus "[-]". For "[ffebb6]Forest[-]" (17 characters), Substring(8, 6) gives "Forest".
        while (_text != null && _text.Length >= 11
            && (_text.StartsWith("[ffebb6]") || _text.StartsWith("[6e6e6e]")) && _text.EndsWith("[-]"))
        {
            _text = _text.Substring(8, _text.Length - 11);
        }
        return _text;
    }

    void OnClick()
    {
        HKAudioCommon.playSelected();
        if (m_checkItem != null && m_unlockState >= 0)
        {
            HKAudioCommon.playSelected();
            m_checkItem(m_chapterIndex, 0.2f);
        }
    }

    void OnDisable()
    {
        // Snaps the whole item to alpha 0 with no fade.
        TweenAlpha.Begin(gameObject, 0f, 0f);
    }
}
