/*
 * Formats tip text. Numbered markers $1, $2 and so on are replaced by the matching parameter, and
 * icon markers @$1 and so on are removed from the text. parseItemModelid instead reads the item id
 * from the parameter an icon marker points at.
 */
using System.Collections.Generic;
public class HKTipsMsg
{
    /// <summary>
    /// 键值.这里的键值是用于区分颜色的映射.原理是将内容替换成对应的数字字符串.
    /// </summary>
    public int key;
    /// <summary>
    /// 键值对应的内容.该内容是原始的.也存在对应的标识符的语言文本.需要根据不同的表进行解析.
    /// </summary>
    public string value;

    public HKTipsMsg()
    { 
    }

    private static string flag = "$";
    private static string iconflag = "@$";

    /// <summary>
    /// 将内容.参数字符串用$号标记的换成实际的内的.这里不包括图标标记的.因为图标标记依靠的是TypeID来判断.
    /// </summary>
    /// <param name="value">内容</param>
    /// <param name="_params">参数列表</param>
    /// <returns>完整的字符串.既没有内容标记.也没有图标标记</returns>
    public static string parseStr(string value, List<string> _params)
    {
        string result = value;
        if (_params == null || _params.Count == 0)
        {
            return result;
        }

        // Marker numbers are one-based: with params ["Sword", "3"], "Got $1 x$2" becomes "Got
        // Sword x3". When @$n appears, that pass removes it and leaves any plain $n with the same
        // n unreplaced.
        for (int i = 0; i < _params.Count; i++)
        {
            if (result.Contains(iconflag + (i + 1) ))
            {
                result = result.Replace(iconflag + (i + 1) , string.Empty);
            }
            else
            {
                result = result.Replace(flag + (i + 1), _params[i]);
            }
        }

        return result;
    }
    /// <summary>
    /// 将字符串列表连接起来.
    /// </summary>
    /// <param name="_params"></param>
    /// <returns></returns>
    public static string parseStr(List<string> _params)
    {
        string result = string.Empty;
        if (_params == null || _params.Count == 0)
        {
            return result;
        }

        for (int i = 0; i < _params.Count; i++)
        {
            result += _params[i];
        }

        return result;
    }
    public static int parseItemModelid(string value,List<string> _params)
    {
        int ret = 0;
        string result = value;

        if (_params == null || _params.Count == 0)
        {
            return 0;
        }

        if (value.Contains(iconflag))
        {
            for (int i = 0; i < _params.Count; i++)
            {
                // The first icon marker in parameter order wins: "@$2 x1" with params ["a",
                // "1001"] returns 1001. A non-numeric parameter makes Convert.ToInt32 throw, and
                // no matching marker gives 0.
                if (result.Contains(iconflag + (i + 1)))
                {
                    //得到了物品id
                    ret = System.Convert.ToInt32(_params[i]);
                    break;
                }
            }
            return ret;
        }

        return 0;
    }
}
