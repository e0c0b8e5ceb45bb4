/*
 * A disposable chart colors view model that also exposes its configuration, its theme and property
 * change notifications.
 */
using Mobile.Domain.Application.Themes;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Colors;

public interface IChartColorsForUIThreadViewModelDisposable : IChartColorsForUIThreadViewModel, IDisposable
{
    event PropertyChangedEventHandler? PropertyChanged;
    IChartColorConfiguration Configuration { get; }
    Theme Theme { get; }
}
