/*
 * Handles the heartbeat reply by doing nothing; no fields are read.
 */
using HKNetCore;

public class C_102000HeartBack
{
    public static void parseData()
    {
    }
}
