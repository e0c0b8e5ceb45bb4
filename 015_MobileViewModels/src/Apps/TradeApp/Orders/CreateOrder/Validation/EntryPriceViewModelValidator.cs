/*
 * Wraps IEntryPriceValidator as a view-model rule on Price, passing in the pending order type as
 * well. The rule is re-evaluated whenever the symbol's quotes change, because the entry price is
 * valid only relative to the live bid and ask.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Validation;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;

[Export(typeof(IEntryPriceViewModelValidator))]
public sealed class EntryPriceViewModelValidator : MobileValidatorBase<EntryPriceViewModel>,
    IEntryPriceViewModelValidator
{
    private readonly IEntryPriceValidator _entryPriceValidator;
    private readonly ISymbolContext _symbolContext;

    public EntryPriceViewModelValidator(ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        Func<ISymbolContext, IContext<TradeSide>, IEntryPriceValidator> entryPriceValidatorFactory)
    {
        _symbolContext = symbolContext;
        AddRule(nameof(EntryPriceViewModel.Price), ValidatePrice);
        // The inner validator is built from the same symbol and trade-side contexts this validator
        // watches.
        _entryPriceValidator = entryPriceValidatorFactory(symbolContext, tradeSideContext);

        symbolContext.QuotesChanged += OnQuotesChanged;
        // Raised once at construction so the new rule is evaluated straight away, not only after
        // the first quote change.
        RaiseRulesChanged();
    }

    private string? ValidatePrice(EntryPriceViewModel viewModel)
    {
        return _entryPriceValidator.ValidatePrice(viewModel.Price, viewModel.PendingOrderType);
    }

    private void OnQuotesChanged(QuoteType quoteType)
    {
        RaiseRulesChanged();
    }

    public void Dispose()
    {
        // Only the quote handler needs removing; nothing else here is disposed.
        _symbolContext.QuotesChanged -= OnQuotesChanged;
    }
}
