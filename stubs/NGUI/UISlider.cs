// Stand-in for NGUI's UISlider: a progress bar the player can drag (written from its callers in src/).
public class UISlider : UIProgressBar
{
}
