/*
 * Shows the hero's stats in a panel. RefreshShow fills every label from the hero data when the
 * window opens. The setValue overloads update single labels by numeric property key through the
 * dictionary built in Start. The long overload also tracks the current and next-level experience
 * so the experience text can be rebuilt. The close button broadcasts CODE_1003.
 */
using System.Collections.Generic;
using UnityEngine;

public class HKRolePropertyInfoWindow:HKUIWindowBase {

    public UILabel localId;

    public UILabel name;

    public UILabel job;
    public UILabel capacity;

    public UILabel level_now;

    public UILabel exp;

    public UILabel max_hp;
    public UILabel attack;
    public UILabel defence;
    public UILabel max_soul;

    public UILabel crt;
    public UILabel crt_resistance;
    public UILabel crt_magnification;
    public UILabel crt_magnification_reduction;

    public UILabel fire;
    public UILabel thunder;
    public UILabel poison;
    public UILabel light;
    public UILabel ice;
    public UILabel wind;

    public GameObject closeGo;

    /// <summary>
    /// Start fills this map from property key to label. Key 100 is level, 1 max HP, 9 attack, 10
    /// defence and 17 power; 11 to 14 are the critical stats and 21 to 26 the elements.
    /// </summary>
    public Dictionary<int,UILabel> propertys = new Dictionary<int,UILabel>();
    private long currExp;
    private long nextLevelExp;
    void Start() {
        propertys.Add(100,level_now);
        propertys.Add(1,max_hp);
        propertys.Add(9,attack);
        propertys.Add(10,defence);
        propertys.Add(17, capacity);
        propertys.Add(11, crt);
        propertys.Add(12, crt_resistance);
        propertys.Add(13, crt_magnification);
        propertys.Add(14, crt_magnification_reduction);
        propertys.Add(21, fire);
        propertys.Add(22, thunder);
        propertys.Add(23, poison);
        propertys.Add(24, light);
        propertys.Add(25, ice);
        propertys.Add(26, wind);
        UIEventListener.Get(closeGo).onClick += OnCloseGoClick;
        

    }

    public override void OnOpen()
    {
        RefreshShow();
    }

    public void RefreshShow()
    {
        var model = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().Hero;
        localId.text = "ID : " + model.LocalId;
        name.text = model.Data.m_name_i18n;
        capacity.text = model.Data.power + string.Empty;
        level_now.text = "[7eadb8]Lv.[-]" + "[c7e8ef]" + model.Data.level + "[-]";
        job.text = HKSpriteDefine.GetOccName(model.playerState);

        max_hp.text = model.Data.hp_max + string.Empty;
        attack.text = model.Data.attack + string.Empty;
        defence.text = model.Data.defence + string.Empty;
        // Formats with up to three decimals and drops trailing zeros, so 2.5 shows as "2.5" and 3
        // as "3".
        max_soul.text = model.Data.turned_life_time.ToString("0.###");
        crt.text = model.Data.critical + string.Empty;
        crt_resistance.text = model.Data.critical_break + string.Empty;
        crt_magnification.text = model.Data.critical_multiple + string.Empty;
        crt_magnification_reduction.text = model.Data.critical_break_multiple + string.Empty;
        fire.text = model.Data.elment_fire + string.Empty;
        thunder.text = model.Data.elment_thunder + string.Empty;
        poison.text = model.Data.elment_poison + string.Empty;
        light.text = model.Data.elment_light + string.Empty;
        ice.text = model.Data.elment_ice + string.Empty;
        wind.text = model.Data.elment_wind + string.Empty;
        currExp = model.Data.curr_exp;
        nextLevelExp = model.Data.next_level_exp;
        exp.text = "[c7e8ef]" + currExp + "[2fdcd6]/[-]" +nextLevelExp + "[-]";
    }

    /// <summary>
    /// Keys not in the map are ignored; before Start runs the map is empty, so nothing updates.
    /// </summary>
    public void setValue(int key, int value)
    {
        UILabel property;
        if (propertys.TryGetValue(key, out property))
        {
             property.text = value + string.Empty;
        }

    }


    /// <summary>
    /// Unmapped keys 101 and 105 store the current and next-level experience. The experience text
    /// is rebuilt on every call, in plain form without colour tags.
    /// </summary>
    public void setValue(int key, long value)
    {
        UILabel property;
        if (propertys.TryGetValue(key, out property))
        {
            property.text = value + string.Empty;
        }
        else
        {
            if (key == 101)
            {
            	currExp = value;
            }
            if (key == 105)
            {
            	nextLevelExp = value;
            }
        }
        exp.text = currExp + "/" + nextLevelExp;
    }
    void OnCloseGoClick(GameObject go)
    {
        OnClick();
    }

    private void OnClick()
    {

        // Closing is done through an event; the window does not close itself here.
        HKEventSystem.getInstance().broadcastEvent(HKEventCodeDefine.CODE_1003, null);
    }
}
