/// <summary>
/// Preview state for one refine row: a property and whether that row is locked.
/// </summary>
public class HKMagicElementPreviewInfo
{
    public HKProperty elementProperpty;
    public bool isLock;

    public HKMagicElementPreviewInfo()
    {
    }
}
