/*
 * Consumes the single int owner id carried by this message and takes no further action.
 */
using HKNetCore;
using UnityEngine;

public class C100910_MercenFloow_Back
{
    // Methods
    public static void parseData()
    {
        int ownId = HKNetCore.HKNetWorkMessageBack.ReadInt();
    }
}
