/*
 * Requests the rows of campaign type 50 when it opens and, when SetData is given a row, shows that
 * row's rewards in a grid built fresh each time. The background mask and both buttons close the
 * window; only the OK button first starts the scene resource step on HKResCheckManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKDownloadResourceWindow : HKUIWindowBase {
    public UIGrid grid;
    public GameObject rewardItemPrefab;
    public UIButton CancelBtn;
    public UIButton OkBtn;
    public GameObject bgMask;

    public List<HKRewardItem> cacheItemList = new List<HKRewardItem>();

    private void Awake() {
        UIEventListener.Get(bgMask.gameObject).onClick += OnMaskBgClick;
        // Cancel shares OkBtnClick, which tells the buttons apart through UIButton.current, so
        // Cancel only closes.
        EventDelegate.Add(CancelBtn.onClick, OkBtnClick);
        EventDelegate.Add(OkBtn.onClick, OkBtnClick);
    }

    public override void OnOpen() {
        base.OnOpen();
        HKRequestManager.getInstance().ReqActivitySingleTabData(50);
    }

    private void OnMaskBgClick(GameObject go) {
        HKSingletonMonoBehaviour<HKUIManager>.GetInstance().CloseWindow(HKUIDefine.WindowType.DownloadResourceWindow);
    }

    private void OkBtnClick() {
        UIButton btn = UIButton.current;
        if (btn == OkBtn) {
            // DownloadSendAdvance runs when IsSceneDownloadSuck is true, otherwise
            // SceneAssetBundleDownloadValidate; the window closes either way.
            if (HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().IsSceneDownloadSuck()) {
                HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().DownloadSendAdvance();
            } else {
                HKSingletonMonoBehaviour<HKResCheckManager>.GetInstance().SceneAssetBundleDownloadValidate();
            }
        }
        OnMaskBgClick(null);
    }

    public void SetData(HKWelfareData vo) {
        HKWelfareData data = vo;
        Dictionary<int, List<KeyValuePair<int, int>>> local_add_goods = data.local_add_goods;

        List<KeyValuePair<int, int>> _item = new List<KeyValuePair<int, int>>();
        List<KeyValuePair<int, int>> tmpList;
        int occup = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Data.occupation;
        // Goods under -1 come first, then those under the hero's occupation; if the occupation is
        // itself -1 that list is added twice. Non-zero add_gold and add_diamond follow as pairs
        // with keys 102 and 104.
        int[] occups = new int[] { -1, occup };
        foreach (int value in occups) {
            if (local_add_goods.TryGetValue(value, out tmpList)) {
                foreach (var kv in tmpList) {
                    _item.Add(new KeyValuePair<int, int>(kv.Key, kv.Value));
                }
            }
        }

        if (data.add_gold != 0) {
            _item.Add(new KeyValuePair<int, int>(102, data.add_gold));
        }
        if (data.add_diamond != 0) {
            _item.Add(new KeyValuePair<int, int>(104, data.add_diamond));
        }

        CreateRewardList(_item);
    }

    public void CreateRewardList(List<KeyValuePair<int, int>> _itemListData) {
        // Unlike the pooled lists elsewhere, the grid is emptied and one item is instantiated per
        // pair, named by its index.
        HKFindTools.DestoryAllChildren(grid.transform);
        for (int i=0; i<_itemListData.Count; i++) {
            KeyValuePair<int, int> kv = _itemListData[i];
            GameObject itemObj = Instantiate(rewardItemPrefab);
            itemObj.transform.parent = grid.transform;
            itemObj.transform.localPosition = Vector3.zero;
            itemObj.transform.localScale = Vector3.one;
            itemObj.name = i + "";
            HKRewardItem item = itemObj.GetComponent<HKRewardItem>();
            item.SetShowInfo(kv.Key, kv.Value, false);
            item.gameObject.SetActive(true);
        }

        grid.Reposition();
    }
}
