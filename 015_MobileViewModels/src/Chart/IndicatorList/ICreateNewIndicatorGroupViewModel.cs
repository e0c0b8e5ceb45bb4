namespace Mobile.ViewModels.Chart.IndicatorList;

/// <summary>
/// The row after the last group where a dragged indicator can be dropped to get a panel of its
/// own; shown only while it can take one.
/// </summary>
public interface ICreateNewIndicatorGroupViewModel
{
    bool IsVisible { get; }
}
