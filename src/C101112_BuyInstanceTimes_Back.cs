/*
 * Reads a dungeon id as a short and a times count as a byte.
 */
using UnityEngine;
using HKNetCore;

public class C101112_BuyInstanceTimes_Back  {
    public static void parseData()
    {
        short instanceId = HKNetWorkMessageBack.ReadShort();
        byte times = HKNetWorkMessageBack.ReadByte();
    }
}
