/*
 * Drives the world map window. Opening resets the map to full view, clears the world map menu tips
 * and sends a league instance request. Choosing a chapter hides the map controls, zooms the map
 * texture toward that chapter and shows HKChapterWindowManager. m_currentChapterIndex is shared
 * state: ShowChapterInfo sets it before ZoomOut reads it to pick the target position. Closing and
 * going back both lift the bans on the same four windows and close the world map, and OnClose
 * saves the chapter and difficulty into HKApplicationDefine when the map was opened by button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 描述:世界地图界面的显示数据
/// </summary>
public class HKWorldWindowManager : HKUIWindowBase
{
    public UITexture m_texture;                             //地图背景
    public UIButton m_closeButton;                          //关闭按钮
    public GameObject m_worldTitleObject;                   //世界地图的标签
    public UIButton m_homeButton;                           //家按钮
    public UIButton m_chapterBackButton;                    //章节界面返回世界地图
    public HKChapterWindowManager m_chapterWindowManager;   //章节显示界面
    [HideInInspector]
    public int m_currentChapterIndex = 0;                   //当前点击的章节索引
    public List<HKChapterItem> m_chapterItemList = new List<HKChapterItem>();//章节列表
    void Awake()
    {
        EventDelegate.Add(m_closeButton.onClick, CloseLayer);
        EventDelegate.Add(m_chapterBackButton.onClick, BackLayer);
        foreach (HKChapterItem chapterItem in m_chapterItemList)
        {
            // Every chapter item reports its click to ShowChapterInfo.
            chapterItem.m_checkItem = ShowChapterInfo;
        }
    }

    public override void OnOpen()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().AddBanWindow(HKUIDefine.WindowType.JoyPanel);
        ResetWorldMap();

        HKSingletonMonoBehaviour<HKMenuButtonTipsManager>.GetInstance()
            .RemoveTipsByType(HKModuleDefine.moduleType.worldMap, null);

        HKRequestManager.getInstance().InstanceOfLeague();

    }
    public override void OnClose()
    {
        base.OnClose();
        //标记是否是从主界面点击关闭自身的
        if (HKApplicationDefine.OpenWorldMapByButton)
        {
            HKApplicationDefine.LastTimeChapterId =
                m_chapterWindowManager.m_chapterId;
            HKApplicationDefine.LastTimeDifficulty =
                m_chapterWindowManager.m_difficulty;
            HKApplicationDefine.OpenWorldMapByButton = false;
        }
    }
    /// <summary>
    /// 刷新章节状态
    /// </summary>
    /// <param name="_chapterItem"></param>
    void UpdateChapters(HKChapterItem _chapterItem)
    {
        // The data manager decides the unlock state from the chapter index; the item only displays
        // it.
        int state = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().ChapterUnlockState(_chapterItem.m_chapterIndex);
        _chapterItem.RefreshItem(state);
    }

    /// <summary>
    /// 显示点击的章节信息
    /// </summary>
    /// <param name="_chapterNum"></param>
    public void ShowChapterInfo(int _chapterNum ,float _time = 0.2f)
    {
        // Must be set before ZoomOut, which reads it to decide where to zoom.
        m_currentChapterIndex = _chapterNum;
        HideChapterItem();
        ZoomOut(_time);
        m_chapterWindowManager.gameObject.SetActive(true);
        m_chapterWindowManager.m_starsBoxRewardObject.SetActive(true);
        m_chapterWindowManager.m_selectButtonName.gameObject.SetActive(true);
        m_chapterWindowManager.UpdateChatperInfo(m_currentChapterIndex);
    }

    /// <summary>
    /// 显示章节按钮
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowChapterItem()
    {
        // The controls fade in after 0.2 s, then the chapter items one per frame, each refreshed
        // with its unlock state once it is active.
        yield return new WaitForSeconds(0.2f);
        HKSpriteActionDefine.AlphaAction(m_homeButton.gameObject);
        HKSpriteActionDefine.AlphaAction(m_closeButton.gameObject);
        HKSpriteActionDefine.AlphaAction(m_worldTitleObject);
        foreach (HKChapterItem chapterItem in m_chapterItemList)
        {
            chapterItem.gameObject.SetActive(true);
            yield return 0;
            HKSpriteActionDefine.AlphaAction(chapterItem.gameObject);
            UpdateChapters(chapterItem);
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    void ResetWorldMap()
    {
        // Returns the texture to scale 1 at the origin at once, without tweening, then hides the
        // chapter window and the controls.
        m_texture.transform.localPosition = Vector3.zero;
        m_texture.transform.localScale = Vector3.one;
        HideChapterItem();
    }

    /// <summary>
    /// 隐藏章节Item
    /// </summary>
    void HideChapterItem()
    {
        m_chapterWindowManager.gameObject.SetActive(false);
        m_homeButton.gameObject.SetActive(false);
        m_closeButton.gameObject.SetActive(false);
        m_worldTitleObject.SetActive(false);
        foreach (HKChapterItem chapterItem in m_chapterItemList)
        {
            chapterItem.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 返回世界地图的界面
    /// </summary>
    void BackLayer()
    {
        // Going back lifts the same bans as CloseLayer and also hides the difficulty effect, but
        // it plays no sound and does not reset the map before closing.
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MainCity);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MainHeroInfo);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.TaskProgressWindow);
        m_chapterWindowManager.ShowOrHidedifficultyEffect(false);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.WorldMap, true);
    }

    /// <summary>
    /// 放大世界地图
    /// <param name="_time">放大世界地图的动画播放时长</param>
    /// </summary>
    public void ZoomOut(float _time = 0.2f)
    {
        Vector3 position = Vector3.zero;
        // Chapters 0 and 1 share a target, and any index without a case keeps the origin. Vectors
        // built from two values get z = 0.
        switch (m_currentChapterIndex)
        {
            case 0:
                position = new Vector3(-557, 940, 0);
                break;
            case 1:
                position = new Vector3(-557, 940, 0);
                break;
            case 2:
                position = new Vector3(-1401, 159);
                break;
            case 3:
                position = new Vector3(-428, 16);
                break;
            case 4:
                position = new Vector3(1255, -228, 0);
                break;
            case 5:
                position = new Vector3(1773, -894, 0);
                break;
            case 6:
                position = new Vector3(-665f, -807f);
                break;
            default:
                break;
        }

        // The resize sound is skipped while HKChapterWindowManager.m_showAll is set.
        if (!HKChapterWindowManager.m_showAll)
        {
            HKAudio.Play("Sound_UI_MapResize",1.0f);
        }

        // Scale and position tween together over _time: the texture grows to 3x while it moves to
        // the chosen offset.
        TweenScale.Begin(m_texture.gameObject, _time, new Vector3(3f, 3f, 1f));
        TweenPosition.Begin(m_texture.gameObject, _time, position, false);
    }

    /// <summary>
    /// 缩小世界地图
    /// <param name="_time">缩小世界地图的动画播放时长</param>
    /// </summary>
    public void ZoomIn(float _time = 0.15f)
    {
        if (!HKChapterWindowManager.m_showAll)
        {
            HKAudio.Play("Sound_UI_MapResize",1.0f);
        }

        // Reverse of ZoomOut: back to scale 1 at the origin, over 0.15 s by default.
        TweenScale.Begin(m_texture.gameObject, _time, Vector3.one);
        TweenPosition.Begin(m_texture.gameObject, _time, Vector3.zero);
    }

    void CloseLayer()
    {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.JoyPanel);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MainCity);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.MainHeroInfo);
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().RemoveBanWindow(HKUIDefine.WindowType.TaskProgressWindow);
        // Unlike BackLayer, this plays the select sound and resets the map before closing.
        HKAudioCommon.playSelected();
        ResetWorldMap();
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.WorldMap, true);
    }

    /// <summary>
    /// Applies scale and position at once, with no tween or sound. It uses its own table, where
    /// only chapters 0, 4 and 5 have targets and every other index goes to the origin.
    /// </summary>
    public void ZoomOut_Editor()
    {
        Vector3 position = Vector3.zero;
        switch (m_currentChapterIndex)
        {
            case 0:
                position = new Vector3(142, 700, 0);
                break;
            case 4:
                position = new Vector3(1840, 162, 0);
                break;
            case 5:
                position = new Vector3(1773, -894, 0);
                break;
            default:
                break;
        }
        m_texture.gameObject.transform.localScale = new Vector3(3f, 3f, 1f);
        m_texture.gameObject.transform.localPosition = position;
    }
}
