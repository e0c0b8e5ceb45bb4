using System.ComponentModel;
using Mobile.Domain.Application.Themes;

namespace Mobile.ViewModels.Chart.Colors;

/// <summary>
/// The chart colours of the theme shown on the UI thread; PropertyChanged is raised (for all
/// properties) when the theme or a colour changes.
/// </summary>
public interface IChartColorsForUIThreadViewModel : INotifyPropertyChanged
{
    IChartColorConfiguration Configuration { get; }

    Theme Theme { get; }
}
