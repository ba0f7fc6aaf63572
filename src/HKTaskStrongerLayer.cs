/*
 * Builds one menu button per guide explanation row and shows the chosen row's title and
 * description. Each button's name holds its row id, which MenuClick parses to fetch the row again.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKTaskStrongerLayer : MonoBehaviour
{
    public GameObject m_menuButtonItem;

    public UISprite m_selectSprite;

    public UILabel m_nameLabel;

    public UILabel m_desLabel;

    public UIScrollView m_scrollView;

    public UIGrid m_grid;

    public List<GameObject> m_menuButtonList = new List<GameObject>();

    void Start()
    {
        CreateMenuButtonList();
        if (m_menuButtonList.Count > 0)
        {
            MenuClick(m_menuButtonList[0]);
        }
    }

    /// <summary>
    /// On first activation OnEnable runs before Start, while the list is still empty, so Start
    /// makes the first selection; later enables reset to the first button.
    /// </summary>
    void OnEnable()
    {
        if (m_menuButtonList.Count>0)
        {
            MenuClick(m_menuButtonList[0]);
        }
    }

    private void CreateMenuButtonList()
    {
        List<Table_GuideExplainModel> list = HKSingletonMonoBehaviour<HKGuideExplainModelDataManager>.GetInstance().GetGuidExpModelList();
        for (int i=0;i<list.Count;i++)
        {
            Table_GuideExplainModel materialJson = list[i];
            GameObject go = Instantiate(m_menuButtonItem);
            // The id is stored in the name because MenuClick parses it back to an int; a
            // non-numeric name would throw.
            go.name = materialJson.id.ToString();
            go.SetActive(true);
            go.transform.GetComponentInChildren<UILabel>().text = materialJson.option_i18n;
            UIEventListener.Get(go).onClick += MenuClick;
            m_menuButtonList.Add(go);
            go.transform.parent = m_grid.transform;
            go.transform.localScale = Vector3.one;
        }
        m_grid.Reposition();
    }

    private void MenuClick(GameObject _buttonObject)
    {
        int menuId = int.Parse(_buttonObject.name);
        Table_GuideExplainModel data = HKSingletonMonoBehaviour<HKGuideExplainModelDataManager>.GetInstance().GeTableGuideExplainModel(menuId);

        m_nameLabel.text = string.Format("[C7E8EF]{0}[-]", data.title_i18n);
        m_desLabel.text = string.Format("[7eadb8]{0}[-]", data.content_i18n);

        BoxCollider2D boxCollider = m_desLabel.GetComponentInChildren<BoxCollider2D>();
        Vector2 size = m_desLabel.printedSize;
        // Collider height is at least 530. A printed height of 300 gives a height of 530 and a
        // center of (400, -265), so the 800-wide box hangs down from the label's origin.
        float height = Mathf.Max(size.y, 530);
        boxCollider.size = new Vector2(800, height);
        boxCollider.center = new Vector2(400, -height * 0.5f);

        // The single selection sprite is moved under the clicked button to mark the current
        // choice.
        m_selectSprite.transform.parent = _buttonObject.transform;
        m_selectSprite.transform.localScale = Vector3.one;
        m_selectSprite.transform.localPosition = Vector3.one;
        m_scrollView.ResetPosition();

    }
}
