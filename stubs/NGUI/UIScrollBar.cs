// Stand-in for NGUI's UIScrollBar: the slider that shows a scroll view's position (written from its callers in src/).
public class UIScrollBar : UISlider
{
}
