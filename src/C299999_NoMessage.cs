/*
 * parseData reads no fields and has no effect.
 */
using UnityEngine;
using HKNetCore;
public class C299999_NoMessage
{
    public static void parseData()
    {
    }
}
