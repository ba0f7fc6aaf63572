/// <summary>
/// Pairs an accept condition with an objective; an accept attempt only logs success when the
/// condition allows the given number.
/// </summary>
public class HKTaskQuest
{
    //接取条件
    public HKTaskCondition m_condition;
    public HKTaskObjective m_objective;


    public HKTaskQuest(int _id)
    {

    }

    //尝试接取任务
    private void AcceptQuest(int _num)
    {
        if (m_condition.CanAccept(_num))
        {
            HKDebug.Log("接取任务成功", "g", "HKDEBUG");
        }

    }

    private void UpdateQuest(int _num)
    { }
}
