namespace Mobile.ViewModels.Chart;

/// <summary>
/// Embedded is the first member, so it is the default value.
/// </summary>
public enum ChartSize
{
    Embedded,
    FullScreen,

    /// <summary>
    /// A small snapshot chart (e.g. a chip or a deal preview): no indicator panels, no titles.
    /// </summary>
    Preview,

    /// <summary>
    /// Other names used for the sizes above.
    /// </summary>
    Full = FullScreen,
    Small = Preview
}
