/// <summary>
/// Static state shared by every reader. It keeps its values for the life of the process until
/// something reassigns them.
/// </summary>
public class HKLeiTaiSaiData
{
    public static long openTime; //开始时间
    public static bool isOpen = false; //活动是否开启
    public static bool isBaoMing; //是否已报名
    public static int currPaiMing; //当前排名
    public static int titleIntegral; //积分
}
