/// <summary>
/// Serializable monster data with a plot id, a note and a skill ids string added.
/// </summary>
[System.Serializable]
public class HKPlotNpcData:HKMonsterData
{
    public int PlotId;
    /// <summary>
    /// 备用字段
    /// </summary>
    public string Note;
	public string skill_ids;
}
