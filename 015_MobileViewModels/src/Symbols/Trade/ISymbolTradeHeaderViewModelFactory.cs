/*
 * Factory for the trade header. The caller passes the symbol and size contexts it shares with the
 * header, and the starting states of the status and favorite buttons.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Symbols.Trade
{
    public interface ISymbolTradeHeaderViewModelFactory
    {
        ISymbolTradeHeaderViewModel Create(ISymbolContext symbolContext, ISizeContext sizeContext, FavoriteButtonStatus favoriteButtonStatus, StatusButtonStatus statusButtonStatus);
    }
}
