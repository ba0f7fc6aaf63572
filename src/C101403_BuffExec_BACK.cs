/*
 * Reads a sprite id, a buff id and a buff level from the message, in that order.
 */
using UnityEngine;
using HKNetCore;

public class C101403_BuffExec_BACK {
	public static void parseData()
	{
        int spriteId = HKNetWorkMessageBack.ReadInt();
        int buffId = HKNetWorkMessageBack.ReadInt();
        byte buffLevel = HKNetWorkMessageBack.ReadByte();
	}

}
