/*
 * Passes the index of the automatically revived player to the world boss manager.
 */
using UnityEngine;
using HKNetCore;

/// <summary>
/// 玩家自动复活
/// </summary>
public class C102905_TimeSpaceHeroReborn
{
    public static void parseData()
    {
        int _index = HKNetWorkMessageBack.ReadInt();
        HKSingletonMonoBehaviour<HKWorldBossManager>.GetInstance().PlayerReborn(_index);
    }


}
