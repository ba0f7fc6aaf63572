/*
 * A persistent singleton overlay for tutorial guidance, made of a mask, a text bubble, a particle
 * highlight, a slide finger and a joystick arrow. Awake registers the static instance, keeps it
 * across scene loads and hides the mask, finger and arrow. Start wires the cancel button to
 * broadcast event 1112. Callers place the highlight with SetTipPosition and the bubble with
 * ShowFontTips or ShowJoyStickFingerTip. ShowOrHideTips later hides the effect and whichever
 * object SetTipPosition remembered in m_tipType2. CloseLayer hides all the parts at once.
 */
using System;
using UnityEngine;

public class HKGuidePopUpManager : MonoBehaviour
{
    public static  HKGuidePopUpManager instance;
    public GameObject m_maskObject;
    public GameObject m_fontTipObject;
    public UILabel m_fontTipLabel;
    public UISprite m_fontBackSprite;
    public ParticleSystem m_tipEffect;
    public UISprite m_fontTipFrameEffect;
    public GameObject mfinger_slide;
    public Camera m_uiCamera;
    public HKJoyStickFinger m_joyStickFinger;
    public UIButton m_cancleGuideButton;

    /// <summary>
    ///  copy 备份引导 tip2 
    /// </summary>
    [HideInInspector]
    public GameObject m_tipType2;

    void Awake()
    {
        // A later Awake on another copy overwrites this static reference, and the earlier object
        // stays alive because of DontDestroyOnLoad.
        instance = this;
        DontDestroyOnLoad(this.gameObject);

        m_maskObject.SetActive(false);
        mfinger_slide.SetActive(false);
        ShowOrHideJoyTip(false);
    }

    void Start()
    {
        EventDelegate.Add(m_cancleGuideButton.onClick,new EventDelegate.Callback(CancleGuide));
    }

    /// <summary>
    ///  manager 取消引导事件
    /// </summary>
    void CancleGuide()
    {
        // Broadcasts event id 1112 with no payload; whatever listens for that id performs the
        // cancel.
        HKEventSystem.getInstance().broadcastEvent(1112,null);
    }

    public static HKGuidePopUpManager GetInstance()
    {
        // Unity's overloaded null check makes this return null after the object has been
        // destroyed.
        if (instance != null)
        {
            return instance;
        }
        return null;
    }

    public void ShowOrHideMask(bool _showOrHide, int _panelDepth = -2)
    {
        // The mask object must carry a UIPanel. Its depth is set even when hiding, and defaults to
        // -2.
        m_maskObject.SetActive(_showOrHide);
        //设置深度
        UIPanel panel = m_maskObject.GetComponent<UIPanel>();
        // Fetched with GetComponent on every call rather than cached.
        panel.depth = _panelDepth;
    }

    public void ShowOrHideJoyTip(bool _showOrHide)
    {
        m_joyStickFinger.gameObject.SetActive(_showOrHide);
    }

    public void ShowOrHideFontTip(bool _showOrHide)
    {
        m_fontTipObject.SetActive(_showOrHide);
    }

    public void ShowOrHideTips(bool _showOrHide)
    {
        //特效的控制
        PlayerEffest(_showOrHide);


        if (!_showOrHide)
        {
            if (m_tipType2 != null)
            {
                m_tipType2.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 显示摇杆文字提示
    /// </summary>
    public void ShowJoyStickFingerTip(string _fontTipAnchor,string _fontTip = null)
    {
        // The bubble anchor is 400 right and 300 up from the arrow in the parent's local space,
        // converted to a world position.
        Vector3 uiPos = m_joyStickFinger.transform.parent.TransformPoint(m_joyStickFinger.transform.localPosition + new Vector3(400,300,0));
        ShowFontTips(1,2,uiPos,_fontTipAnchor, Vector3.zero,_fontTip);
    }

    /// <summary>
    /// 显示文字提示
    /// </summary>
    public void ShowFontTips(int _id,int _subSeq, Vector3 _position, string _fontTipAnchor,  Vector3 _offset, string _fontTip = null)
    {
        // A null tip logs and returns, leaving the bubble and cancel button as they were. An empty
        // string still goes through and gives a 100-wide background.
        if (_fontTip == null)
        {
            HKDebug.Log("策划让我没话说。。。","g");
            return;
        }

        Table_TaskNovice model = HKSingletonMonoBehaviour<HKTaskNoviceDataManager>.GetInstance().GuidingTakTableTaskNovice();

        // The cancel button is hidden whenever a tip is shown, and nothing in this class shows it
        // again.
        m_cancleGuideButton.gameObject.SetActive(false);

        //字体
        ShowOrHideFontTip(true);

        //处理 【xx】
        int fontTipIndex = _fontTip.IndexOf('【');
        int fontTipIndex2 = _fontTip.IndexOf('】') + 1;
        int fontTipIndexEnd = _fontTip.LastIndexOf('【');
        int fontTipIndexEnd2 = _fontTip.LastIndexOf('】') + 1;
        // With no 【, or no 】 after the first 【, the whole text gets the base colour. For example,
        // "往前走" becomes "[7eadb8]往前走[-]".
        if (fontTipIndex == -1 || fontTipIndex2 <= fontTipIndex)
        {
            m_fontTipLabel.text = "[7eadb8]" + _fontTip + "[-]";
        }
        else if (fontTipIndex != -1 && fontTipIndex2 != -1 && fontTipIndexEnd != fontTipIndex && fontTipIndexEnd != -1 && fontTipIndexEnd2 != -1) //最后一个【开始位置 不等于 第1个【的开始位置
        {
            string tagContent = _fontTip.Substring(fontTipIndex, fontTipIndex2 - fontTipIndex);//  【天师剑】
            string tagContentLabel = "[c7e8ef]" + tagContent + "[-]";                           // <color> 【天师剑】 </color>

            string tagContentEnd = _fontTip.Substring(fontTipIndexEnd, fontTipIndexEnd2 - fontTipIndexEnd);//  【天师剑】
            string tagContentEndLabel = "[c7e8ef]" + tagContentEnd + "[-]";                           // <color> 【天师剑】 </color>

            string finalFontTip = "[7eadb8]" +_fontTip.Replace(tagContent, tagContentLabel) + "[-]";
            m_fontTipLabel.text = "[7eadb8]" + finalFontTip.Replace(tagContentEnd, tagContentEndLabel) + "[-]";
        }
        else
        {
            // This branch handles exactly one 【 with a 】 after it. The single tag is highlighted
            // and the rest keeps the base colour.
            string tagContent = _fontTip.Substring(fontTipIndex, fontTipIndex2 - fontTipIndex);//  【天师剑】
            string tagContentLabel = "[c7e8ef]" + tagContent + "[-]";                           // <color> 【天师剑】 </color>
            m_fontTipLabel.text = "[7eadb8]" + _fontTip.Replace(tagContent, tagContentLabel) + "[-]";
        }

        //计算宽度
        m_fontTipLabel.MakePixelPerfect();
        int fontSzie = m_fontTipLabel.fontSize;
        //根据字数计算宽度
        int finalW;
        // Width counts the raw characters of _fontTip, not the colour markup. With font size 24
        // and 10 characters, 240 stays under the 400 cap, so the background is 340. With 20
        // characters, 480 is capped to 400, giving 500.
        char[] chars = _fontTip.ToCharArray();
        int length = chars.Length;
        if (fontSzie * length > 400)
            finalW = 400;
        else
            finalW = fontSzie * length;

        m_fontBackSprite.width = finalW + 100;

        //设置位置
        m_fontTipObject.transform.position = _position;
        Vector3 tranV3 = Vector3.zero;
        Vector3 rotationV3 = Vector3.zero;
        Vector3 textTranPos = Vector3.zero;
        int FontWidth = m_fontBackSprite.width;
        //特效大小
        m_fontTipFrameEffect.width = m_fontBackSprite.width;
        m_fontTipFrameEffect.height = m_fontBackSprite.height;
        m_fontTipFrameEffect.GetComponent<UIWidget>().aspectRatio = m_fontBackSprite.GetComponent<UIWidget>().aspectRatio;
        // Left anchors shift the bubble by -0.8 of its width and right anchors by +0.8; a width of
        // 340 gives 272 units. Only Anchor_Right mirrors the background 180° around Y. Unknown
        // anchors and "" leave shift, rotation and text offset at zero.
        switch (_fontTipAnchor)
        {
            case "Anchor_Left":
                tranV3 = new Vector3((float)-FontWidth * 0.8f, 0f, 0f);
                rotationV3 = Vector3.zero;
                textTranPos = new Vector3(-12, -15, 0);
                break;

            case "Anchor_Right":
                tranV3 = new Vector3((float)FontWidth * 0.8f, 0f, 0f);
                rotationV3 = new Vector3(0f, 180f, 0f);
                textTranPos = new Vector3(12, -15, 0);
                break;

            case "TipFont_Anchor_BottomLeft":
                tranV3 = new Vector3((float)-FontWidth * 0.8f, 0f, 0f);
                break;

            case "TipFont_Anchor_BottomRight":
                tranV3 = new Vector3((float)FontWidth * 0.8f, 0f, 0f);
                break;

            case "":
                break;
        }

        m_fontTipLabel.transform.localPosition = textTranPos;
        m_fontTipObject.transform.localPosition += tranV3 + _offset;
        m_fontBackSprite.transform.localEulerAngles = rotationV3;
    }

    /// <summary>
    /// 设置引导提示物信息
    /// </summary>
    public void SetTipPosition(int _id, int _subSeq, string _tipType1 , string _tipType2, Vector3 _position,Vector3 _offsetVector3)
    {
        //特效的控制
        if (_tipType1 == string.Empty)
        {
            PlayerEffest(false);
        }
        else
        {
            HKDebug.Log("播放特效。。。","g");
            m_tipEffect.transform.position = _position;
            // The offset is added to the local position after the world placement, in the effect
            // parent's space.
            m_tipEffect.transform.localPosition += _offsetVector3;
            PlayerEffest(true);
        }
        
        //根据类型2  显示箭头或提示物
        m_tipType2 = null;
        switch (_tipType2)
        {
            case "finger_onClick":
            break;
            
            case "finger_slide":
            m_tipType2 = mfinger_slide;
            m_tipType2.SetActive(true);
            m_tipType2.transform.position = _position;
                //修正小节问题
            Vector3 localP = m_tipType2.transform.localPosition;
            m_tipType2.transform.localPosition = new Vector3(localP.x ,localP.y,localP.z);
            break;

            //摇杆
            case "finger_slide_Joy":
            // The slide finger is stored but not activated. Only the joystick arrow appears, with
            // the x and y of _position as its centre.
            m_tipType2 = mfinger_slide;
            m_joyStickFinger.m_fingerCenter = new Vector2(_position.x,_position.y);
            ShowOrHideJoyTip(true);
            break;
        }
    }

    /// <summary>
    /// Showing activates and plays the effect; hiding only deactivates it.
    /// </summary>
    void PlayerEffest(bool _showOrHide)
    {
        if(_showOrHide)
        {
            m_tipEffect.gameObject.SetActive(true);
            m_tipEffect.Play();
        }
        else
        {
            m_tipEffect.gameObject.SetActive(false);
        }
    }

    public void DestoryGuideObject()
    {
        // Destroys the whole overlay. The static instance then reads as null through Unity's null
        // check.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Hides every part but leaves m_tipType2 and the cancel button's state as they are.
    /// </summary>
    public void CloseLayer()
    {
        mfinger_slide.SetActive(false);
        m_maskObject.SetActive(false);
        ShowOrHideJoyTip(false);
        m_tipEffect.gameObject.SetActive(false);
        m_fontTipObject.gameObject.SetActive(false);
    }
}
