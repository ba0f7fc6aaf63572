/*
 * Sets pingValue to the milliseconds between pingLastTime and now, measured with Time.time: 0.25 s
 * elapsed gives 250.
 */
using HKNetCore;
using UnityEngine;

public  class C_102002_NetDelayTest
{
    public static void parseData()
    {
        float currentPingTime = Time.time;
        float diff = currentPingTime - HKApplicationEvent.pingLastTime;
        HKApplicationEvent.pingValue = (int)(diff*1000);
    }
}
