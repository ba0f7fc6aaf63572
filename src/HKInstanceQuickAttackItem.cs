/*
 * Fills one row of a sweep result: the run number, the coin and experience amounts, and a grid of
 * reward icons. Icon objects are cloned from m_itemOjbect on demand and kept in m_cacheObjectList,
 * so later calls reuse them by index, and surplus ones are hidden outside the grid. The background
 * and its collider are sized by the number of five-icon lines. Clicking an icon calls back into
 * ShowItemInfo, which opens the item information window.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKInstanceQuickAttackItem : MonoBehaviour {
    public UILabel m_attackIndexLabel;
    public UILabel m_coinCountLabel;
    public UILabel m_expCountLabel;
    public GameObject m_itemOjbect;
    public UIGrid m_itemGrid;

    public UISprite m_backGroundSprite;
    public UISprite m_lineSprie;
    public List<GameObject> m_cacheObjectList = new List<GameObject>();

    public void ShowItem(HKInstanceQuickAttackReward _attackReward) {
        // m_attackIndex is zero-based, so adding 1 shows the first run as 1.
        m_attackIndexLabel.text = string.Format(HKI18NDefine.Translate_71, _attackReward.m_attackIndex + 1);
        m_coinCountLabel.text = _attackReward.m_coinCount.ToString();
        m_expCountLabel.text = _attackReward.m_expCount.ToString();
        int tempItemCount = _attackReward.m_itemIdList.Count;
        for (int i = 0; i < tempItemCount; ++i) {
            GameObject tempItemObject;
            if (m_cacheObjectList.Count > i) {
                tempItemObject = m_cacheObjectList[i];
            }
            else {
                tempItemObject = Instantiate(m_itemOjbect);
                m_cacheObjectList.Add(tempItemObject);
            }
            tempItemObject.transform.parent = m_itemGrid.transform;
            tempItemObject.transform.localPosition = Vector3.zero;
            tempItemObject.transform.localScale = Vector3.one;
            tempItemObject.SetActive(true);
            HKInstanceQuickAttackRewardItem tempRewardItem = tempItemObject.GetComponent<HKInstanceQuickAttackRewardItem>();
            KeyValuePair<int, int> tempModelIdCount = _attackReward.m_itemIdList[i];
            tempRewardItem.m_numLabel.text = "*" + tempModelIdCount.Value;
            tempRewardItem.m_itemId = tempModelIdCount.Key;
            tempRewardItem.m_itemInfo += new HKInstanceQuickAttackRewardItem.ShowItemInfo(ShowItemInfo);
            // The item data is used without a null check, so every reward ID must be known to
            // HKItemDataManager.
            HKItemDataBase tempItemData = HKSingletonMonoBehaviour<HKItemDataManager>
                .GetInstance()
                .GetItemDataById(tempModelIdCount.Key);

            HKIconManager.SetImage(tempRewardItem.m_itemIconSprite, HKAtlasDefine.ITEM_ICON, tempItemData.icon);
            string tempgradeKey = HKItemDefine.getGradeImg((byte)tempItemData.grade);
            HKIconManager.SetImage(tempRewardItem.m_gradeSprite, HKAtlasDefine.COMMON_ICON, tempgradeKey);
            tempRewardItem.m_iconButton.normalSprite = tempItemData.icon;
        }
        // A negative value means the cache holds more objects than this reward needs; the extras
        // are moved under the grid's parent and deactivated, so Reposition no longer lays them
        // out.
        int tempOldItemCount = tempItemCount - m_cacheObjectList.Count;
        if (tempOldItemCount < 0) {
            for (int i = tempItemCount; i < m_cacheObjectList.Count; ++i) {
                GameObject tempItemObject = m_cacheObjectList[i];
                tempItemObject.transform.parent = m_itemGrid.transform.parent;
                tempItemObject.SetActive(false);
            }
        }
        SetBackGround(tempItemCount);
        m_itemGrid.Reposition();
    }

    private void SetBackGround(int _lineCount) {
        // Counts lines of five, rounded up: 7 icons give (7+4)/5 = 2 lines, and 0 icons give 0.
        int tempLineCount = (_lineCount + 4) / 5;
        float tempY = 0f;
        int tempHeight = 0;
        switch (tempLineCount) {
            case 1:
                tempY = -254.3f;
                tempHeight = 550;
                break;
            case 2:
                tempY = -254.3f;
                tempHeight = 550;
                break;
            case 3:
                tempY = -410f;
                tempHeight = 705;
                break;
            case 4:
                tempY = -578f;
                tempHeight = 870;
                break;
            // Zero lines or more than four leave tempY and tempHeight at 0.
            default:
                break;
        }
        Vector3 tempVec3 = m_lineSprie.transform.localPosition;
        m_lineSprie.transform.localPosition = new Vector3(tempVec3.x, tempY, tempVec3.z);
        m_backGroundSprite.height = tempHeight;
        BoxCollider2D tempBoxCollider = m_backGroundSprite.GetComponent<BoxCollider2D>();
        Vector2 tempVec2 = tempBoxCollider.size;
        // The collider is 45 units taller than the sprite and centred at minus half its height;
        // for example, height 550 gives size 595 and centre y -297.5.
        tempBoxCollider.size = new Vector2(tempVec2.x, tempHeight * 1f + 45);
        tempBoxCollider.center = new Vector2(0, -tempBoxCollider.size.y * 0.5f);
    }

    private void ShowItemInfo(int _itemId) {
        // Item IDs 101 through 104 open no window.
        if (_itemId == 103 || _itemId == 102 || _itemId == 101 || _itemId == 104)
            return;
        GameObject tempWindowObj = HKSingletonMonoBehaviour<HKUIManager>.GetInstance()
            .OpenWindow(HKUIDefine.WindowType.ItemInfomationWindow);
        HKUIItemInfomationWindow tempItemInfo = tempWindowObj.GetComponent<HKUIItemInfomationWindow>();
        tempItemInfo.Init(_itemId);
    }

    void OnDisable() {
        // Hides every cached icon on disable; ShowItem reactivates only as many as the next reward
        // needs.
        for (int i = 0; i < m_cacheObjectList.Count; ++i) {
            GameObject tempItemObj = m_cacheObjectList[i];
            tempItemObj.SetActive(false);
        }
    }
}
