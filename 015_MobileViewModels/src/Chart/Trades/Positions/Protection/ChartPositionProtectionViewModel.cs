/*
 * A view model for one protection line drawn across a position on the chart. It joins the stored
 * protection, a dirty price source holding the value being dragged, a validity source and the
 * entry price source into calculated fields for price, state and color. Events from the
 * protection, the position's spot price and both value sources refresh those fields. A gesture
 * runs TouchDown, then Scroll calls while dragging, then TouchUp, which commits the dragged price
 * through ModifyProtection. CancelScroll or SetIsSelected discards the dirty value instead.
 * Dispose undoes every subscription made in the constructor.
 */
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Protection;
using Mobile.Domain.Promises;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using System;
using System.Threading.Tasks;

#pragma warning disable SA1402

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public class ChartPositionProtectionViewModel : BoundsViewModelBase, IChartProtectionViewModel
{
    private readonly ICalculatedField<bool> _canModifyProtectionField;
    private readonly ICalculatedField<int> _directionCoefficientField;
    private readonly ICalculatedField<double> _entryPriceField;
    private readonly IEntryPriceValidatableValueSource _entryPriceValidatableValueSource;
    private readonly IPositionProtection _positionProtection;
    private readonly IProtectionAdditionDetector _protectionAdditionDetector;
    private readonly ICalculatedField<ProtectionColor> _protectionColorField;
    private readonly IProtectionIsValidValueSource _protectionIsValidValueSource;
    private readonly ICalculatedField<double?> _protectionPriceField;
    private readonly IProtectionPriceValueSource _protectionPriceValueSource;
    private readonly IProtectionViewModelStateCalculator _protectionViewModelStateCalculator;
    private readonly ICalculatedField<ProtectionViewModelState> _stateField;
    private readonly ISymbolContext _symbolContext;
    private readonly ITradeSideContext _tradeSideContext;
    /// <summary>
    /// The price to show as a placeholder line when the protection has no stored price; it is only
    /// applied in TouchDown.
    /// </summary>
    private double _dirtyPrice;
    private bool _isSelected;
    /// <summary>
    /// True for about 80 ms after each TouchDown, so a quick tap is not committed as a drag.
    /// </summary>
    private bool _needsToPreventSingleClick;

    public ChartPositionProtectionViewModel(
        IPositionProtection positionProtection,
        IEntryPriceValidatableValueSource entryPriceValidatableValueSource,
        IPanelContext panelContext,
        Func<IPositionProtection, IProtectionPriceValueSource> protectionPriceValueSourceFactory,
        IPositionProtectionDetailsViewModelFactory positionProtectionDetailsViewModelFactory,
        IProtectionViewModelStateCalculator protectionViewModelStateCalculator,
        IPositionProtectionIsValidValueSourceFactory positionProtectionIsValidValueSourceFactory,
        IProtectionContextFactory protectionContextFactory,
        IProtectionAdditionDetector protectionAdditionDetector)
    {
        _positionProtection = positionProtection;
        _entryPriceValidatableValueSource = entryPriceValidatableValueSource;
        _protectionPriceValueSource = protectionPriceValueSourceFactory(_positionProtection);
        _symbolContext = protectionContextFactory.CreateSymbolContext(positionProtection.Symbol);
        _tradeSideContext = protectionContextFactory.CreateTradeSideContext(positionProtection);
        _protectionIsValidValueSource = positionProtectionIsValidValueSourceFactory.Create(
            _symbolContext,
            _tradeSideContext,
            positionProtection,
            _protectionPriceValueSource);
        PanelContext = panelContext;
        _protectionViewModelStateCalculator = protectionViewModelStateCalculator;
        _protectionAdditionDetector = protectionAdditionDetector;

        // Both handlers refresh all calculated fields, so a protection update or a spot price tick
        // re-reads every derived value.
        _positionProtection.Updated += RefreshCalculatedFields;
        _protectionPriceValueSource.Invalidated += OnProtectionPriceInvalidated;
        _positionProtection.Position.SpotPriceChanged += RefreshCalculatedFields;

        _directionCoefficientField = CalculatedFields.CreateCalculatedField(this, nameof(DirectionCoefficient), GetDirectionCoefficient);
        _entryPriceField = CalculatedFields.CreateCalculatedField(this, nameof(EntryPrice), GetEntryPrice);
        _protectionPriceField = CalculatedFields.CreateCalculatedField(this, nameof(ProtectionPrice), () => _protectionPriceValueSource.Value);
        _canModifyProtectionField = CalculatedFields.CreateCalculatedField(this, nameof(CanModifyProtection), () => _protectionIsValidValueSource.Value);
        _stateField = CalculatedFields.CreateCalculatedField(this, nameof(State), GetState);
        // This field is seeded with GetProtectionColor(), which reads State and
        // CanModifyProtection. It must therefore be created after _stateField and
        // _canModifyProtectionField.
        _protectionColorField = CalculatedFields.CreateCalculatedField(this, nameof(ProtectionColor), GetProtectionColor, GetProtectionColor());

        ProtectionDetails = positionProtectionDetailsViewModelFactory.Create(_positionProtection, _protectionPriceValueSource, _entryPriceValidatableValueSource);
        ColorsViewModel = PanelContext.ChartContext.ColorsViewModel;

        // This handler refreshes only EntryPrice, not the state or color that depend on other
        // sources.
        _entryPriceValidatableValueSource.Invalidated += OnEntryPriceValidatableInvalidated;
    }

    public bool CanModifyProtection => _canModifyProtectionField.Value;

    public IChartColorsForUIThreadViewModel ColorsViewModel { get; }

    public ProtectionColor ProtectionColor => _protectionColorField.Value;

    public IPanelContext PanelContext { get; }

    public double EntryPrice => _entryPriceField.Value;

    public double? ProtectionPrice => _protectionPriceField.Value;

    public int DirectionCoefficient => _directionCoefficientField.Value;

    public ProtectionViewModelState State => _stateField.Value;

    public IProtectionDetailsViewModel ProtectionDetails { get; }

    /// <summary>
    /// The state and color refresh first, and then any dragged price is dropped. Selecting or
    /// deselecting a line therefore always shows the stored protection price again.
    /// </summary>
    public void SetIsSelected(bool isTradeSelected)
    {
        _isSelected = isTradeSelected;

        _stateField.Refresh();
        _protectionColorField.Refresh();

        ResetProtectionPrice();
    }

    public void SetDirtyPrice(double dirtyPrice)
    {
        _dirtyPrice = dirtyPrice;
    }

    /// <summary>
    /// The price is rounded with the symbol's digits before it is stored as the dirty value and
    /// forwarded to the protection. The chart line and the protection then see the same value.
    /// </summary>
    public void Scroll(double price)
    {
        var roundedPrice = _positionProtection.Symbol.DigitsInfo.RoundPrice(price);
        _protectionPriceValueSource.SetDirtyValue(roundedPrice);
        _positionProtection.Scroll(roundedPrice);
    }

    public void CancelScroll()
    {
        ResetProtectionPrice();
    }

    /// <summary>
    /// Suppose TouchDown ran at 0 ms. A TouchUp at 50 ms finds the flag still set, so the dirty
    /// price is discarded. A TouchUp at 200 ms in the Dragging or NotExistedVisible state commits
    /// it. Any other state does nothing.
    /// </summary>
    public void TouchUp()
    {
        if (_needsToPreventSingleClick || !CanModifyProtection)
        {
            ResetProtectionPrice();
            _stateField.Refresh();
            return;
        }

        if (_stateField.Value == ProtectionViewModelState.NotExistedVisible ||
            _stateField.Value == ProtectionViewModelState.Dragging)
        {
            OnTouchUpSuccess();
        }
    }

    /// <summary>
    /// This method is async void, so callers can't await it. The flag is cleared by the
    /// continuation after the delay, not by the caller.
    /// </summary>
    public async void TouchDown()
    {
        // This runs before the refresh so that the state calculator already sees the placeholder
        // price.
        SetDirtyPriceForFakeProtectionIfNeed();

        _stateField.Refresh();
        _protectionColorField.Refresh();
        _needsToPreventSingleClick = true;

        await Task.Delay(80);

        _needsToPreventSingleClick = false;
    }

    public void ResetProtectionPrice()
    {
        _protectionPriceValueSource.SetDirtyValue(null);
    }

    /// <summary>
    /// A value from the entry price source, such as an edited entry price, wins. Otherwise the
    /// protection's own decimal entry price is used, converted to double.
    /// </summary>
    private double GetEntryPrice()
    {
        return _entryPriceValidatableValueSource.Value ?? (double)_positionProtection.EntryPrice;
    }

    private void OnEntryPriceValidatableInvalidated()
    {
        _entryPriceField.Refresh();
    }

    /// <summary>
    /// The placeholder is used only when the line is selected and the protection has no stored
    /// price. That lets a not-yet-existing protection appear at _dirtyPrice.
    /// </summary>
    private void SetDirtyPriceForFakeProtectionIfNeed()
    {
        if (_isSelected && !_positionProtection.ProtectionPrice.HasValue)
        {
            _protectionPriceValueSource.SetDirtyValue(_dirtyPrice);
        }
    }

    private void OnTouchUpSuccess()
    {
        var protectionPrice = _protectionPriceValueSource.Value;

        // If the dragged price equals what is stored, no request is sent, and the dirty value
        // stays until something else resets it.
        if (!_positionProtection.HasProtectionPriceChanges(protectionPrice))
        {
            return;
        }

        var promise = _positionProtection.ModifyProtection(protectionPrice);

        // The dirty value is cleared when the promise completes, whatever argument it passes, so
        // the line falls back to the stored price.
        promise.OnCompleted(_ =>
        {
            ResetProtectionPrice();
        });

        _protectionAdditionDetector.ObservePromise(promise, _positionProtection, protectionPrice);
    }

    /// <summary>
    /// The checks run in a fixed order. A NotExistedVisible line is ReadyToCreate even if it can't
    /// be modified, and Disabled only applies after that. Otherwise the color follows the trade
    /// side.
    /// </summary>
    private ProtectionColor GetProtectionColor()
    {
        if (State == ProtectionViewModelState.NotExistedVisible)
        {
            return ProtectionColor.ReadyToCreate;
        }

        if (!CanModifyProtection)
        {
            return ProtectionColor.Disabled;
        }

        return _positionProtection.TradeSide.ToProtectionColor();
    }

    private void OnProtectionPriceInvalidated()
    {
        RefreshCalculatedFields();
    }

    private ProtectionViewModelState GetState()
    {
        return _protectionViewModelStateCalculator.GetState(_isSelected, _protectionPriceValueSource.Value, CanModifyProtection);
    }

    private int GetDirectionCoefficient()
    {
        return _positionProtection.GetDirectionCoefficient();
    }

    /// <summary>
    /// These refresh in order: state comes after the price and validity fields it reads, and color
    /// comes last because it reads state.
    /// </summary>
    private void RefreshCalculatedFields()
    {
        _directionCoefficientField.Refresh();
        _entryPriceField.Refresh();
        _protectionPriceField.Refresh();
        _canModifyProtectionField.Refresh();
        _stateField.Refresh();
        _protectionColorField.Refresh();
    }

    /// <summary>
    /// Handlers are removed before the sources they observe are disposed. The validity source is
    /// disposed with a null check.
    /// </summary>
    public override void Dispose()
    {
        _entryPriceValidatableValueSource.Invalidated -= OnEntryPriceValidatableInvalidated;

        _tradeSideContext.Dispose();
        _symbolContext.DisposeIfDisposable();

        _positionProtection.Updated -= RefreshCalculatedFields;
        _protectionPriceValueSource.Invalidated -= OnProtectionPriceInvalidated;
        _positionProtection.Position.SpotPriceChanged -= RefreshCalculatedFields;

        ProtectionDetails.Dispose();
        _protectionPriceValueSource.Dispose();
        _protectionIsValidValueSource?.Dispose();

        base.Dispose();
    }
}
