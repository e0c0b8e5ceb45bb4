using System.ComponentModel;
using Mobile.ViewModels.Chart.Colors;

namespace Mobile.ViewModels.Chart.Panels.Title;

/// <summary>
/// A line of a panel's title: a name (indicator short name, or empty) and its values.
/// </summary>
public interface IPanelTitleViewModel : INotifyPropertyChanged, IDisposable
{
    string? Title { get; }

    IPanelValueViewModel[] Values { get; }

    IChartColorsForUIThreadViewModel ColorsViewModel { get; }
}
