/*
 * Fetches all world monsters from HKSpriteManager and logs how many there are; nothing is read
 * from the message.
 */
using System.Linq;
using System.Collections.Generic;

using HKNetCore;

public class C100908_ServerRequestMonsters_Back
{
    public static void parseData()
    {
        List<HKSpriteL>  monsters = HKSingletonMonoBehaviour<HKSpriteManager>.GetInstance().GetAllWorldMonsters();
        HKDebug.Log("monstes count =" + monsters.Count);
    }


}
