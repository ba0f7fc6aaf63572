/// <summary>
/// 服务器下发的怪物移动指令(102602)：在 moveDuration 秒内移动到 (targetX, targetZ)
/// </summary>
public class MonsterMoveCommond
{
    public int monsterId;
    public float targetX;
    public float targetZ;
    public float moveDuration;
    public int flagIndex;   //指令序号
}
