/*
 * Validation rules for the modify pending order page. The three rules are registered in the
 * constructor but do nothing until SetOrder gives them a symbol context and an entry price
 * validator. SetOrder also hooks the symbol's quotes so that every quote reruns the rules. The
 * stop loss and LanmeTor rules compare against the page's current entry price, not the order's,
 * and treat equality as an error. Dispose releases the symbol context created in SetOrder.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Modify;

/// <summary>
/// Checks the modify page's prices as the create page does: the entry price against the order's
/// market (<see cref="IEntryPriceValidator"/>, again on every quote), a buy's stop loss below and
/// its take profit above the entry price, a sell's the other way round.
/// </summary>
[Export(InstanceKind.Transient, typeof(ModifyPendingOrderViewModelValidator))]
public sealed class ModifyPendingOrderViewModelValidator : MobileValidatorBase<ModifyPendingOrderViewModel>, IDisposable
{
    private readonly Func<ISymbolContext, IContext<TradeSide>, IEntryPriceValidator> _entryPriceValidatorFactory;
    private readonly IProtectionValidationMessageProvider _protectionValidationMessageProvider;
    private IEntryPriceValidator? _entryPriceValidator;
    /// <summary>
    /// Created by SetOrder and owned here; it stays null until then, which Dispose checks.
    /// </summary>
    private ISymbolContext? _symbolContext;

    public ModifyPendingOrderViewModelValidator(Func<ISymbolContext, IContext<TradeSide>, IEntryPriceValidator> entryPriceValidatorFactory,
                                                IProtectionValidationMessageProvider protectionValidationMessageProvider)
    {
        _entryPriceValidatorFactory = entryPriceValidatorFactory;
        _protectionValidationMessageProvider = protectionValidationMessageProvider;
        AddRule(vm => vm.EntryPrice, ValidateEntryPrice);
        AddRule(vm => vm.StopLoss, ValidateStopLoss);
        AddRule(vm => vm.LanmeTor, ValidateLanmeTor);
    }

    public void SetOrder(IOrder order)
    {
        _symbolContext = new SymbolContext(order.Symbol);
        _symbolContext.QuotesChanged += OnQuotesChanged;
        // The order's side goes into a new fixed context that nothing here changes.
        _entryPriceValidator = _entryPriceValidatorFactory(_symbolContext, new Context<TradeSide>(order.TradeSide));
        // The rules run again now that the entry price validator exists.
        RaiseRulesChanged();
    }

    private string ValidateEntryPrice(ModifyPendingOrderViewModel viewModel) =>
        viewModel.Order == null ? NoError : _entryPriceValidator?.ValidatePrice(viewModel.EntryPrice, viewModel.Order.OrderType.ToPendingOrderType());

    /// <summary>
    /// Example for a buy with entry 1.1000: a stop loss of 1.0990 passes, while 1.1000 or 1.1010
    /// fails. A sell is reversed, and a null stop loss always passes.
    /// </summary>
    private string ValidateStopLoss(ModifyPendingOrderViewModel viewModel) =>
        viewModel.Order is { } order && viewModel.StopLoss is { } stopLoss
        && (IsBuy(order) ? stopLoss >= viewModel.EntryPrice : stopLoss <= viewModel.EntryPrice)
            ? _protectionValidationMessageProvider.GetStopLossMaximumValueErrorMessage(order.TradeSide, false)
            : NoError;

    /// <summary>
    /// Mirror of the stop loss rule: a buy with entry 1.1000 fails at a LanmeTor of 1.1000 or
    /// below, a sell at 1.1000 or above, and null passes.
    /// </summary>
    private string ValidateLanmeTor(ModifyPendingOrderViewModel viewModel) =>
        viewModel.Order is { } order && viewModel.LanmeTor is { } lanmeTor
        && (IsBuy(order) ? lanmeTor <= viewModel.EntryPrice : lanmeTor >= viewModel.EntryPrice)
            ? _protectionValidationMessageProvider.GetLanmeTorMinimumValueErrorMessage(order.TradeSide, false)
            : NoError;

    private static bool IsBuy(IOrder order) => order.TradeSide == TradeSide.Buy;

    private void OnQuotesChanged(QuoteType quoteType)
    {
        RaiseRulesChanged();
    }

    public void Dispose()
    {
        if (_symbolContext == null)
            return;

        _symbolContext.QuotesChanged -= OnQuotesChanged;
        _symbolContext.Dispose();
    }
}
