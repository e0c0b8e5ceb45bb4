namespace Mobile.ViewModels.Chart;

/// <summary>
/// Embedded is the first member, so it is the default value.
/// </summary>
public enum ChartSize
{
    Embedded,
    FullScreen
}
