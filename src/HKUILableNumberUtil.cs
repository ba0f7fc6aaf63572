/*
 * Builds text for bitmap-font labels by putting a prefix before every digit, so each digit maps to
 * a custom glyph name. All methods share one static StringBuilder and clear it after reading, so
 * each call starts from empty.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// 将integer转换为label上显示
/// lable自定义字符画为 a0，a1，a2，a3，a4，a5，a6，a7，a8，a9
/// 使用GetNumByName(a+i) , 此函数返回新生成的Num  NumberUnit　，外部使用需先添加NumberUnit component后使用。
/// </summary>
public class HKUILableNumberUtil
{

    static public string flag = "a";
    static private StringBuilder build = new StringBuilder();

    /// <summary>
    /// 将integer转换为label上显示
    /// </summary>
    /// <param name="i">需要转换的型数字</param>
    /// <param name="lable">需要这只label上的字体图集</param>
    /// <param name="flagparam">标志，若为int  值为a  float为b string为c suffix默认为a</param>
    static public void IntToLabel(int i, UILabel lable, string flagparam = "a")
    {
        // 123 becomes a1a2a3. A negative number's minus sign gets the prefix too, so -5 becomes
        // a-a5.
        char[] chars = i.ToString().ToCharArray();
        foreach (var item in chars)
        {
            build.Append(flagparam + item);
        }
        lable.text = build.ToString();
        build.Remove(0, build.Length);
    }



    static public string IntToLabel(int i, string flagparam = "a")
    {
        char[] chars = i.ToString().ToCharArray();
        foreach (var item in chars)
        {
            build.Append(flagparam + item);
        }
        string returnValue = build.ToString();
        build.Remove(0, build.Length);
        return returnValue;
    }

    /// <summary>
    /// 把一个int转换成字面量
    /// </summary>
    /// <param name="_num">需要转换的int</param>
    /// <param name="_label">需要所在的label</param>
    static public void LatinToLabel(int _num, UILabel _label, string _prefix)
    {
        // 10 is written as the prefix plus T. Any other number is appended as plain digits: prefix
        // r and 3 give r3.
        if (_num == 10)
        {
            _label.text = _prefix + "T";
            return;
        }
        _label.text = _prefix + _num;
    }




    public static void StringToLable(UILabel _label, int _firstNum, int _secondNum, string _flag = "/", string flagparam = "a")
    {
        // Both numbers get prefixed digits, but the separator does not: 12 and 30 give a1a2/a3a0.
        char[] chars = _firstNum.ToString().ToCharArray();
        foreach (var item in chars)
        {
            build.Append(flagparam + item);
        }
        build.Append(_flag);

        char[] chars2 = _secondNum.ToString().ToCharArray();
        foreach (var item in chars2)
        {
            build.Append(flagparam + item);
        }
        _label.text = build.ToString();
        build.Remove(0, build.Length);
    }

}
