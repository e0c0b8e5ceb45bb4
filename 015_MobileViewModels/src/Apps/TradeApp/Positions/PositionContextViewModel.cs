/*
 * Presents one position from a position context, both for display and for building a deep-link
 * position. It shows formatted net profit and used margin, entry and estimated close quotes, and
 * two distances read from a calculated-values helper that it creates and owns. Each shown value is
 * a calculated field that is recomputed only when refreshed; context events, helper recalculations
 * and deposit-asset changes pick which fields refresh. Size, direction, stop loss and LanmeTor are
 * editable properties seeded once, and two error flags combine into HasErrors, which gates
 * GetPosition.
 */
using Core.Binding;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Sizes;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

public sealed class PositionContextViewModel : ViewModel, IPositionContextViewModel
{
    private readonly IDepositAssetDigitsEagerValueSource _depositAssetDigitsEagerValueSource;
    private readonly IDepositAssetNameEagerValueSource _depositAssetNameEagerValueSource;
    private readonly ICalculatedField<Quote> _entryPriceField;
    private readonly ICalculatedField<Quote?> _estimatedClosePriceField;
    private readonly ICalculatedField<bool> _hasErrorsField;
    private readonly IThreadSafeField<bool> _isProtectionHasErrorsField;
    private readonly IThreadSafeField<bool> _mainHasErrorsField;
    private readonly ICalculatedField<string> _marginField;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly ICalculatedField<decimal?> _netProfitField;
    private readonly ICalculatedField<string> _netProfitTextField;
    private readonly IPositionContext _positionContext;
    private readonly IPositionContextCalculatedValues _positionContextCalculatedValues;
    private readonly ICalculatedField<decimal?> _stopLossDistanceField;
    private readonly ICalculatedField<decimal?> _lanmeTorDistanceField;

    public PositionContextViewModel(IPositionContext positionContext,
        Func<IPositionContext, IPositionContextCalculatedValues> calculatedValuesFactory,
        IDepositAssetDigitsEagerValueSource depositAssetDigitsEagerValueSource,
        IDepositAssetNameEagerValueSource depositAssetNameEagerValueSource,
        IMoneyFormatter moneyFormatter)
    {
        _positionContext = positionContext;
        // The helper is created per context and owned here; Dispose disposes it.
        _positionContextCalculatedValues = calculatedValuesFactory(positionContext);
        _depositAssetDigitsEagerValueSource = depositAssetDigitsEagerValueSource;
        _depositAssetNameEagerValueSource = depositAssetNameEagerValueSource;
        _moneyFormatter = moneyFormatter;

        _netProfitTextField = this.CreateCalculatedField(nameof(NetProfitText), CalculateNetProfitText);
        _netProfitField = this.CreateCalculatedField(nameof(NetProfit), () => Position.Profits.NetProfit);
        _marginField = this.CreateCalculatedField(nameof(MarginText), CalculateMarginText);
        _stopLossDistanceField = this.CreateCalculatedField(nameof(StopLossDistance), () => _positionContextCalculatedValues.StopLossDistance);
        _lanmeTorDistanceField = this.CreateCalculatedField(nameof(LanmeTorDistance), () => _positionContextCalculatedValues.LanmeTorDistance);
        
        // Setting either flag refreshes _hasErrorsField, whose change callback raises
        // HasErrorsChanged. Nothing in the constructor sets the flags, so _hasErrorsField exists
        // before any callback runs.
        _mainHasErrorsField = this.CreateMutable<bool>(RefreshHasErrors);
        _isProtectionHasErrorsField = this.CreateMutable<bool>(RefreshHasErrors);
        _hasErrorsField = this.CreateCalculatedField(nameof(HasErrors), () => MainHasErrors || IsProtectionHasErrors, () => HasErrorsChanged?.Invoke());
        // Raw prices are turned into quotes with the position's symbol.
        _entryPriceField = this.CreateCalculatedField(nameof(EntryPrice), () => Position.EntryPrice.ToQuote(_positionContext.Value.Symbol));
        _estimatedClosePriceField =
            this.CreateCalculatedField(nameof(EstimatedClosePrice), () => Position.EstimatedClosePrice.ToQuote(_positionContext.Value.Symbol));

        _positionContext.PositionRecalculated += OnPositionRecalculated;
        _positionContext.PositionUpdated += OnPositionUpdated;

        _positionContextCalculatedValues.Recalculated += OnPositionContextCalculatedValuesRecalculated;
        _depositAssetDigitsEagerValueSource.Invalidated += RefreshDepositAssetDependentFields;
        _depositAssetNameEagerValueSource.Invalidated += RefreshDepositAssetDependentFields;

        // Seeded once from the position and not refreshed on PositionUpdated, so later assignments
        // are kept.
        Direction = _positionContext.Value.TradeSide;
        Size = _positionContext.Value.Size;
    }

    private IPosition Position => _positionContext.Value;

    public IPositionForDeepLink GetPosition()
    {
        // Returns null when either error flag is set, so callers must check for null. Otherwise
        // size, direction, stop loss and LanmeTor come from this view model's editable properties,
        // while symbol name and comment come from the live position.
        if (HasErrors)
            return null!;

        return new PositionForDeepLink(
            Size,
            Direction,
            Position.SymbolName,
            StopLoss,
            LanmeTor,
            Position.Comment);
    }

    public string NetProfitText => _netProfitTextField.Value;
    public decimal? NetProfit => _netProfitField.Value;
    public string MarginText => _marginField.Value;
    public decimal? StopLossDistance => _stopLossDistanceField.Value;
    public decimal? LanmeTorDistance => _lanmeTorDistanceField.Value;
    public Quote EntryPrice => _entryPriceField.Value;
    public Quote? EstimatedClosePrice => _estimatedClosePriceField.Value;
    public TradeSide Direction { get; set; }
    public Size Size { get; set; }

    public bool MainHasErrors
    {
        get => _mainHasErrorsField.Get();
        set => _mainHasErrorsField.Set(value);
    }

    public bool HasErrors => _hasErrorsField.Value;
    public decimal? StopLoss { get; set; }
    public decimal? LanmeTor { get; set; }

    public bool IsProtectionHasErrors
    {
        get => _isProtectionHasErrorsField.Get();
        set => _isProtectionHasErrorsField.Set(value);
    }

    public event Action? HasErrorsChanged;

    private void RefreshHasErrors()
    {
        _hasErrorsField.Refresh();
    }

    /// <summary>
    /// Margin and net profit text embed the deposit asset name and digits, so an invalidation of
    /// either source must reformat both.
    /// </summary>
    private void RefreshDepositAssetDependentFields()
    {
        _marginField.Refresh();
        _netProfitTextField.Refresh();
    }

    private string CalculateMarginText()
    {
        return string.Format(MobileStrings.UsedMarginColon_0_,
            _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(Position.UsedMargin,
                _depositAssetNameEagerValueSource.Value, _depositAssetDigitsEagerValueSource.Value));
    }

    /// <summary>
    /// A null net profit shows as a dash. With a profit of 12.5, the formatter gets 12.5 with the
    /// current deposit asset name and digits.
    /// </summary>
    private string CalculateNetProfitText()
    {
        var netProfit = Position.Profits.NetProfit;
        return netProfit is null
            ? "-"
            : _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(netProfit.Value,
                _depositAssetNameEagerValueSource.Value, _depositAssetDigitsEagerValueSource.Value);
    }

    /// <summary>
    /// The helper swaps its value sources on a position update without raising Recalculated, so
    /// OnPositionUpdated calls this as well.
    /// </summary>
    private void OnPositionContextCalculatedValuesRecalculated()
    {
        _stopLossDistanceField.Refresh();
        _lanmeTorDistanceField.Refresh();
    }

    /// <summary>
    /// A full update refreshes every position-derived field: margin, entry price, both distances,
    /// then the recalculation set.
    /// </summary>
    private void OnPositionUpdated()
    {
        _marginField.Refresh();
        _entryPriceField.Refresh();
        OnPositionContextCalculatedValuesRecalculated();
        OnPositionRecalculated();
    }

    /// <summary>
    /// Recalculation refreshes only close price and profit fields; margin and entry price wait for
    /// a full update.
    /// </summary>
    private void OnPositionRecalculated()
    {
        _estimatedClosePriceField.Refresh();
        _netProfitTextField.Refresh();
        _netProfitField.Refresh();
    }

    /// <summary>
    /// All handlers are removed before the helper and the flag fields are disposed.
    /// </summary>
    public override void Dispose()
    {
        _positionContext.PositionRecalculated -= OnPositionRecalculated;
        _positionContext.PositionUpdated -= OnPositionUpdated;
        _depositAssetDigitsEagerValueSource.Invalidated -= RefreshDepositAssetDependentFields;
        _depositAssetNameEagerValueSource.Invalidated -= RefreshDepositAssetDependentFields;

        _positionContextCalculatedValues.Recalculated -= OnPositionContextCalculatedValuesRecalculated;
        _depositAssetDigitsEagerValueSource.Invalidated -= RefreshDepositAssetDependentFields;
        _depositAssetNameEagerValueSource.Invalidated -= RefreshDepositAssetDependentFields;
        _positionContextCalculatedValues.Dispose();

        _isProtectionHasErrorsField.Dispose();
        _mainHasErrorsField.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Snapshot returned by GetPosition; as a record it compares by value.
    /// </summary>
    private record PositionForDeepLink(
        Size Size,
        TradeSide TradeSide,
        string SymbolName,
        decimal? StopLoss,
        decimal? LanmeTor,
        string Comment
        ) : IPositionForDeepLink;
}
