namespace Mobile.ViewModels.Chart.Axes;

/// <summary>
/// Supplies the date marks of a chart's time axis; one instance per chart context.
/// </summary>
public interface IXAxisDateMarksProvider
{
}
