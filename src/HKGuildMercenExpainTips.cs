/*
 * Pops up a panel explaining guild mercenary-soul donation, and a click on the background object
 * hides it again.
 */
using UnityEngine;

public class HKGuildMercenExpainTips : MonoBehaviour
{
    public GameObject closeBGObj;
    public UILabel labelExplainDesc;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(closeBGObj).onClick += OnCloseClick;
    }

    public void SetData()
    {
        // The localized description is fetched only while the label is still empty, so later
        // openings reuse the loaded text.
        if (labelExplainDesc.text.Length == 0)
        {
            labelExplainDesc.text = HKSingletonMonoBehaviour<HKModelDescModelManager>.GetInstance().GetContent_i18nById(CommonTools.ModelDescEnum.GuildMercenHunDonate);
        }
        this.gameObject.SetActive(true);
    }

    void OnCloseClick(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
}
