namespace HKTurnedDefine
{
    /// <summary>
    /// 魂技界面状态
    /// </summary>
    public enum WindowState
    {
        Normal,                 //正常
        Pre,                    //预览
        Lock,                   //未解锁
        UnLock,                 //解锁
        HKTurnedSelectSkill,    //选择技能
    }
}
