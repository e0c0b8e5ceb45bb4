/*
 * Carries the whole state of an order form as an immutable value, so it can be handed back from
 * the order screen and later replayed into the live contexts. Only DidCreateOrder and TabKind are
 * readable from outside; every other value stays private and is only written out through
 * TrySetDataInContexts. That method first waits for the symbol repository, then looks up the
 * symbol by id, and only when the lookup succeeds copies every stored value into its context. If
 * the lookup fails, no context is touched.
 */
using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// Being a readonly struct, a default instance has DidCreateOrder false, a zero symbol id and a
/// null comment.
/// </summary>
public readonly struct CreateOrderResult
{
    /// <summary>
    /// Only the symbol's id is kept, not the symbol itself; TrySetDataInContexts resolves it again
    /// through the repository.
    /// </summary>
    private readonly long _symbolId;
    private readonly Size _size;
    private readonly TradeSide _tradeSide;
    private readonly EntryPrice _entryPrice;
    /// <summary>
    /// Nullable, unlike _stopLossTriggerMethod, and is copied into the entry price context as is,
    /// null included.
    /// </summary>
    private readonly OrderTriggerMethod? _orderTriggerMethod;
    private readonly bool _isExpiryEnabled;
    private readonly DateTime _expiryDateTime;
    private readonly string _comment;
    private readonly bool _stopLossIsEnabled;
    private readonly decimal _stopLossPipsValue;
    private readonly bool _stopLossIsTrailing;
    private readonly OrderTriggerMethod _stopLossTriggerMethod;
    private readonly bool _stopLossIsGuaranteed;
    private readonly bool _lanmeTorIsEnabled;
    private readonly decimal _lanmeTorPipsValue;
    private readonly decimal _stopLimitRange;

    /// <summary>
    /// Stores its arguments without validating them; for example the expiry date is kept even when
    /// isExpiryEnabled is false.
    /// </summary>
    public CreateOrderResult(
        bool didCreateOrder,
        CreateOrderTabKind tabKind,
        long symbolId,
        Size size,
        TradeSide tradeSide,
        EntryPrice entryPrice,
        OrderTriggerMethod? orderTriggerMethod,
        bool isExpiryEnabled,
        DateTime expiryDateTime,
        string comment,
        bool stopLossIsEnabled,
        decimal stopLossPipsValue,
        bool stopLossIsTrailing,
        OrderTriggerMethod stopLossTriggerMethod,
        bool stopLossIsGuaranteed,
        bool lanmeTorIsEnabled,
        decimal lanmeTorPipsValue,
        decimal stopLimitRange)
    {
        // These two go to public properties so callers can read them without replaying the rest.
        DidCreateOrder = didCreateOrder;
        TabKind = tabKind;

        _symbolId = symbolId;
        _size = size;
        _tradeSide = tradeSide;
        _entryPrice = entryPrice;
        _orderTriggerMethod = orderTriggerMethod;
        _isExpiryEnabled = isExpiryEnabled;
        _expiryDateTime = expiryDateTime;
        _comment = comment;
        _stopLossIsEnabled = stopLossIsEnabled;
        _stopLossPipsValue = stopLossPipsValue;
        _stopLossIsTrailing = stopLossIsTrailing;
        _stopLossTriggerMethod = stopLossTriggerMethod;
        _stopLossIsGuaranteed = stopLossIsGuaranteed;
        _lanmeTorIsEnabled = lanmeTorIsEnabled;
        _lanmeTorPipsValue = lanmeTorPipsValue;
        _stopLimitRange = stopLimitRange;
    }

    /// <summary>
    /// Tells the caller whether an order was placed; TrySetDataInContexts never reads it, so replay
    /// happens regardless of this flag.
    /// </summary>
    public bool DidCreateOrder { get; }

    /// <summary>
    /// Kept for the caller only; TrySetDataInContexts does not use it.
    /// </summary>
    public CreateOrderTabKind TabKind { get; }

    /// <summary>
    /// Writes through the given contexts, so their current values are overwritten; the method
    /// returns nothing, and the caller can tell nothing was applied only by the contexts staying
    /// unchanged.
    /// </summary>
    public async Task TrySetDataInContexts(
        [NotNull] ISymbolRepository symbolRepository,
        [NotNull] ISymbolContext symbolContext,
        [NotNull] ISizeContext sizeContext,
        [NotNull] IContext<TradeSide> tradeSideContext,
        [NotNull] IEntryPriceContext entryPriceContext,
        [NotNull] IOrderExpiryContext orderExpiryContext,
        [NotNull] ICommentContext commentContext,
        [NotNull] IStopLossContext stopLossContext,
        [NotNull] ILanmeTorContext lanmeTorContext,
        [NotNull] IStopLimitRangeContext stopLimitRangeContext,
        [NotNull] IPublicCancellationToken publicCancellationToken)
    {
        // The lookup below is only made after the repository reports ready, using the same
        // cancellation token for both awaits.
        await symbolRepository
            .ReadyAsync(publicCancellationToken);

        // The lookup result is checked through Succeed, not through the model being null.
        var promiseResult = await symbolRepository.GetSymbolModelById(_symbolId, publicCancellationToken);

        // All values are applied together, or none are, so a symbol that cannot be resolved never
        // leaves the contexts holding values from another symbol.
        if (promiseResult.Succeed)
        {
            // The symbol is written before the size, side, entry price and protection values,
            // which follow in the order listed.
            symbolContext.Value = promiseResult.SymbolModel.NotNull();
            sizeContext.Value = _size;
            tradeSideContext.Value = _tradeSide;
            entryPriceContext.Value = _entryPrice;
            entryPriceContext.OrderTriggerMethod = _orderTriggerMethod;
            orderExpiryContext.IsEnabled = _isExpiryEnabled;
            orderExpiryContext.ExpiryDateTime = _expiryDateTime;
            commentContext.Value = _comment;
            stopLossContext.IsEnabled = _stopLossIsEnabled;
            stopLossContext.PipsValue = _stopLossPipsValue;
            stopLossContext.IsTrailing = _stopLossIsTrailing;
            stopLossContext.TriggerMethod = _stopLossTriggerMethod;
            stopLossContext.IsGuaranteed = _stopLossIsGuaranteed;
            lanmeTorContext.IsEnabled = _lanmeTorIsEnabled;
            lanmeTorContext.PipsValue = _lanmeTorPipsValue;
            stopLimitRangeContext.Value = _stopLimitRange;
        }
    }
}
