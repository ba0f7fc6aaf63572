/*
 * Explanation popup for rifts. SetData loads the localized rift description into the label only
 * while the label is still empty, then shows the popup; clicking the background hides it.
 */
using UnityEngine;

public class HKRiftExplainTips : MonoBehaviour {

	public GameObject closeBGObj;
    public UILabel labelExplainDesc;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(closeBGObj).onClick += OnCloseClick;
	}
	// 说明
    public void SetData() {
        if(labelExplainDesc.text.Length == 0) {
            labelExplainDesc.text = HKSingletonMonoBehaviour<HKModelDescModelManager>.GetInstance().GetContent_i18nById(CommonTools.ModelDescEnum.RiftDesc);
        }
		gameObject.SetActive(true);
	}

	void OnCloseClick(GameObject go) {
		gameObject.SetActive(false);
	}
}
