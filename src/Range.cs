// 一段数值范围 (min..max), 如冲刺距离
public struct Range
{
	public float min;
	public float max;

	public Range(float min, float max)
	{
		// Bounds are stored as given, with no ordering or clamping.
		this.min = min;
		this.max = max;
	}
}
