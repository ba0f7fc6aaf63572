/// <summary>
/// Overrides BuffUpdate with an empty body, so the base BuffUpdate is not called.
/// </summary>
public class HKBuff_BingDong : HKBuffL
{
    public HKBuff_BingDong(HKBuffData _buffData) : base (_buffData) {

    }

    public override void BuffUpdate(float updateTime) {

    }
}
