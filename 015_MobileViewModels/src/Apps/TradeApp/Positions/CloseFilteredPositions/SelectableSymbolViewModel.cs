/*
 * One checkable symbol row whose selection lives in a collection of symbol ids shared with its
 * sibling rows. Setting IsSelected adds or removes this row's id in that collection. When the
 * shared collection changes, the row re-reads IsSelected from it, so both sides stay in step. The
 * label shows the position count only while the row is selected, and the owner supplies that count
 * through SetPositionsCount.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

[Export(InstanceKind.Transient, typeof(ISelectableSymbolViewModel))]
public class SelectableSymbolViewModel : ViewModel, ISelectableSymbolViewModel, IRepositoryItemsChangedEventListener
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SelectableSymbolViewModel));
    private readonly IThreadSafeField<bool> _isSelectedField;
    /// <summary>
    /// Owned by the parent list and shared by all rows, which is why this row only adds and removes
    /// its own id.
    /// </summary>
    private readonly IRepositoryItemsCollection<long> _selectedSymbolModelIds;
    private readonly string _symbolModelName;
    private readonly ICalculatedField<string> _symbolNameWithPositionsCountField;
    private bool _disposed;

    /// <summary>
    /// Supplied from outside through SetPositionsCount, and read only by the label calculation.
    /// </summary>
    private int _positionsCount;

    public SelectableSymbolViewModel(ISymbol symbolModel, IRepositoryItemsCollection<long> selectedSymbolModelIds,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        SymbolModelId = symbolModel.Id;
        _symbolModelName = symbolModel.Name;
        _selectedSymbolModelIds = selectedSymbolModelIds;

        _symbolNameWithPositionsCountField = CalculatedFields.CreateCalculatedField(this,
            nameof(SymbolNameWithPositionsCount),
            CalculateSymbolNameWithPositionsCount, _symbolModelName);

        // The starting state comes from the shared collection, so a row built for an
        // already-selected id starts checked.
        _isSelectedField = ThreadSafeFields.CreateMutable(this, _selectedSymbolModelIds.Contains(SymbolModelId),
            OnIsSelectedChanged);
        ToggleSelectedCommand = mobileRelayCommandFactory.Create(ToggleIsSelected);

        // Registered after every field is assigned, so a change notification cannot reach a
        // half-built row.
        _selectedSymbolModelIds.ChangedEvent.AddListener(this);
    }

    public void OnCollectionChanged()
    {
        // Pulls state from the shared collection, so a bulk select-all or clear by the parent is
        // reflected in each row.
        IsSelected = _selectedSymbolModelIds.Contains(SymbolModelId);
    }

    public bool IsSelected
    {
        get => _isSelectedField.Get();
        set => _isSelectedField.Set(value);
    }

    public string SymbolNameWithPositionsCount =>
        _symbolNameWithPositionsCountField.Value;

    public IMobileCommand ToggleSelectedCommand { get; }

    public long SymbolModelId { get; }

    /// <summary>
    /// Refreshes the label right away, because the count is a plain field that the calculated field
    /// cannot observe.
    /// </summary>
    public void SetPositionsCount(int count)
    {
        _positionsCount = count;

        _symbolNameWithPositionsCountField.Refresh();
    }

    private string CalculateSymbolNameWithPositionsCount()
    {
        // The null-coalescing applies only to the unselected branch. For example, name "EURUSD"
        // with count 3 gives "EURUSD (3)" when selected and "EURUSD" when not.
        return IsSelected ? $"{_symbolModelName} ({_positionsCount})" : _symbolModelName ?? string.Empty;
    }

    private void OnIsSelectedChanged(bool isSelected)
    {
        // The Contains checks stop duplicate ids and needless removals when this change came from
        // OnCollectionChanged.
        if (isSelected && !_selectedSymbolModelIds.Contains(SymbolModelId))
        {
            _selectedSymbolModelIds.Add(SymbolModelId);
        }

        if (!isSelected && _selectedSymbolModelIds.Contains(SymbolModelId))
        {
            _selectedSymbolModelIds.Remove(SymbolModelId);
        }

        // The label depends on IsSelected, so it must be recomputed whenever selection flips.
        _symbolNameWithPositionsCountField.Refresh();
    }

    private void ToggleIsSelected()
    {
        IsSelected = !IsSelected;
    }

    public override void Dispose()
    {
        // A second call only logs and returns, so teardown never runs twice.
        if (_disposed)
        {
            _logger.DevError($"CTXM-9487 Double dispose is prohibited for {GetType().Name}");
            return;
        }

        _disposed = true;

        // Unsubscribing first stops collection changes from reaching fields that are about to be
        // disposed.
        _selectedSymbolModelIds.ChangedEvent.RemoveListener(this);

        _isSelectedField.Dispose();
        ToggleSelectedCommand.Dispose();

        base.Dispose();
    }
}
