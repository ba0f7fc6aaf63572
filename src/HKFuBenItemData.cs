/// <summary>
/// Mutable progress record for one instance, kept per chapter by HKChapterDataManager.
/// </summary>
public class HKFuBenItemData
{
	public HKInstanceModel m_instanceData;

	public bool isPass;

	public int star;

	public int enterNum;

	public int showState;
}
