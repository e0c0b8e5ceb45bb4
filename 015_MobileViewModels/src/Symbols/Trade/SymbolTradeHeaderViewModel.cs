/*
 * Header view model for a symbol's trade screen. The info view model and both button states are
 * fixed in the constructor. The quotes view model exists only between Activate and Deactivate and
 * is built from the symbol and size contexts. Replacing or clearing it raises a property change so
 * bound views follow. Dispose releases the info view model and any quotes view model still alive.
 */
using System;
using Core.Container;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Symbols.Info;
using Mobile.ViewModels.Symbols.Trade.Quotes;

namespace Mobile.ViewModels.Symbols.Trade
{
    /// <summary>
    /// A new header is created per resolve, so each screen owns its own quotes view model.
    /// </summary>
    [Export(InstanceKind.InstancePerDependency, typeof(ISymbolTradeHeaderViewModel))]
    public class SymbolTradeHeaderViewModel : ViewModel, ISymbolTradeHeaderViewModel
    {
        private readonly ISizeContext _sizeContext;

        private readonly ISymbolContext _symbolContext;

        private readonly ISymbolTradeQuotesViewModelFactory _symbolTradeQuotesViewModelFactory;

        /// <summary>
        /// Backing field for QuotesViewModel. It is null before Activate and after Deactivate.
        /// </summary>
        private ISymbolTradeQuotesViewModel _quotesViewModel;

        public SymbolTradeHeaderViewModel(ISymbolContext symbolContext,
                                          ISizeContext sizeContext,
                                          FavoriteButtonStatus favoriteButtonStatus,
                                          StatusButtonStatus statusButtonStatus, 
                                          Func<ISymbolContext, ISymbolInfoContextViewModel> symbolInfoContextViewModelFactory,
                                          ISymbolTradeQuotesViewModelFactory symbolTradeQuotesViewModelFactory)
        {
            _symbolContext = symbolContext;
            _sizeContext = sizeContext;
            // The info view model is built once from the symbol context and kept until Dispose.
            InfoViewModel = symbolInfoContextViewModelFactory(_symbolContext);

            FavoriteButtonStatus = favoriteButtonStatus;
            StatusButtonStatus = statusButtonStatus;
            _symbolTradeQuotesViewModelFactory = symbolTradeQuotesViewModelFactory;
        }

        public void Activate()
        {
            // Quotes are built only here, from the current symbol and size contexts. Assigning
            // through the property raises QuotesViewModel change so bindings pick up the new
            // instance.
            QuotesViewModel = _symbolTradeQuotesViewModelFactory.Create(_symbolContext, _sizeContext);
        }

        public void Deactivate()
        {
            // The quotes view model is disposed before the reference is dropped. The null check
            // allows Deactivate to run when Activate never did, or to run twice.
            QuotesViewModel?.Dispose();

            // Clearing the property notifies bound views. It also keeps a later Dispose from
            // disposing the same quotes view model again.
            QuotesViewModel = null;
        }

        public ISymbolInfoContextViewModel InfoViewModel { get; }
        
        public ISymbolTradeQuotesViewModel QuotesViewModel
        {
            get
            {
                return _quotesViewModel;
            }
            // The setter is private, so only Activate and Deactivate change which quotes view
            // model is exposed.
            private set
            {
                _quotesViewModel = value;
                RaisePropertyChanged(nameof(QuotesViewModel));
            }
        }

        public StatusButtonStatus StatusButtonStatus { get; }
        
        public FavoriteButtonStatus FavoriteButtonStatus { get; }

        /// <summary>
        /// Quotes may be null here if the header was never activated or was already deactivated.
        /// The info view model is always set by the constructor, so it is disposed without a check.
        /// </summary>
        public override void Dispose()
        {
            QuotesViewModel?.Dispose();
            InfoViewModel.Dispose();
            base.Dispose();
        }
    }
}
