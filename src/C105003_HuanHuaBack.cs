/*
 * Declares a class whose only member is an empty public constructor.
 */
using HKNetCore;

public class C105003_HuanHuaBack
{
    public C105003_HuanHuaBack()
    {
    }
}
