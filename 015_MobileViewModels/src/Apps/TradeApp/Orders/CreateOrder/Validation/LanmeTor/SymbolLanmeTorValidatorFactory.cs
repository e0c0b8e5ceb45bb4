/*
 * Builds SymbolLanmeTorValidator instances for market or pending orders from shared providers. The
 * two builders differ in three ways: the isMarket flag given to both inner validators, the
 * value-source method used, and, for pending orders, the entry price context. Each validator gets
 * new inner validators and a point-size validator for its symbol context.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.Validation.Protection;
using StrongInject;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;

[Export(typeof(ISymbolLanmeTorValidatorFactory), InstanceKind.NewInstancePerAppContainer)]
public class SymbolLanmeTorValidatorFactory : ISymbolLanmeTorValidatorFactory
{
    /// <summary>
    /// Called once per validator, so no point-size validator is shared between symbol contexts.
    /// </summary>
    private readonly Func<ISymbolContext, IPointSizeValidator> _pointSizeValidatorFactory;
    private readonly IProtectionValidationMessageProvider _protectionValidationMessageProvider;
    private readonly ILanmeTorMinDistanceValueSourceFactory _lanmeTorMinDistanceValueSourceFactory;

    public SymbolLanmeTorValidatorFactory(Func<ISymbolContext, IPointSizeValidator> pointSizeValidatorFactory,
        ILanmeTorMinDistanceValueSourceFactory lanmeTorMinDistanceValueSourceFactory,
        IProtectionValidationMessageProvider protectionValidationMessageProvider)
    {
        _pointSizeValidatorFactory = pointSizeValidatorFactory;
        _lanmeTorMinDistanceValueSourceFactory = lanmeTorMinDistanceValueSourceFactory;
        _protectionValidationMessageProvider = protectionValidationMessageProvider;
    }

    public ISymbolLanmeTorValidator CreateValidatorForMarketOrder(ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext)
    {
        // The value source is passed as a lambda, so the SymbolLanmeTorValidator constructor
        // creates it and owns its disposal.
        return new SymbolLanmeTorValidator(
            new MinLanmeTorPipsValueValidator(tradeSideContext, true,
                _protectionValidationMessageProvider),
            new LanmeTorPipsRangeValidator(tradeSideContext, true,
                _protectionValidationMessageProvider),
            GetPointSizeValidator(symbolContext),
            () => _lanmeTorMinDistanceValueSourceFactory.CreateValueSourceForMarketOrder(symbolContext,
                tradeSideContext));
    }

    public ISymbolLanmeTorValidator CreateValidatorForPendingOrder(ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext, IEntryPriceContext entryPriceContext)
    {
        // Pending orders use false for isMarket, and they thread the entry price context into the
        // distance value source.
        return new SymbolLanmeTorValidator(
            new MinLanmeTorPipsValueValidator(tradeSideContext, false,
                _protectionValidationMessageProvider),
            new LanmeTorPipsRangeValidator(tradeSideContext, false,
                _protectionValidationMessageProvider),
            GetPointSizeValidator(symbolContext),
            () => _lanmeTorMinDistanceValueSourceFactory.CreateValueSourceForPendingOrder(symbolContext,
                tradeSideContext, entryPriceContext));
    }

    private IPointSizeValidator GetPointSizeValidator(ISymbolContext symbolContext)
    {
        return _pointSizeValidatorFactory(symbolContext);
    }
}
