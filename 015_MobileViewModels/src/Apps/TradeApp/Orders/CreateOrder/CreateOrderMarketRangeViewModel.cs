/*
 * Exposes a market order ticket's range setting and keeps its availability in step with the
 * symbol, the trade side and the quotes. Availability is computed once in the constructor and then
 * recomputed on every symbol, side or quote change. A property-changed notice is raised only when
 * availability flips. Dispose removes the three handlers before disposing the digits view model
 * and the base.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.Base.MarketRange;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// The market range (maximum slippage, 0 to 100 pips) of a market order ticket, kept in the create-order memento and
/// validated with the symbol's slippage rules. A range is measured from the quote the order enters at, so it is
/// available only while that quote is known; a tap on the unavailable range says so.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IMarketRangeViewModel))]
public sealed class CreateOrderMarketRangeViewModel : MarketRangeViewModelBase
{
    /// <summary>
    /// Upper bound reported by MaxValue; the lower bound is the domain constant returned by
    /// MinValue.
    /// </summary>
    private const decimal MaxRangeInPips = 100m;

    private readonly ISymbolContext _symbolContext;
    private readonly IContext<TradeSide> _tradeSideContext;
    private readonly IToastService _toastService;
    /// <summary>
    /// Cached, so RefreshIsAvailable can tell whether the value actually changed and bindings read
    /// a stable value between events.
    /// </summary>
    private bool _isAvailable;

    public CreateOrderMarketRangeViewModel(ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        CreateOrderMarketRangeViewModelMemento memento,
        ISymbolMarketRangeViewModelValidatorFactory validatorFactory,
        Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
        IToastService toastService,
        IValidationAdapterFactory validationAdapterFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
        : base(memento, validatorFactory.Create(symbolContext), validationAdapterFactory, mobileRelayCommandFactory)
    {
        _symbolContext = symbolContext;
        _tradeSideContext = tradeSideContext;
        _toastService = toastService;
        DigitsInfoViewModel = digitsInfoValueSourceFactory(symbolContext).ToThreadSafeViewModel();
        // Computed before the handlers are attached, so the first value does not wait for an
        // event.
        _isAvailable = CalculateIsAvailable();

        _symbolContext.ValueChanged += RefreshIsAvailable;
        _symbolContext.QuotesChanged += OnQuotesChanged;
        _tradeSideContext.ValueChanged += RefreshIsAvailable;
    }

    public override bool IsAvailable => _isAvailable;

    public override decimal MaxValue => MaxRangeInPips;

    public override decimal MinValue => Domain.Constants.MinimumPipsForMarketRange;

    public override IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel { get; }

    protected override void OnNotAvailableCommand() =>
        _toastService.ShowSingleToast(MobileStrings.NewMarketOrderView_MarketRangeDisabledCheckBoxToolTip);

    /// <summary>
    /// True only when a symbol is set and it yields an entry price for the current side. A null
    /// symbol or a missing quote gives false.
    /// </summary>
    private bool CalculateIsAvailable() => _symbolContext.Value?.GetMarketOrderEntryPrice(_tradeSideContext.Value) != null;

    /// <summary>
    /// Every quote type triggers the same recheck; the quote type argument is ignored.
    /// </summary>
    private void OnQuotesChanged(QuoteType quoteType) => RefreshIsAvailable();

    private void RefreshIsAvailable()
    {
        var isAvailable = CalculateIsAvailable();
        // Returning early on an unchanged value avoids raising a notice on every quote tick.
        if (_isAvailable == isAvailable)
        {
            return;
        }

        _isAvailable = isAvailable;
        RaisePropertyChanged(nameof(IsAvailable));
    }

    public override void Dispose()
    {
        // Detaches the same three handlers attached in the constructor, so quote updates stop
        // reaching a disposed instance.
        _symbolContext.ValueChanged -= RefreshIsAvailable;
        _symbolContext.QuotesChanged -= OnQuotesChanged;
        _tradeSideContext.ValueChanged -= RefreshIsAvailable;
        DigitsInfoViewModel.Dispose();
        base.Dispose();
    }
}
