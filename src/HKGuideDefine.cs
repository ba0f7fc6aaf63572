/// <summary>
/// 引导定义
/// </summary>
public class HKGuideDefine
{
    /// <summary>
    /// 引导开始的步骤 (HKGuideManager.StartGuide 的 subseq): 地牢的两个引导都从第一步开始
    /// </summary>
    public enum GuidePhaseType
    {
        Dungeon_BattleDefensePhase = 1, //地牢战况防守
        Dungeon_DeployArrange = 1,      //地牢佣兵布阵
    }
}
