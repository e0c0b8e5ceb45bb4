namespace Mobile.ViewModels.Chart.Panels;

/// <summary>
/// The height of a panel's drawing area; the view sets it whenever its size changes.
/// </summary>
public interface IVerticalSizeProvider
{
    double HeightInPixels { get; set; }

    event Action HeightInPixelsChanged;
}
