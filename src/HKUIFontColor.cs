/*
 * Color tags and values for UI text. GetVipColor maps a VIP level to a tag by tiers.
 */
using UnityEngine;

public class HKUIFontColor
{
    public const string TitleColor="[C7E8EF]";
    public const string NumColor = "[2FDCD6]";
    public const string DesColor = "[7EADB8]";
    public const string DarkColor = "[5e7479]";

    public const string RedColor = "[AA1236]";

    public const string MercenGreen = "[1AFFA1]";
    /// <summary>
    /// Color32 form of NumColor: 47, 220 and 214 are 2F, DC and D6 in hex.
    /// </summary>
    public static Color32 NumColor32=new Color32(47,220,214,255);

    public const string White = "[FFFFFF]";
    /// <summary>
    /// Levels 1–4 give TitleColor, 5–7 give "[FFC468]", 8–10 give "[FF8212]", 11–12 give "[9245E2]"
    /// and 13 gives RedColor. Any other level, including 0, negatives and 14 or more, returns
    /// string.Empty. Example: vipLv 9 returns "[FF8212]".
    /// </summary>
    public static string GetVipColor(int vipLv)
    {
        string color=string.Empty;
        switch (vipLv)
        {   
            case 1:
                 color = TitleColor;
            break;
            case 2:
                 color = TitleColor;
            break;
             case 3:
                 color = TitleColor;
            break;
             case 4:
                 color = TitleColor;
            break;
             case 5:
                 color = "[FFC468]";
            break;
             case 6:
                 color = "[FFC468]";
            break;
             case 7:
                 color = "[FFC468]";
            break;
             case 8:
                 color = "[FF8212]";
            break;
             case 9:
                 color = "[FF8212]";
            break;
             case 10:
                 color = "[FF8212]";
            break;
             case 11:
                 color = "[9245E2]";
            break;
             case 12:
                 color = "[9245E2]";
            break;
             case 13:
                    color = RedColor;
                     break;
        }
        return color;
    }
    /// <summary>
    /// Built from float channels, so 127f/255f gives about 0.498 on each of red, green and blue.
    /// </summary>
    public static Color GreyWord = new Color(127f/255f,127f/255f,127f/255f);
    public static Color GreyPic = new Color(0f,255f/255f,255f/255f);
}
