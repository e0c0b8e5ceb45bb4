/*
 * Wires the shared contexts of an order form into the values that one protection editor needs.
 * IsEnabled and PipsValue read and write the protection context directly and re-raise its change
 * events. The estimated price is built from symbol, side, entry price and protection context. The
 * gross profit is computed from that estimated price source together with symbol, size, entry
 * price and side. Subclasses supply only the default pips distance.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Controls.Base;

/// <summary>
/// Editor of one protection (stop loss or take profit) of a new order. IsEnabled and PipsValue
/// are kept in the protection context; the estimated price, the gross profit and the share of the
/// balance follow the symbol, size, side, entry price and pips.
/// </summary>
public abstract class SymbolProtectionViewModel : ViewModelWithValidation, ISymbolProtectionViewModel
{
    private readonly IProtectionContext _protectionContext;
    private readonly IFormattedGrossProfitInDepositAssetValueSource _grossProfitValueSource;
    private readonly IEstimatedPriceValueSource _estimatedPriceValueSource;

    protected SymbolProtectionViewModel(IContext<TradeSide> tradeSideContext,
                                        IAbstractValidator validator,
                                        IEntryPriceValueSource entryPriceValueSource,
                                        ISymbolContext symbolContext,
                                        Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
                                        ISizeContext sizeContext,
                                        IProfitValuesFactory profitValuesFactory,
                                        IEstimatedPriceValueSourceFactory estimatedPriceValueSourceFactory,
                                        IProtectionContext protectionContext,
                                        IValidationAdapterFactory validationAdapterFactory)
        : base(validator, validationAdapterFactory)
    {
        TradeSideContext = tradeSideContext;
        EntryPriceValueSource = entryPriceValueSource;
        SymbolContext = symbolContext;
        SizeContext = sizeContext;
        _protectionContext = protectionContext;

        // The digits info follows the symbol context through the factory-built source.
        DigitsInfoViewModel = digitsInfoValueSourceFactory(symbolContext).ToThreadSafeViewModel();

        // Created before the gross profit source, which takes it as an input.
        _estimatedPriceValueSource = estimatedPriceValueSourceFactory.Create(symbolContext, tradeSideContext, entryPriceValueSource, protectionContext);
        EstimatedPriceViewModel = _estimatedPriceValueSource.ToThreadSafeViewModel();

        _grossProfitValueSource = profitValuesFactory.GrossProfitInDepositAsset(symbolContext, sizeContext, _estimatedPriceValueSource, entryPriceValueSource, tradeSideContext);
        // Gross profit is read on demand, so its invalidation is turned into a property change for
        // bindings.
        _grossProfitValueSource.Invalidated += OnGrossProfitInvalidated;

        // The percentage source makes its own subscriptions to the symbol, size and pips contexts;
        // this class only disposes its wrapper.
        BalancePercent = new ProtectionBalancePercentValueSource(symbolContext, sizeContext, protectionContext, profitValuesFactory).ToThreadSafeViewModel();

        _protectionContext.IsEnabledChanged += OnIsEnabledChanged;
        _protectionContext.PipsValueChanged += OnPipsValueChanged;
        SymbolContext.ValueChanged += OnSymbolChanged;
    }

    protected IContext<TradeSide> TradeSideContext { get; }

    protected IEntryPriceValueSource EntryPriceValueSource { get; }

    protected ISymbolContext SymbolContext { get; }

    protected ISizeContext SizeContext { get; }

    /// <summary>
    /// Stored in the protection context, so edits made by another view model on the same context
    /// reach this one through IsEnabledChanged.
    /// </summary>
    public bool IsEnabled
    {
        get => _protectionContext.IsEnabled;
        set => _protectionContext.IsEnabled = value;
    }

    public decimal PipsValue
    {
        get => _protectionContext.PipsValue;
        set => _protectionContext.PipsValue = value;
    }

    /// <summary>
    /// No bound unless a subclass sets one; the validator reports distances that are too small.
    /// </summary>
    public virtual decimal? MaxPipsValue => null;

    public virtual decimal? MinPipsValue => null;

    /// <summary>
    /// Subclasses look it up on each read; OnSymbolChanged announces it again whenever the symbol
    /// context changes.
    /// </summary>
    public abstract decimal PipsDefaultValue { get; }

    public IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel { get; }

    public IThreadSafeValueSourceViewModel<string> BalancePercent { get; }

    /// <summary>
    /// Reads the source's current value each time; no copy is kept.
    /// </summary>
    public string GrossProfit => _grossProfitValueSource.Value;

    public IThreadSafeValueSourceViewModel<decimal?> EstimatedPriceViewModel { get; }

    private void OnIsEnabledChanged() => RaisePropertyChanged(nameof(IsEnabled));

    private void OnPipsValueChanged() => RaisePropertyChanged(nameof(PipsValue));

    private void OnGrossProfitInvalidated() => RaisePropertyChanged(nameof(GrossProfit));

    /// <summary>
    /// The default distance depends on the symbol, so a symbol change must be announced even though
    /// no stored value changed.
    /// </summary>
    private void OnSymbolChanged() => RaisePropertyChanged(nameof(PipsDefaultValue));

    public override void Dispose()
    {
        // Handlers are removed before the sources they listen to are disposed.
        _protectionContext.IsEnabledChanged -= OnIsEnabledChanged;
        _protectionContext.PipsValueChanged -= OnPipsValueChanged;
        SymbolContext.ValueChanged -= OnSymbolChanged;
        _grossProfitValueSource.Invalidated -= OnGrossProfitInvalidated;
        _grossProfitValueSource.Dispose();
        BalancePercent.Dispose();
        EstimatedPriceViewModel.Dispose();
        DigitsInfoViewModel.Dispose();
        base.Dispose();
    }
}
