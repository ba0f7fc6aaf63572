/*
 * Shows a description popup; clicking its background hides it and then runs the optional callback
 * given to SetData. Start wires up that click.
 */
using UnityEngine;


public class HKDescTipWindow : MonoBehaviour
{
    public Transform offset;
    public GameObject closeBGObj;
    public UILabel labelExplainDesc;
    public UIPanel panelLabel;

    public EventDelegate closeWinAction;

    void Start()
    {
        UIEventListener.Get(closeBGObj).onClick += OnCloseClick;
    }

    public void SetData(TableModelDescModel model, EventDelegate _closeWinAction = null)
    {

        labelExplainDesc.text = model.content_i18n;
        // Puts the text panel one depth above this window's own panel so the label draws on top of
        // it.
        panelLabel.depth = GetComponent<UIPanel>().depth + 1;

        closeWinAction = _closeWinAction;
    }

    void OnCloseClick(GameObject go)
    {
        gameObject.SetActive(false);
        if(closeWinAction!=null)
        {
            closeWinAction.Execute();
        }
    }
}
