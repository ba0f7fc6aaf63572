/// <summary>
/// Pairs a part index with the stone id placed there.
/// </summary>
public class StoneInfo
{
	public int partIndex;
	public int stoneId;
}
