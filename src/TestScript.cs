/*
 * A debug MonoBehaviour that logs its lifecycle and draws an IMGUI panel for testing mercenaries,
 * hero movement and item refining by hand. The refining buttons share showUIMagicElements. The
 * entry button fills it with copies of the item's magic properties, the lock button marks the
 * first entry, the refine button sends the indices of unlocked entries, and the label at the end
 * prints them. Lock and refine only log while the list is empty, so the entry button has to be
 * pressed first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TestScript : MonoBehaviour {
    public GameObject target;

    private float lastTime = 0;
    private int durationIndex = 0;

    private static Action<HKAttackParams> cgj;
    public GameObject fx;
    public GameObject Recover;
    void Awake()
    {
        HKDebug.Log("Awake!!!!", "g", "HKDEBUG");
    }

    void OnEnable()
    {
        HKDebug.Log("OnEnable .... ", "g", "HKDEBUG");
    }

    // Use this for initialization
    void Start()
    {
        //注意以前写单例的时候是使用的字符常量，此种方式如果放在内部直接继承的模式下，实际得到的结果始终是基类
        HKSingletonMonoBehaviour<HKEventController>.GetInstance().AddGlobleEventListener<HKAttackParams>(this, "heroHit",
            (HKAttackParams _args) => {
                HKDebug.Log("主角受击事件 = " + _args.dam.damNum, "g", "HKDEBUG");
            });
        HKSingletonMonoBehaviour<HKEventController>.GetInstance().RemoveGlobleEventListener(this, "heroHit");
    }

    private List<GameObject> ll = new List<GameObject>();
    string vip_level = "1";
    List<HKMercenL> mercens = new List<HKMercenL>();

    /// <summary>
    /// 魔术炼化
    /// </summary>
    public List<HKMagicElementPreviewInfo> showUIMagicElements = new List<HKMagicElementPreviewInfo>();
    public int refineryItemId = 175063;

    void OnGUI()
    {
        // TextField returns the edited text, so writing it back into the field keeps edits across
        // GUI passes.
        vip_level = GUILayout.TextField(vip_level);
        if (GUILayout.Button("Receive vip gift"))
        {
            // Each press adds one mercenary and queues it in mercens, so the Send Event button
            // releases them oldest first.
            HKMercenL mercenL = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().AddMercenInCity(1478, 1, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero, 5);
            mercens.Add(mercenL);
        }

        if(GUILayout.Button("Send Event"))
        {
            // Needs at least one queued mercenary, because indexing an empty List throws
            // ArgumentOutOfRangeException.
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().RecoverMercenl(mercens[0]);
            mercens.RemoveAt(0);
        }

        if (GUILayout.Button("进入世界Boss场景"))
        {
        }

        if (GUILayout.Button("Run Start"))
        {
            // Records the start position, runs for one second, then returns to idle and logs the
            // distance covered, which is the average speed over that second.
            Vector3 pos = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position;
            HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Run();
            vp_Timer.In(1f, () => {
                HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.Idle();
                float dis = Vector3.Distance(pos, HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero.HKTransform.position);
                HKDebug.Log("dis = " + dis, "g", "HKDEBUG");
            });
        }

        if (GUILayout.Button("进入炼化界面"))
        {
            HKItemDataL itemDataL = HKSingletonMonoBehaviour<HKRoleItemManager>.GetInstance().getItemDataL(refineryItemId);
            // If the item has no magic properties, the previous preview list is left as it was.
            if(itemDataL.magicElementList.Count > 0)
            {
                showUIMagicElements.Clear();
                // Null entries are skipped, so preview indices shift: properties [A, null, B]
                // become previews [A, B], with B at index 1.
                for(int i = 0; i < itemDataL.magicElementList.Count; i++) {
                    HKProperty property = itemDataL.magicElementList[i];
                    if (property == null) {
                        continue;
                    }
                    HKMagicElementPreviewInfo previewInfo = new HKMagicElementPreviewInfo();
                    // A new HKProperty holds only the key and the integer value, so editing a
                    // preview does not touch the item's own property.
                    previewInfo.elementProperpty = new HKProperty(){
                        propertyKey = property.propertyKey,
                        int_value = property.int_value
                    };
                    showUIMagicElements.Add(previewInfo);
                }
            }
        }
        if(GUILayout.Button("锁定第一条数据")) {
            if(showUIMagicElements.Count <= 0) {
                HKDebug.Log("没有魔法属性，不能进行锁定", "g", "HKDEBUG");
                // Returning ends this OnGUI pass, so the buttons and label below are not drawn on
                // that pass.
                return;
            }
            showUIMagicElements[0].isLock = true;
        }

        if(GUILayout.Button("炼化")) {
            if(showUIMagicElements.Count <= 0) {
                HKDebug.Log("没有魔法属性，不能进行炼化", "g", "HKDEBUG");
                return;
            }
            // Collects the indices in showUIMagicElements of entries that are not locked. With
            // three previews and the first locked this sends [1, 2], and nothing is sent when all
            // entries are locked.
            List<int> posList = new List<int>();
            for(int i = 0; i < showUIMagicElements.Count; i++) {
                HKMagicElementPreviewInfo previewInfo = showUIMagicElements[i];
                if(previewInfo == null) {
                    continue;
                }

                if(!previewInfo.isLock) {
                    posList.Add(i);
                }
            }
            if(posList.Count != 0) {
                HKRequestManager.getInstance().RefinerlyItemData(refineryItemId, posList);
            }
        }

        if(GUILayout.Button("保存炼化属性")) {
            // Save and cancel send the same request and differ only in the flag.
            HKRequestManager.getInstance().RefinerlyItemSave(refineryItemId, true);
        }

        if(GUILayout.Button("取消炼化属性")) {
            HKRequestManager.getInstance().RefinerlyItemSave(refineryItemId, false);
        }

        string message = string.Empty;
        if(showUIMagicElements.Count > 0) {
            message = string.Empty;
            for(int i = 0; i < showUIMagicElements.Count; i++) {
                HKMagicElementPreviewInfo previewInfo = showUIMagicElements[i];
                // Fields are joined without separators, one line per entry, for example "index =
                // 0key = 12value =30lock = True" followed by a newline.
                message += "index = " + i;
                message += "key = " + previewInfo.elementProperpty.propertyKey;
                message += "value =" + previewInfo.elementProperpty.int_value;
                GUI.color = Color.green;
                message += "lock = " + previewInfo.isLock + "\n";
                GUI.color = Color.white;
            }
        }
        GUILayout.Label(message);
	}
}
