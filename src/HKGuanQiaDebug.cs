/*
 * GetConfig returns null for every id passed to it.
 */
using System;

public class HKGuanQiaDebug
{

    //查询副本表语句
    private static String sql = "SELECT id,instance_data FROM instance_model WHERE id = ";

    public static HKGuanQiaConfig GetConfig(int _id)
    {
        return null;

    }
}
