/// <summary>
/// Plain holder for one key, icon name and value string.
/// </summary>
public class HKUIKeyValueData
{
    public string Key;
    public string IconName;
    public string Valaue;
}
