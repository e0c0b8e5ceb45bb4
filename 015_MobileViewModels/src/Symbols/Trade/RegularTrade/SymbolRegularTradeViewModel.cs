/*
 * Gives a symbol view two navigation commands that push the create order screen. Only the symbol's
 * name and the side are passed, and the name is read from the symbol context when the command
 * runs. A symbol changed after construction is therefore the one that opens. Dispose releases both
 * commands.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Symbols.Trade.RegularTrade
{
    /// <summary>
    /// Sell and buy open the new order screen for the symbol the context holds at the tap, on that side.
    /// </summary>
    [Export(InstanceKind.InstancePerDependency, typeof(ISymbolRegularTradeViewModel))]
    public sealed class SymbolRegularTradeViewModel : ViewModel, ISymbolRegularTradeViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly ISymbolContext _symbolContext;

        public SymbolRegularTradeViewModel(ISymbolContext symbolContext,
                                           INavigationCommandFactory navigationCommandFactory,
                                           INavigationService navigationService)
        {
            _symbolContext = symbolContext;
            _navigationService = navigationService;
            // Both commands share OpenNewOrder and differ only in the side. The generic argument
            // names the parameter type that is pushed.
            SellCommand = navigationCommandFactory.Create<CreateOrderViewModelParameters>(() => OpenNewOrder(TradeSide.Sell));
            BuyCommand = navigationCommandFactory.Create<CreateOrderViewModelParameters>(() => OpenNewOrder(TradeSide.Buy));
        }

        public INavigationCommand SellCommand { get; }

        public INavigationCommand BuyCommand { get; }

        private void OpenNewOrder(TradeSide tradeSide)
        {
            // The screen type and a new parameters object are pushed together; the symbol object
            // itself is not passed, only its name.
            _navigationService.Push(typeof(CreateOrderViewModel), new CreateOrderViewModelParameters
            {
                SymbolName = _symbolContext.Value.Name,
                TradeSide = tradeSide,
            });
        }

        /// <summary>
        /// Only the two commands were created here; the context and the services belong to the
        /// caller.
        /// </summary>
        public override void Dispose()
        {
            SellCommand.Dispose();
            BuyCommand.Dispose();
            base.Dispose();
        }
    }
}
