/*
 * Backs the entry price field of a pending order ticket and shows how far the entered price is
 * from the market. Price and trigger method live in the shared entry price context, so this view
 * model reads and writes through it instead of storing them. Distance is a value source that is
 * rebuilt whenever the price, the side or the trigger method changes. Quote changes refresh only
 * DefaultPrice. Dispose detaches the handlers, then disposes Distance, the digits view model, the
 * base and the validator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Orders;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// Entry price of a pending order. The price and the trigger method are kept in the entry price
/// context; the validator checks the price against the current quotes (a buy limit below the ask,
/// a buy stop above it, and the mirror for a sell).
/// </summary>
public class EntryPriceViewModel : ViewModelWithValidation, IEntryPriceViewModel
{
    private readonly IEntryPriceContext _entryPriceContext;
    private readonly IOrderValuesFactory _orderValuesFactory;
    private readonly ISymbolContext _symbolContext;
    private readonly IThreadSafeValueSourceViewModelFactory _threadSafeValueSourceViewModelFactory;
    private readonly IContext<TradeSide> _tradeSideContext;
    private readonly IListOptionViewModelWithValue<OrderTriggerMethod>[] _triggerMethods;
    private readonly IEntryPriceViewModelValidator _validator;

    /// <summary>
    /// Builds the validator from the two contexts and passes it to the private constructor, which
    /// needs the same instance for the base class and for its own Dispose.
    /// </summary>
    public EntryPriceViewModel(ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        IEntryPriceContext entryPriceContext,
        PendingOrderType pendingOrderType,
        Func<ISymbolContext, IContext<TradeSide>, IEntryPriceViewModelValidator> validatorFactory,
        Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
        IOrderValuesFactory orderValuesFactory,
        IOrderTriggerMethodViewModelsFactory orderTriggerMethodViewModelsFactory,
        IThreadSafeValueSourceViewModelFactory threadSafeValueSourceViewModelFactory,
        IValidationAdapterFactory validationAdapterFactory)
        : this(symbolContext, tradeSideContext, entryPriceContext, pendingOrderType,
               validatorFactory(symbolContext, tradeSideContext), digitsInfoValueSourceFactory, orderValuesFactory,
               orderTriggerMethodViewModelsFactory, threadSafeValueSourceViewModelFactory, validationAdapterFactory)
    {
    }

    private EntryPriceViewModel(ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        IEntryPriceContext entryPriceContext,
        PendingOrderType pendingOrderType,
        IEntryPriceViewModelValidator validator,
        Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
        IOrderValuesFactory orderValuesFactory,
        IOrderTriggerMethodViewModelsFactory orderTriggerMethodViewModelsFactory,
        IThreadSafeValueSourceViewModelFactory threadSafeValueSourceViewModelFactory,
        IValidationAdapterFactory validationAdapterFactory)
        : base(validator, validationAdapterFactory)
    {
        _validator = validator;
        _symbolContext = symbolContext;
        _tradeSideContext = tradeSideContext;
        _entryPriceContext = entryPriceContext;
        _orderValuesFactory = orderValuesFactory;
        _threadSafeValueSourceViewModelFactory = threadSafeValueSourceViewModelFactory;
        PendingOrderType = pendingOrderType;

        // RecreateDistance runs only after every field it reads is set (PendingOrderType, the
        // factories, the contexts). It also runs before the handlers are attached, so the first
        // Distance exists before any event can replace it.
        DigitsInfoViewModel = threadSafeValueSourceViewModelFactory.Create(digitsInfoValueSourceFactory(symbolContext));
        _triggerMethods = orderTriggerMethodViewModelsFactory.CreateAll();
        RecreateDistance();

        _entryPriceContext.ValueChanged += OnPriceChanged;
        _tradeSideContext.ValueChanged += OnTradeSideChanged;
        _symbolContext.QuotesChanged += OnQuotesChanged;
    }

    public PendingOrderType PendingOrderType { get; }

    public decimal? Price
    {
        get => _entryPriceContext.Value.Value;
        // The setter wraps the value in a new EntryPrice and raises no notice itself. Price and
        // Distance notices come through the context's ValueChanged handler, OnPriceChanged.
        set => _entryPriceContext.Value = new EntryPrice(value);
    }

    /// <summary>
    /// The price the field starts from when it is empty: the quote the order would execute at
    /// now.
    /// </summary>
    public decimal? DefaultPrice => _symbolContext.Value?.GetMarketOrderEntryPrice(_tradeSideContext.Value);

    /// <summary>
    /// Falls back to 0 while digits info is not yet known.
    /// </summary>
    public decimal PipSize => DigitsInfoViewModel.Value?.PipSize ?? 0m;

    public IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel { get; }

    public IThreadSafeValueSourceViewModel<decimal?> Distance { get; private set; }

    /// <summary>
    /// Stop orders are triggered by one side of the quote, which the user may choose; a limit
    /// order has no trigger side.
    /// </summary>
    public bool HasTriggerSide => PendingOrderType != PendingOrderType.Limit;

    public IEnumerable<IListOptionViewModelWithValue<OrderTriggerMethod>> TriggerMethods => _triggerMethods;

    public IListOptionViewModelWithValue<OrderTriggerMethod> SelectedTriggerMethod
    {
        // Shows the option whose value matches the context's trigger method. If none matches,
        // including a null method, it shows the first option; the getter does not write that
        // fallback back to the context. The result is null only when the option list is empty.
        get => _triggerMethods.FirstOrDefault(m => m.Value == _entryPriceContext.OrderTriggerMethod) ?? _triggerMethods.FirstOrDefault();
        set
        {
            // A null selection stores a null trigger method. Distance is rebuilt because the
            // trigger method is one of its inputs.
            _entryPriceContext.OrderTriggerMethod = value?.Value;
            RaisePropertyChanged(nameof(SelectedTriggerMethod));
            RecreateDistance();
        }
    }

    private void RecreateDistance()
    {
        var previous = Distance;
        var symbol = _symbolContext.Value;
        var price = Price;

        // With no symbol or no price, Distance is a constant null. Otherwise the trigger method is
        // passed only when HasTriggerSide is true, so a limit order always measures with null
        // whatever method the context holds.
        IValueSourcePerDependency<decimal?> distance = symbol == null || price == null
            ? new ConstantValueSource<decimal?>(null)
            : _orderValuesFactory.CreateCurrentDistanceValue(symbol, _tradeSideContext.Value, price.Value,
                HasTriggerSide ? _entryPriceContext.OrderTriggerMethod : null);
        Distance = _threadSafeValueSourceViewModelFactory.Create(distance);
        RaisePropertyChanged(nameof(Distance));

        // The old source is disposed only after the new one is assigned and announced, so bindings
        // are pointed at the replacement before the old source is torn down.
        previous?.Dispose();
    }

    private void OnPriceChanged()
    {
        RaisePropertyChanged(nameof(Price));
        RecreateDistance();
    }

    private void OnTradeSideChanged()
    {
        RaisePropertyChanged(nameof(DefaultPrice));
        RecreateDistance();
    }

    /// <summary>
    /// Only DefaultPrice depends on the quote here; Distance is rebuilt only on price, side or
    /// trigger method changes.
    /// </summary>
    private void OnQuotesChanged(QuoteType quoteType)
    {
        RaisePropertyChanged(nameof(DefaultPrice));
    }

    public override void Dispose()
    {
        // Handlers are detached first, so no event can rebuild Distance while it is being
        // disposed.
        _entryPriceContext.ValueChanged -= OnPriceChanged;
        _tradeSideContext.ValueChanged -= OnTradeSideChanged;
        _symbolContext.QuotesChanged -= OnQuotesChanged;
        Distance?.Dispose();
        DigitsInfoViewModel.Dispose();
        base.Dispose();
        _validator.Dispose();
    }
}
