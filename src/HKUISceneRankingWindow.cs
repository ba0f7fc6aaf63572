/*
 * Shows a damage ranking in a fixed set of rows and sizes the background to the rows shown. Rows
 * start hidden in Awake and are hidden again on close.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKUISceneRankingWindow : HKUIWindowBase
{
    public GameObject content;
    public HKworldBossDamInfoItem[] DamItems;
    public UISprite spriteBG;

    private void Awake()
    {
        CloseItem();
    }

    public override void OnClose()
    {
        base.OnClose();
        CloseItem();
    }

    private void CloseItem()
    {
        foreach (var item in DamItems)
        {
            item.gameObject.SetActive(false);
        }
    }

    public void SetData(List<HKWorldBossDefine.HKFightDamInfo> _infos)
    {
        int max = _infos.Count;

        // An empty list hides the whole content.
        content.gameObject.SetActive(max > 0);

        // Entries beyond the row count are dropped.
        if (max > DamItems.Length)
        {
            max = DamItems.Length;
        }

        // The background grows by 55 per row over a base of 45; for example, 3 rows give 210.
        spriteBG.height = 45 + max * 55;

        for (int i = 0; i < max; i++)
        {
            var _d = _infos[i];
            // DamRadio is formatted as a percent, so 0.256 shows 26%.
            string numStr = string.Format("[c7e8ef]{0}([2fdcd6]{1}[-])", _d.DamNum, _d.DamRadio.ToString("0%"));
            DamItems[i].SetData(_d.Name, numStr);
            DamItems[i].gameObject.SetActive(true);
        }

        if (max < DamItems.Length)
        {
            for (int i = max; i < DamItems.Length; i++)
            {
                DamItems[i].gameObject.SetActive(false);
            }
        }
    }
}
