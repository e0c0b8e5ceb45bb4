/*
 * Keeps a flat list of header rows and indicator rows in step with the chart's indicator groups,
 * and turns a drag in that list into a move request. The constructor wraps _rows in the expandable
 * adapter, hooks the service's group collection and fills the list once. Rebuild then hooks each
 * group's indicator collection, so any change to the groups or to their indicators rebuilds the
 * whole list. Move reads rows only through Indicators and maps a header row to its group through
 * _groupOfRow, which Rebuild fills. Dispose unhooks every event before it disposes the views and
 * the rows.
 */
using System.Collections.ObjectModel;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.AlgoModel.Indicators.Settings;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Services.Application;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.IndicatorList;

/// <summary>
/// The page listing the chart's indicators: a header for the indicators on the price chart, then one for each
/// indicator panel below it (in their sort order), each followed by its indicators, which expand to their
/// parameters. The list is built again whenever the chart's indicators change. A dragged indicator moves into the
/// panel it is dropped in, after the indicator above it.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IIndicatorCollectionViewModel))]
public sealed class IndicatorCollectionViewModel : OpenedFromFullScreenChartPageViewModel<object>, IIndicatorCollectionViewModel
{
    private readonly IMainThreadIndicatorService _indicatorService;
    private readonly IThreadSafeChartContext _threadSafeChartContext;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
    private readonly IValidationAdapterFactory _validationAdapterFactory;
    /// <summary>
    /// Headers and indicator rows in display order; the adapter is built over this one list and
    /// sees every change Rebuild makes to it.
    /// </summary>
    private readonly ObservableCollection<object> _rows = [];
    private readonly IExtendedExpandableCollectionAdapter _adapter;
    /// <summary>
    /// The groups whose Indicators.Changed is hooked, so that Rebuild and Dispose unhook exactly
    /// those even after a group has left the service.
    /// </summary>
    private readonly List<IMainThreadIndicatorGroup> _subscribedGroups = [];
    private bool _isEmpty;
    private bool _isMoving;

    public IndicatorCollectionViewModel(IMainThreadIndicatorService indicatorService, IThreadSafeChartContext threadSafeChartContext,
        IExpandableCollectionAdapterFactory expandableCollectionAdapterFactory, Func<IAlertsPanelViewModel> alertsPanelViewModelFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory, IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory, IOpenedFromFullScreenChartScreensService openedFromFullScreenChartScreensService,
        IValidationAdapterFactory validationAdapterFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, openedFromFullScreenChartScreensService, validationAdapterFactory)
    {
        _indicatorService = indicatorService;
        _threadSafeChartContext = threadSafeChartContext;
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
        _validationAdapterFactory = validationAdapterFactory;
        AlertsPanelViewModel = alertsPanelViewModelFactory();
        _adapter = expandableCollectionAdapterFactory.Create(_rows);
        // Move indexes this view, so its indices are the positions the list shows.
        Indicators = _adapter.AsUIThreadCollection();
        // Hooked before the first Rebuild, so that a change to the groups after construction also
        // rebuilds the list.
        _indicatorService.IndicatorGroups.Changed += Rebuild;
        Rebuild();
    }

    public override string Title => MobileStrings.Indicators;

    public override string AnalyticScreenId => "IndicatorCollection";

    public IExpandableCollectionAdapter Indicators { get; }

    public bool IsEmpty
    {
        get => _isEmpty;
        set => SetProperty(ref _isEmpty, value);
    }

    public bool IsMoving
    {
        get => _isMoving;
        set => SetProperty(ref _isMoving, value);
    }

    public IAlertsPanelViewModel AlertsPanelViewModel { get; }

    public void Move(int dragIndex, int dropIndex)
    {
        // Only indicator rows can move; dragging a header, or any other row, does nothing.
        if (Indicators[dragIndex] is not IndicatorItemViewModel dragged)
        {
            return;
        }

        // The rows above the drop place, without the dragged one: the nearest group header is the target panel, the
        // nearest indicator of that panel the one it follows.
        var above = Enumerable.Range(0, dropIndex + (dropIndex > dragIndex ? 1 : 0)).Select(i => Indicators[i]).Where(r => r != dragged).ToList();
        // Example: with rows [H0, A, B, H1, C], dragging A (1) to 3 takes rows 0 to 3, leaves out
        // A and gives [H0, B, H1]. The last header is H1, nothing follows it, so A becomes the
        // first indicator of H1's panel. Dragging C (4) to 1 takes only [H0], so C becomes the
        // first indicator of the main group.
        var groupIndex = above.FindLastIndex(r => r is IIndicatorGroupViewModel or IOnChartIndicatorGroupViewModel);
        // Rebuild registers every header row it adds in _groupOfRow, so a header found here maps
        // to its group.
        var group = groupIndex < 0 ? null : _groupOfRow[above[groupIndex]];
        // No header lies above the drop place, as when a row is dropped at index 0, so there is no
        // panel to move into.
        if (group == null)
        {
            return;
        }

        // Null when no indicator of the target panel is above the drop place; the service is then
        // given no indicator to follow.
        var previous = above.Skip(groupIndex + 1).OfType<IndicatorItemViewModel>().LastOrDefault();
        // The rows are not changed here; the list changes only when Rebuild runs on the Changed
        // events it listens to.
        _indicatorService.MoveToGroup(dragged.InstanceId, group.Id, previous?.InstanceId);
    }

    /// <summary>
    /// Maps each header row object to the group it stands for; it is cleared and filled again
    /// together with _rows.
    /// </summary>
    private readonly Dictionary<object, IMainThreadIndicatorGroup> _groupOfRow = [];

    private void Rebuild()
    {
        // Every old hook is removed first, so a group that is still present is not hooked twice
        // and one that has gone no longer triggers Rebuild.
        foreach (var group in _subscribedGroups)
        {
            group.Indicators.Changed -= Rebuild;
        }

        _subscribedGroups.Clear();
        // The old rows are copied out so they can be disposed once the new rows have replaced
        // them.
        var oldRows = _rows.ToArray();
        _rows.Clear();
        _groupOfRow.Clear();

        // The main group comes first, since true sorts above false in descending order, and the
        // panels follow by SortOrder: a main group with SortOrder 5 and panels with 2 and 1 give
        // main, 1, 2.
        var groups = _indicatorService.IndicatorGroups.OrderByDescending(g => g.IsMainGroup).ThenBy(g => g.SortOrder);
        foreach (var group in groups)
        {
            _subscribedGroups.Add(group);
            group.Indicators.Changed += Rebuild;
            // Only the main group gets the pin header; each other panel gets a header bound to its
            // own group and to the service.
            object header = group.IsMainGroup
                ? new OnChartIndicatorGroupViewModel(_threadSafeChartContext, _mobileRelayCommandFactory)
                : new IndicatorGroupViewModel(group, _indicatorService, _mobileRelayCommandFactory);
            _groupOfRow[header] = group;
            _rows.Add(header);
            // Each group's indicators are listed by their own SortOrder, right under that group's
            // header.
            foreach (var indicator in group.Indicators.OrderBy(i => i.SortOrder))
            {
                _rows.Add(new IndicatorItemViewModel(indicator, _indicatorService, _mobileRelayCommandFactory, _validationAdapterFactory));
            }
        }

        // Old rows are disposed only after they have left _rows, and only those that implement
        // IDisposable.
        foreach (var row in oldRows.OfType<IDisposable>())
        {
            row.Dispose();
        }
    }

    public override void Dispose()
    {
        // Events are unhooked first, so no Rebuild can run while the views and rows are being
        // disposed.
        _indicatorService.IndicatorGroups.Changed -= Rebuild;
        foreach (var group in _subscribedGroups)
        {
            group.Indicators.Changed -= Rebuild;
        }

        Indicators.Dispose();
        _adapter.Dispose();
        foreach (var row in _rows.OfType<IDisposable>())
        {
            row.Dispose();
        }

        AlertsPanelViewModel.Dispose();
        base.Dispose();
    }
}
