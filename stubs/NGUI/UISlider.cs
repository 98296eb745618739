// Stand-in for the NGUI UI library (3.x API): a slider, a progress bar the user can drag.
public partial class UISlider : UIProgressBar
{
}
