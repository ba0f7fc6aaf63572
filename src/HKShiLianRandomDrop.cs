/*
 * Groups drop entries into two lists of HKShiLianRandomDropModel, with a monster type and an
 * integer total kept beside them.
 */
using UnityEngine;
using System.Collections.Generic;

public class HKShiLianRandomDrop
{
    public enum MonsterType
    {
        putong = 1,
        jingying = 2,
    }

    public List<HKShiLianRandomDropModel> DropGailvList = new List<HKShiLianRandomDropModel>();
    public List<HKShiLianRandomDropModel> DropQuanzhongList = new List<HKShiLianRandomDropModel>();
    public HKShiLianRandomDrop.MonsterType CurrMonsterType;
    public int QuanzhongNum;
}
