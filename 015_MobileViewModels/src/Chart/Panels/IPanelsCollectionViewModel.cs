/*
 * Holds the chart's main panel and its list of indicator panels, and reports property changes
 * through its own PropertyChanged event.
 */
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.Repositories.Collections;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.Panels;

public interface IPanelsCollectionViewModel : IDisposable
{
    /// <summary>
    /// An asserting observable collection, so the view can follow panels being added and removed.
    /// </summary>
    ObservableCollectionWithAsserts<IIndicatorPanelViewModel> IndicatorPanels { get; }
    IMainPanelViewModel MainPanelViewModel { get; }
    bool IsMainPanelPinned { get; }
    event PropertyChangedEventHandler? PropertyChanged;
}
