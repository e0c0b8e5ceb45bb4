namespace Mobile.Droid.miriNex.Views.Main;

/// <summary>
/// Whether the main activity may draw. A cold start turns drawing off until the first pre-draw pass
/// that sees a bound view model, so the first frame shows bound content; a recreated activity draws
/// at once.
/// </summary>
public static class MainActivityDrawingStateService
{
    public static bool IsDrawEnabled { get; set; } = true;
}
