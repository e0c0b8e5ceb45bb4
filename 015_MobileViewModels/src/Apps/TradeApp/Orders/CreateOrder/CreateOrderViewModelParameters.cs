/*
 * Carries the inputs for opening the create-order screen: the requested tab (Market unless set),
 * the back button (Cancel unless set), symbol, side, size, entry price, prefill data, signal-link
 * flags, and the TaskCompletionSource the screen completes.
 */
using System.Threading.Tasks;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder
{
    public class CreateOrderViewModelParameters : TabbedViewModelInitParameters<CreateOrderTabKind>
    {
        public CreateOrderViewModelParameters()
        {
            DesiredTabKind = CreateOrderTabKind.Market;
            BackButton = BackButtonType.Cancel;
        }

        public TradeSide TradeSide { get; init; }
        /// <summary>
        /// SymbolName is the only property with a public setter, so it can change after
        /// construction; all others are init-only.
        /// </summary>
        public string? SymbolName { get; set; }
        public AfterPlaceOrderNavigationAction? AfterPlaceOrderNavigationAction { get; init; }
        public decimal? EntryPrice { get; init; }
        public Size Size { get; init; }
        public bool IsOpenedFromFullScreenChart { get; init; }
        public CreateOrderData? CreateOrderData { get; init; }
        public TaskCompletionSource<CreateOrderResult> TaskCompletionSource { get; init; }
        public BackButtonType BackButton { get; init; }
        public bool IsSignalLink { get; init; }
        public bool IsInvalidSignalLink { get; init; }
    }
}
