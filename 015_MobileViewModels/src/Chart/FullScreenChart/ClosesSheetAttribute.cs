namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// Marks a sheet kind whose sheet is closed, rather than kept open, when another sheet is opened
/// or the chart is tapped.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public sealed class ClosesSheetAttribute : Attribute
{
}
