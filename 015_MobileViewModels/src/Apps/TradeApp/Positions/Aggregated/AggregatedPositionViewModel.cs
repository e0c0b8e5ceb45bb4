/*
 * Wraps one aggregate's source positions in a sorted collection of position view models and
 * exposes it as an expandable group. The collection factory pairs each source position with its
 * view model by reference and keeps the rows ordered by entry time. IsExpanded only raises events;
 * showing and hiding the rows is left to whoever listens.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Aggregation;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Aggregated;

/// <summary>
/// A group row of the positions list: the positions of one aggregate, newest first, one view model
/// each. It starts collapsed; setting IsExpanded shows or hides the positions.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IAggregatedPositionViewModel))]
public class AggregatedPositionViewModel : ViewModel, IAggregatedPositionViewModel
{
    private readonly ISortedViewModelCollection<IPositionViewModel> _positions;
    private bool _isExpanded;

    public AggregatedPositionViewModel(IAggregatedPosition aggregatedPosition,
        Func<IPosition, IPositionViewModel> positionViewModelFactory,
        IViewModelCollectionFactory viewModelCollectionFactory)
    {
        AggregatedPosition = aggregatedPosition;
        // The order is descending because second is compared against first. Nullable.Compare ranks
        // null below any value, so a position with no entry time sorts after every timed one, and
        // two nulls compare equal.
        _positions = viewModelCollectionFactory.CreateSorted(aggregatedPosition.SourcePositions,
            positionViewModelFactory,
            (model, viewModel) => ReferenceEquals(model, viewModel.Position),
            new ItemsRelayComparer<IPositionViewModel>((first, second) =>
                Nullable.Compare(second.EntryTime?.Value, first.EntryTime?.Value)));
    }

    public IAggregatedPosition AggregatedPosition { get; }

    public string SymbolName => AggregatedPosition.Symbol.Name;

    public IEnumerable<object> Items => _positions;

    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            // IsExpandedChanged fires only when SetProperty reports a real change, so setting the
            // same value twice raises nothing.
            if (SetProperty(ref _isExpanded, value))
            {
                IsExpandedChanged?.Invoke(this);
            }
        }
    }

    public event Action<IExpandableGroup<object>> IsExpandedChanged;

    public override void Dispose()
    {
        _positions.Dispose();
        base.Dispose();
    }
}
