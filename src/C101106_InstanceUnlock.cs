/*
 * Marks one dungeon as unlocked. It reads its short id and records it with the open flag false,
 * grade 0 and zero entries.
 */
using UnityEngine;
using HKNetCore;

public class C101106_InstanceUnlock
{
	public static void parseData(){
        int id = HKNetWorkMessageBack.ReadShort();
        HKDebug.LogOrange("-101106:解锁副本 id = " + id);

        HKSingletonMonoBehaviour<HKChapterDataManager>.GetInstance().UpdateFunBenData(id, false, 0, 0);
	}
}
