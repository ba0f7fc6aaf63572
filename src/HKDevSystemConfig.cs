
/// <summary>
/// Holds five global on/off switches as public static fields, each with a fixed default value.
/// </summary>
public class HKDevSystemConfig
{
    public static bool MercenSwitch = true;
    public static bool QueRomitGambling = false;
    public static bool RandomSeed = true;
    public static bool HeroInstance = false;
    public static bool JingJiChang_Invitation = true;
}
