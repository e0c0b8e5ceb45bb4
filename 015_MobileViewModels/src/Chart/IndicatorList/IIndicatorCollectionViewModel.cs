using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.IndicatorList;

/// <summary>
/// The page listing the chart's indicators grouped by panel; groups can be reordered by dragging.
/// </summary>
public interface IIndicatorCollectionViewModel : IPageViewModel
{
    IExpandableCollectionAdapter Indicators { get; }

    /// <summary>
    /// Set by the list view: true while it shows no indicator.
    /// </summary>
    bool IsEmpty { get; set; }

    /// <summary>
    /// True while the user drags an indicator.
    /// </summary>
    bool IsMoving { get; set; }

    IAlertsPanelViewModel AlertsPanelViewModel { get; }

    /// <summary>
    /// Applies a drag that started at dragIndex and was dropped at dropIndex (flat list indexes).
    /// </summary>
    void Move(int dragIndex, int dropIndex);
}
