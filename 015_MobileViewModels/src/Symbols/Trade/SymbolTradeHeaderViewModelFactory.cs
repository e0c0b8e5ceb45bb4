/*
 * Shared factory for trade header view models. It keeps the info view model delegate and the
 * quotes factory that every header needs. Each Create call joins them with the caller's symbol
 * context, size context and button states.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.Symbols.Trade.Quotes;

namespace Mobile.ViewModels.Symbols.Trade
{
    [Export(InstanceKind.Singleton, typeof(ISymbolTradeHeaderViewModelFactory))]
    public sealed class SymbolTradeHeaderViewModelFactory : ISymbolTradeHeaderViewModelFactory
    {
        /// <summary>
        /// Forwarded unchanged; each header calls it once in its own constructor with its symbol
        /// context.
        /// </summary>
        private readonly Func<ISymbolContext, ISymbolInfoContextViewModel> _symbolInfoContextViewModelFactory;

        private readonly ISymbolTradeQuotesViewModelFactory _symbolTradeQuotesViewModelFactory;

        public SymbolTradeHeaderViewModelFactory(Func<ISymbolContext, ISymbolInfoContextViewModel> symbolInfoContextViewModelFactory,
                                                 ISymbolTradeQuotesViewModelFactory symbolTradeQuotesViewModelFactory)
        {
            _symbolInfoContextViewModelFactory = symbolInfoContextViewModelFactory;
            _symbolTradeQuotesViewModelFactory = symbolTradeQuotesViewModelFactory;
        }

        public ISymbolTradeHeaderViewModel Create(ISymbolContext symbolContext,
                                                  ISizeContext sizeContext,
                                                  FavoriteButtonStatus favoriteButtonStatus,
                                                  StatusButtonStatus statusButtonStatus)
        {
            // Each call returns a new header whose quotes view model does not exist until the
            // caller invokes Activate on it.
            return new SymbolTradeHeaderViewModel(symbolContext, sizeContext, favoriteButtonStatus, statusButtonStatus, _symbolInfoContextViewModelFactory, _symbolTradeQuotesViewModelFactory);
        }
    }
}
