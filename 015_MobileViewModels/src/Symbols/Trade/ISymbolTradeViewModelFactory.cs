/*
 * Factory for a trade panel bound to shared symbol and size contexts and a method name string.
 */
using System;
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Symbols.Trade;

public interface ISymbolTradeViewModelFactory
{
    ISymbolTradeViewModel Create(ISymbolContext symbolContext, ISizeContext sizeContext, string methodName);
}
