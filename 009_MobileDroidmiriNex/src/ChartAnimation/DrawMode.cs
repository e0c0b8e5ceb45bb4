namespace Mobile.Droid.miriNex.ChartAnimation;

/// <summary>
/// How ChartDrawer draws its line: growing with the animator, or in full.
/// </summary>
public enum DrawMode
{
    NoAnimation,
    AnimateStroke
}
