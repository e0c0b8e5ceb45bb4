namespace Mobile.ViewModels.Chart.Panels;

/// <summary>
/// AutoRescale fits the price scale to the visible bars after every change; LongTouch keeps the
/// scale the user set by stretching the price axis.
/// </summary>
public enum ScaleMode
{
    AutoRescale,
    LongTouch
}
