/// <summary>
/// Reads a byte count of (id byte, flag byte) pairs and passes each pair to
/// HKCityMainManager.ChangeReadTipsType, with the id cast to ReadTipsType and only the flag value 1
/// treated as true.
/// </summary>
public class RedTips_104201_Back
{
    public static void parseData()
    {
        int count =  HKNetCore.HKNetWorkMessageBack.ReadByte();
        int id;
        bool IsHaveTips = false;
        for (int i = 0; i < count; i ++)
        {
            id = HKNetCore.HKNetWorkMessageBack.ReadByte();
            IsHaveTips = HKNetCore.HKNetWorkMessageBack.ReadByte() == 1;
            HKSingletonMonoBehaviour<HKCityMainManager>.GetInstance().ChangeReadTipsType((CommonTools.ReadTipsType)id, IsHaveTips);
        }
    }
}
