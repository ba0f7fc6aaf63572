/*
 * Reads a status int from the cross-server login reply.
 */
using UnityEngine;
using HKNetCore;

class C200001LoginAcrossServerBack
{
	public static void parseData()
	{
        int status = HKNetWorkMessageBack.ReadInt();
	}

}
