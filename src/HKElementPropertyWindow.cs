/*
 * Shows the hero's current element as a name and highlights its icon, greying the rest. Clicking
 * another icon sends a change request without touching local state, so the display changes only
 * when RefreshData runs again.
 */
using UnityEngine;

/// <summary>
/// 主角元素属性窗口(装备界面打开)：显示当前装配的元素，点击右边元素图标请求更换(100605)，
/// 服务器推送 100106 后刷新。元素编号同 HKSpriteDefine.HKPlayerState：1火 2电 3毒 4光 5水 6风
/// </summary>
public class HKElementPropertyWindow : HKUIWindowBase
{
    /// <summary>
    /// Indexed by element minus one, e.g. element 3 reads elementNames[2].
    /// </summary>
    private static readonly string[] elementNames = { "火", "电", "毒", "光", "水", "风" };

    public UILabel selectedLabel;
    public UILabel tipLabel;
    //右边的元素图标，按 1~6 的顺序
    public UISprite[] elementIcons;

    void Awake()
    {
        for (int i = 0; i < elementIcons.Length; i++)
        {
            // Handlers are registered once in Awake, so every icon entry must already be assigned.
            UIEventListener.Get(elementIcons[i].gameObject).onClick = OnElementClick;
        }
    }

    public override void OnOpen()
    {
        RefreshData();
    }

    public void RefreshData()
    {
        int element = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.m_element;
        // An element of 0 or above 6 counts as none: the label shows "无" and the tip appears.
        bool hasElement = element >= 1 && element <= elementNames.Length;
        selectedLabel.text = string.Format(HKI18NDefine.Element_Suppress_Selected, hasElement ? elementNames[element - 1] : "无");
        tipLabel.gameObject.SetActive(!hasElement);
        tipLabel.text = HKI18NDefine.Element_No_Suppress_Tip;
        for (int i = 0; i < elementIcons.Length; i++)
        {
            // Icon i stands for player state i + 1.
            HKSpriteDefine.HKElementDefine type = HKSpriteDefine.GetElmentByPlayerState((HKSpriteDefine.HKPlayerState)(i + 1));
            elementIcons[i].spriteName = i + 1 == element ? HKIconDefine.GetIconNameByElement(type) : HKIconDefine.GetGrayIconNameByElment(type);
        }
    }

    private void OnElementClick(GameObject _go)
    {
        for (int i = 0; i < elementIcons.Length; i++)
        {
            // Clicking the already-equipped element sends nothing.
            if (elementIcons[i].gameObject == _go && i + 1 != HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.m_element)
            {
                HKRequestManager.getInstance().ReqChangeElement((byte)(i + 1));
                return;
            }
        }
    }
}
