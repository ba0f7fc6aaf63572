/*
 * Menu entry that shows a guide function's name, toggles its selection sprite and, when clicked,
 * passes that function's id to onItemClick.
 */
using UnityEngine;
public class HKMoreStrongChildMenuItem : MonoBehaviour
{
    public UILabel m_menuLabel;

    public UISprite m_selectSprite;

    /// <summary>
    /// 被点击的事件
    /// </summary>
    public OnItemClickDelegate onItemClick;

    public GuideFunctionModel m_guideFunctionModel;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += ItemClick;
    }


    void ItemClick(GameObject _gameObject)
    {
        // With no subscriber the click does nothing; InitWityLayer must have run first, because
        // the id comes from m_guideFunctionModel.
        if (null != onItemClick)
        {
            onItemClick(m_guideFunctionModel.id);
        }
    }
    public void SelectState(bool _isSelect)
    {
        m_selectSprite.gameObject.SetActive(_isSelect);
    }

    public void InitWityLayer(GuideFunctionModel _functionModel)
    {
        m_guideFunctionModel = _functionModel;
        m_menuLabel.text = m_guideFunctionModel.name_i18n;
    }

    [HideInInspector]
    public delegate void OnItemClickDelegate(int _id);
}
