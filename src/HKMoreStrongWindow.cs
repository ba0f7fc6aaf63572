using UnityEngine;

/// <summary>
/// 我要变强界面: 左侧玩法菜单(HKMoreStrongMenuLayer), 右侧玩法详情(HKMoreStrongMenuDetailsLayer)
/// </summary>
public class HKMoreStrongWindow : HKUIWindowBase
{
    public GameObject m_leftLayer;

    public GameObject m_rightLayer;
}
