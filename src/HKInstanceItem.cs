/*
 * Drives one instance node on a chapter map. OnEnable refreshes the node's star row, name label,
 * pass sprite and league icon from two sources looked up by m_instanceID: HKChapterDataManager's
 * record and HKInstanceModelManager's model. A click enters the instance by broadcasting event
 * 1028 when a record exists; with no record, it collects the names of the instances still blocking
 * it and passes them to m_showUnlockCondition subscribers. The path points in m_pointSprites are
 * sized by CreatePointPath, placed by SetPointPosition from HKInstancePositionManager, and faded
 * by the HidePointAlpla and ShowPoint coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HKInstanceItem : MonoBehaviour {
    /// <summary>
    /// When true, SetPointPosition looks up the point layout under m_instanceID minus 100 instead
    /// of the node's own ID.
    /// </summary>
    public bool m_isHard;

    public UIButton m_instanceButton;

    public UISprite m_passFlag;

    public UISprite m_leagueIconSprite;

    public UISprite m_instanceStype;

    public UILabel m_instanceName;

    public UISprite m_instanceNameBackGround;

    /// <summary>
    /// Zero means no instance is assigned, and OnEnable then skips every refresh.
    /// </summary>
    public int m_instanceID = 0;

    public Transform m_pointsTransform;

    public List<UISprite> m_stars = new List<UISprite>();

    /// <summary>
    /// SetEventAlpla reads the values of this dictionary; the keys are not used in the code shown.
    /// </summary>
    public Dictionary<int, HKTaskEventObject> m_taskEventObjectDic
        = new Dictionary<int, HKTaskEventObject>();

    /// <summary>
    /// Index i holds the object named Point_(i+1); entries may be null until CreatePointPath fills
    /// them.
    /// </summary>
    public List<GameObject> m_pointSprites = new List<GameObject>();

    /// <summary>
    /// The first string holds unmet difficulty-1 prerequisites and the second holds the others;
    /// either can be null when nothing was appended to it.
    /// </summary>
    public delegate void ShowUnlockCondition(string _desc1, string _desc2);
    public event ShowUnlockCondition m_showUnlockCondition;

    void Awake() {
        EventDelegate.Add(m_instanceButton.onClick, EnterInstance);
    }

    void Start() {
        // Appends the node's own GameObject name so each node's button gets a distinct name; Start
        // runs once, so the append happens once.
        m_instanceButton.name += name;
    }

    void OnEnable() {
        if (m_instanceID != 0) {
            UpdateStar();
            UpdateInstanceShow();
            UpdateLeagueIcon();
        }
    }

    private void EnterInstance() {
        HKAudioCommon.playSelected();
        HKFuBenItemData tempData = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance()
            .GetFuBenDatById(m_instanceID);
        // A null record makes the node act as locked: it shows a tip or unlock conditions and
        // never enters.
        if (tempData == null) {
            HKInstanceModel tempModel = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance()
                .GetInstanceModelById(m_instanceID);
            if (tempModel != null) {
                // Locked difficulty-1 instances only get a fixed tip; other difficulties list the
                // instances that block them.
                if (tempModel.difficulty == 1) {
                    HKSingletonMonoBehaviour<HKMsgTipsTools>.GetInstance()
                        .sendRoleMsg("关卡未解锁，请挑战前面关卡", false);
                }
                else {
                    List<HKInstanceModel> tempList = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance()
                        .UnlockInstanceByModelId(tempModel.id);
                    if (tempList != null && tempList.Count > 0) {
                        String tempInstanceName1 = null;
                        String tempInstanceName2 = null;
                        foreach (HKInstanceModel tempInstanceModel in tempList) {
                            HKFuBenItemData tempFuBenData = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance()
                                .GetFuBenDatById(tempInstanceModel.id);
                            if (tempInstanceModel.difficulty == 1) {
                                // A difficulty-1 prerequisite counts as unmet unless its record
                                // has star equal to 6; for example, a record with star 3 still
                                // adds its name.
                                if (tempFuBenData == null || tempFuBenData.star != 6) {
                                    // Names are appended without a separator; += on a null string
                                    // starts from an empty string.
                                    tempInstanceName1 += tempInstanceModel.instance_name_i18n;
                                }
                            }
                            else {
                                if (tempFuBenData == null || !tempFuBenData.isPass) {
                                    tempInstanceName2 += tempInstanceModel.instance_name_i18n;
                                }
                            }
                        }
                        // Two null strings concatenate to an empty string, so the event fires only
                        // when some name was collected and a handler is subscribed.
                        if (!String.IsNullOrEmpty(tempInstanceName1 + tempInstanceName2) && m_showUnlockCondition != null) {
                            m_showUnlockCondition(tempInstanceName1, tempInstanceName2);
                        }
                    }
                }
            }
            return;
        }
        HKEventSystem.getInstance().broadcastEvent(1028, m_instanceID);
    }

    /// <summary>
    /// Deactivates each task event object, waits one frame, then starts zero-duration alpha tweens
    /// to 0 on them.
    /// </summary>
    IEnumerator SetEventAlpla() {
        foreach (HKTaskEventObject hkeventObject in m_taskEventObjectDic.Values) {
            hkeventObject.gameObject.SetActive(false);
        }
        yield return 0;
        foreach (HKTaskEventObject hkeventObject in m_taskEventObjectDic.Values) {
            TweenAlpha.Begin(hkeventObject.gameObject, 0, 0);
        }
    }

    /// <summary>
    /// Same hide-then-tween pattern as SetEventAlpla, applied to the path points; it must run as a
    /// coroutine for the one-frame wait to happen.
    /// </summary>
    public IEnumerator HidePointAlpla() {
        foreach (GameObject pointSprite in m_pointSprites) {
            pointSprite.gameObject.SetActive(false);
        }
        yield return 0;
        foreach (GameObject pointSprite in m_pointSprites) {
            TweenAlpha.Begin(pointSprite, 0, 0);
        }
    }

    public IEnumerator ShowPoint() {
        // The 0.2 second delay runs before any point gets HKSpriteActionDefine.AlphaAction.
        yield return new WaitForSeconds(0.2f);
        foreach (GameObject pointSprite in m_pointSprites) {
            HKSpriteActionDefine.AlphaAction(pointSprite);
        }
    }

    public void UpdateInstanceShow() {
        // The model is used without a null check, so m_instanceID must resolve to a model.
        HKFuBenItemData data = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().GetFuBenDatById(m_instanceID);
        HKInstanceModel model = HKSingletonMonoBehaviour<HKInstanceModelManager>.GetInstance().GetInstanceModelById(m_instanceID);
        String tempStr = String.Empty;
        Color tempColor = Color.white;
        // Type 2 shows only the localized name; other types add a chapter-order prefix, so chapter
        // 3, order 5 gives "3-5 " followed by the name.
        if (model.instance_type == 2) {
            tempStr = model.instance_name_i18n;
        }
        else {
            tempStr = model.chapter_id + "-" + model.instance_order + " " +model.instance_name_i18n;
        }
        // A present record, meaning unlocked, gets a light blue tint; otherwise the name is grey
        // at 132/255.
        if (data != null) {
            tempColor = new Color(199 / 255f, 232 / 255f, 239 / 255f);
        }
        else {
            tempColor = new Color(132 / 255f, 132 / 255f, 132 / 255f);
        }
        m_instanceName.text = tempStr;
        m_instanceName.color = tempColor;
        String passButtonSprite = String.Empty;
        // Only type 1 picks a sprite, shine when unlocked and gray otherwise; other types leave
        // the name empty, and that empty name still goes to the button and the pass flag.
        switch (model.instance_type) {
            case 1:
                passButtonSprite = data != null ? "UI_Area_ST_Shine"
                    : "UI_Area_ST_Gray";
                break;
            case 2:
                break;
            case 3:
                break;
        }
        m_instanceButton.normalSprite = passButtonSprite;
        HKIconManager.SetImage(m_passFlag, HKAtlasDefine.CITY_ICON, passButtonSprite);
    }

    /// <summary>
    /// Handles three states: no record hides every star; a record that is not passed shows all
    /// stars grey; a passed record lights the first data.star stars, for types 1 and 3 only.
    /// </summary>
    public void UpdateStar() {
        HKFuBenItemData data = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance()
            .GetFuBenDatById(m_instanceID);
        if (data == null) {
            for (int i = 0; i < m_stars.Count; ++i) {
                m_stars[i].gameObject.SetActive(false);
            }
            return;
        }
        if (!data.isPass) {
            for (int i = 0; i < m_stars.Count; ++i) {
                m_stars[i].gameObject.SetActive(true);
                HKIconManager.SetImage(m_stars[i],HKAtlasDefine.COMMON_ICON, "UI_Victory_Star_Gary");
            }
            return;
        }
        HKInstanceModel tempModel = HKSingletonMonoBehaviour<HKInstanceModelManager>
            .GetInstance()
            .GetInstanceModelById(m_instanceID);
        // A passed instance of any other type leaves the stars as they were last set.
        if (tempModel.instance_type == 1 || tempModel.instance_type == 3) {
            int tempNum = data.star;
            for (int i = 0; i < m_stars.Count; i++) {
                m_stars[i].gameObject.SetActive(true);
                // For example, star 2 with three sprites lights indices 0 and 1 and greys index 2;
                // a star value above the sprite count lights all of them.
                if (i < tempNum) {
                    HKIconManager.SetImage(m_stars[i],HKAtlasDefine.COMMON_ICON, "UI_Victory_Star");
                }
                else {
                    HKIconManager.SetImage(m_stars[i], HKAtlasDefine.COMMON_ICON, "UI_Victory_Star_Gary");
                }
            }
        }
    }

    /// <summary>
    /// Uses m_instanceID without the hard offset; m_index 1 selects TaskPosition_1 and any other
    /// value selects TaskPosition_2; a missing entry leaves the position unchanged.
    /// </summary>
    private void SetEventPosition(HKTaskEventObject _taskEvent) {
        Dictionary<int, HKInstancePosition> tempDic = HKSingletonMonoBehaviour<HKInstancePositionManager>
            .GetInstance()
            .instancePositionDic;
        HKInstancePosition tempPosition;
        if (tempDic.TryGetValue(m_instanceID, out tempPosition)) {
            _taskEvent.transform.localPosition = _taskEvent.m_index == 1 ? tempPosition.TaskPosition_1 : tempPosition.TaskPosition_2;
        }
    }

    private Vector3 GetVec3ByString(String _str) {
        // Expects "x|y|z": fewer than three parts throw IndexOutOfRangeException, and non-numeric
        // parts make float.Parse throw FormatException.
        String[] tempNumArray = _str.Split(new char[] { '|' });
        return new Vector3(float.Parse(tempNumArray[0]), float.Parse(tempNumArray[1]), float.Parse(tempNumArray[2]));
    }

    /// <summary>
    /// Resizes m_pointSprites to _pointNum. Shrinking keeps the first _pointNum entries, creating
    /// any that are null, and destroys the rest; growing appends new points; an equal count changes
    /// nothing.
    /// </summary>
    public void CreatePointPath(int _pointNum) {
        if (_pointNum < m_pointSprites.Count) {
            for (int i = 0; i < m_pointSprites.Count; ++i) {
                if (i < _pointNum) {
                    GameObject tempPointObject = m_pointSprites[i];
                    if (tempPointObject == null) {
                        tempPointObject = CreatePoints(i);
                        m_pointSprites[i] = tempPointObject;
                    }
                }
                else {
                    GameObject tempPointObj = m_pointSprites[i];
                    // RemoveAt shifts later entries down, so i is decremented to revisit the same
                    // index, and the loop bound re-reads Count on each pass.
                    m_pointSprites.RemoveAt(i);
                    DestroyImmediate(tempPointObj);
                    --i;
                }
            }
        }
        else if (_pointNum > m_pointSprites.Count) {
            // Each pass appends one point; for example, 2 existing points and _pointNum 5 create
            // Point_3 through Point_5.
            for (int i = m_pointSprites.Count; i < _pointNum; ++i) {
                if (i < m_pointSprites.Count) {
                    GameObject tempPoint = m_pointSprites[i];
                    if (tempPoint == null) {
                        tempPoint = CreatePoints(i);
                        m_pointSprites[i] = tempPoint;
                    }
                }
                else {
                    GameObject tempPointObject = CreatePoints(i);
                    m_pointSprites.Add(tempPointObject);
                }
            }
        }
    }

    public void UpdateLeagueIcon() {
        bool isLeagueIconShow = HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().ShowLeagueIconByInstanceId(m_instanceID);
        m_leagueIconSprite.gameObject.SetActive(isLeagueIconShow);
    }

    private GameObject CreatePoints(int _index) {
        // Loads the TaskPoint prefab, parents it under m_pointsTransform and resets its local
        // scale and position; the name is 1-based, so index 0 becomes Point_1.
        GameObject tempPointObj = HKResLoad.GetInstance().Load("TaskPoint", true,
            AssetBundleType.Prefab, "TaskPoint") as GameObject;
        tempPointObj.transform.parent = m_pointsTransform;
        tempPointObj.name = "Point_" + (_index + 1);
        tempPointObj.transform.localScale = Vector3.one;
        tempPointObj.transform.localPosition = Vector3.zero;
        return tempPointObj;
    }

    public void SetPointPosition() {
        Dictionary<int, HKInstancePosition> tempDic = HKSingletonMonoBehaviour<HKInstancePositionManager>
            .GetInstance()
            .instancePositionDic;
        HKInstancePosition tempPosition;
        int tempInstanceId = m_instanceID;
        // A hard node reuses the layout stored 100 IDs lower, so 1105 reads the entry for 1005.
        tempInstanceId = m_isHard ? tempInstanceId - 100 : tempInstanceId;
        if (tempDic.TryGetValue(tempInstanceId, out tempPosition)) {
            int tempPointCount = tempPosition.PointCount;
            // Indexes m_pointSprites up to PointCount, so CreatePointPath must already have
            // produced at least that many non-null points.
            for (int i = 0; i < tempPointCount; ++i) {
                m_pointSprites[i].transform.localPosition = tempPosition.PointVector3List[i];
            }
        }
    }
}
