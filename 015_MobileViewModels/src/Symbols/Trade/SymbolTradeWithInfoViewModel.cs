/*
 * Drives the trade panel shown for one symbol on a chart: a header, a market-order trade view
 * model and a pending-order view model. All three are given context objects created here, so they
 * share one size, side, entry price, expiry, comment, stop-loss, LanmeTor and stop-limit range.
 * Four thread-safe flags record the selected tab, and the switch methods activate only the
 * matching child. A long tap hands a snapshot of the contexts to the create-order screen and
 * awaits its result. It then either clears the chart's selected sheet or copies the edits back and
 * shows the returned tab.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols.Trade.PendingOrder;
using Mobile.Domain.Application.Configuration;

namespace Mobile.ViewModels.Symbols.Trade;

public class SymbolTradeWithInfoViewModel : ViewModel, ISymbolTradeWithInfoViewModel
{
   private readonly ICommentContext _commentContext;
   private readonly IEntryPriceContext _entryPriceContext;
   private readonly IThreadSafeField<bool> _limitOrderSelected;
   private readonly INavigationService _navigationService;
   private readonly IOrderExpiryContext _orderExpiryContext;
   /// <summary>
   /// Its public token goes to TrySetDataInContexts in OnOrderLongTap, and Dispose cancels it.
   /// </summary>
   private readonly IPrivateCancellationToken _privateCancellationToken;
   private readonly IThreadSafeField<bool> _showMarketOrder;
   private readonly ISizeContext _sizeContext;
   private readonly ISizePersistenceService _sizePersistenceService;
   /// <summary>
   /// Not read after construction; it is kept so Dispose can end it together with this view model.
   /// </summary>
   private readonly ISpotQuotesAutoSubscriberPerDependency _spotQuotesAutoSubscriber;
   private readonly IThreadSafeField<bool> _stopLimitOrderSelected;
   private readonly IStopLimitRangeContext _stopLimitRangeContext;
   private readonly IStopLossContext _stopLossContext;
   private readonly IThreadSafeField<bool> _stopOrderSelected;
   private readonly ISymbolContext _symbolContext;
   private readonly ISymbolRepository _symbolRepository;
   private readonly ILanmeTorContext _lanmeTorContext;
   private readonly IThreadSafeChartContext _threadSafeChartContext;
   private readonly IContext<TradeSide> _tradeSideContext;

   public SymbolTradeWithInfoViewModel(IThreadSafeChartContext threadSafeChartContext,
      IContextFactory contextFactory,
      ISymbolContext symbolContext,
      FavoriteButtonStatus favoriteButtonStatus,
      StatusButtonStatus statusButtonStatus,
      string methodName,
      ISymbolTradeViewModelFactory symbolTradeViewModelFactory,
      ISizeContextFactory sizeContextFactory,
      ISizePersistenceServiceFactory sizePersistenceServiceFactory,
      ISymbolTradeHeaderViewModelFactory symbolTradeHeaderViewModelFactory,
      INavigationCommandFactory navigationCommandFactory,
      INavigationService navigationService,
      IDeviceInfoProvider deviceInfoProvider,
      IMobileRelayCommandFactory mobileRelayCommandFactory,
      Func<ISymbolContext, ISpotQuotesAutoSubscriberPerDependency> spotQuotesAutoSubscriberFactory,
      IChartSheetPendingOrderViewModelFactory symbolPendingOrderViewModelFactory,
      ISymbolRepository symbolRepository,
      IPrivateCancellationTokenFactory privateCancellationTokenFactory)
   {
      _threadSafeChartContext = threadSafeChartContext;
      _symbolContext = symbolContext;
      _navigationService = navigationService;
      _symbolRepository = symbolRepository;
      _privateCancellationToken = privateCancellationTokenFactory.Create();
      // One size context is shared by the header, the trade child, the pending-order child and the
      // size persistence service, so they all work on the same size value.
      _sizeContext = sizeContextFactory.Create(symbolContext.Value, DefaultOrderSizeGroup.TwoSizes);
      // These contexts are created per instance with starting values: Buy side, empty comment and
      // default entry price. Only the pending-order child and the long-tap flow receive them.
      _tradeSideContext = contextFactory.CreateTradeSideContext(TradeSide.Buy);
      _commentContext = contextFactory.CreateCommentContext(string.Empty);
      _entryPriceContext = contextFactory.CreateEntryPriceContext(default(Mobile.Domain.Trading.EntryPrice));
      _orderExpiryContext = contextFactory.CreateOrderExpiryContext();
      _stopLossContext = contextFactory.CreateStopLossContext();
      _lanmeTorContext = contextFactory.CreateLanmeTorContext();
      _stopLimitRangeContext = contextFactory.CreateStopLimitRangeContext();
      _spotQuotesAutoSubscriber = spotQuotesAutoSubscriberFactory(symbolContext);
      _sizePersistenceService = sizePersistenceServiceFactory.Create(_sizeContext, symbolContext);
      SymbolTradeHeaderViewModel = symbolTradeHeaderViewModelFactory.Create(symbolContext, _sizeContext, favoriteButtonStatus, statusButtonStatus);
      TradeViewModel = symbolTradeViewModelFactory.Create(symbolContext, _sizeContext, methodName);
      PendingOrderViewModel = symbolPendingOrderViewModelFactory.Create(threadSafeChartContext, symbolContext,
         _tradeSideContext,
         _orderExpiryContext, _sizeContext, _entryPriceContext, _commentContext, _stopLimitRangeContext, _stopLossContext,
         _lanmeTorContext);
      // AppMode.QuickTrader is the only mode that hides advanced content; Advanced and any other
      // value show it.
      ShowAdvanced = deviceInfoProvider.AppMode switch
      {
         AppMode.Advanced => true,
         AppMode.QuickTrader => false,
         _ => true
      };
      // The panel starts on the market tab with no pending type selected, the same state
      // SwitchToMarketOrder sets.
      _showMarketOrder = ThreadSafeFields.CreateMutable<bool>(this, true);
      _limitOrderSelected = ThreadSafeFields.CreateMutable<bool>(this, false);
      _stopOrderSelected = ThreadSafeFields.CreateMutable<bool>(this, false);
      _stopLimitOrderSelected = ThreadSafeFields.CreateMutable<bool>(this, false);
      MarketOrderCommand = mobileRelayCommandFactory.Create(SwitchToMarketOrder);
      LimitOrderCommand = mobileRelayCommandFactory.Create(SwitchToLimitOrder);
      StopOrderCommand = mobileRelayCommandFactory.Create(SwitchToStopOrder);
      StopLimitOrderCommand = mobileRelayCommandFactory.Create(SwitchToStopLimitOrder);
      // Each long tap opens the create-order screen on its own tab and reads its result back; see
      // OnOrderLongTap.
      MarketOrderLongTapCommand = navigationCommandFactory.Create(() => OnOrderLongTap(CreateOrderTabKind.Market));
      LimitOrderLongTapCommand = navigationCommandFactory.Create(() => OnOrderLongTap(CreateOrderTabKind.Limit));
      StopOrderLongTapCommand = navigationCommandFactory.Create(() => OnOrderLongTap(CreateOrderTabKind.Stop));
      StopLimitOrderLongTapCommand = navigationCommandFactory.Create(() => OnOrderLongTap(CreateOrderTabKind.StopLimit));
      // Unlike a long tap, this passes no tab, contexts or completion source. Of the panel's
      // state, only the symbol name reaches the screen, and nothing is read back from it.
      NavigateToNewOrderScreenCommand = navigationCommandFactory.Create(() =>
      {
         navigationService.Push(typeof(CreateOrderViewModel), new CreateOrderViewModelParameters
         {
            AfterPlaceOrderNavigationAction = AfterPlaceOrderNavigationAction.NavigateBack,
            SymbolName = symbolContext.Value.Name,
            IsOpenedFromFullScreenChart = true,
            BackButton = BackButtonType.Cancel,
         });
      });
   }

   /// <summary>
   /// Every activation resets the panel to the market tab, whatever tab was shown before it was
   /// deactivated.
   /// </summary>
   public void Activate()
   {
      SymbolTradeHeaderViewModel.Activate();
      SwitchToMarketOrder();
   }

   /// <summary>
   /// Deactivates all three children regardless of the selected tab; the flags keep their values
   /// until the next Activate resets them.
   /// </summary>
   public void Deactivate()
   {
      SymbolTradeHeaderViewModel.Deactivate();
      TradeViewModel.Deactivate();
      PendingOrderViewModel.Deactivate();
   }

   public ISymbolTradeHeaderViewModel SymbolTradeHeaderViewModel { get; }

   public ISymbolTradeViewModel TradeViewModel { get; }

   public ISymbolPendingOrderViewModel PendingOrderViewModel { get; }

   public bool ShowAdvanced { get; }

   public bool ShowMarketOrder
   {
      get => _showMarketOrder.Get();
      private set => _showMarketOrder.Set(value);
   }

   public bool LimitOrderSelected
   {
      get => _limitOrderSelected.Get();
      private set => _limitOrderSelected.Set(value);
   }

   public bool StopOrderSelected
   {
      get => _stopOrderSelected.Get();
      private set => _stopOrderSelected.Set(value);
   }

   public bool StopLimitOrderSelected
   {
      get => _stopLimitOrderSelected.Get();
      private set => _stopLimitOrderSelected.Set(value);
   }

   public IMobileCommand MarketOrderCommand { get; }

   public IMobileCommand MarketOrderLongTapCommand { get; }

   public IMobileCommand LimitOrderCommand { get; }

   public IMobileCommand LimitOrderLongTapCommand { get; }

   public IMobileCommand StopOrderCommand { get; }

   public IMobileCommand StopOrderLongTapCommand { get; }

   public IMobileCommand StopLimitOrderCommand { get; }

   public IMobileCommand StopLimitOrderLongTapCommand { get; }

   public INavigationCommand NavigateToNewOrderScreenCommand { get; }

   /// <summary>
   /// Clears all three pending flags and deactivates the pending-order child before activating the
   /// trade child, so only the market side is left active.
   /// </summary>
   private void SwitchToMarketOrder()
   {
      ShowMarketOrder = true;
      LimitOrderSelected = false;
      StopOrderSelected = false;
      StopLimitOrderSelected = false;
      PendingOrderViewModel.Deactivate();
      TradeViewModel.Activate();
   }

   private void SwitchToLimitOrder()
      => SwitchToPendingOrder(PendingOrderType.Limit);

   private void SwitchToStopOrder()
      => SwitchToPendingOrder(PendingOrderType.Stop);

   private void SwitchToStopLimitOrder()
      => SwitchToPendingOrder(PendingOrderType.StopLimit);

   /// <summary>
   /// Called only with Limit, Stop or StopLimit, so exactly one of the three selected flags becomes
   /// true; for example, Stop gives Limit false, Stop true and StopLimit false. The trade child is
   /// deactivated before the pending child is activated with that type.
   /// </summary>
   private void SwitchToPendingOrder(PendingOrderType pendingOrderType)
   {
      ShowMarketOrder = false;
      LimitOrderSelected = pendingOrderType == PendingOrderType.Limit;
      StopOrderSelected = pendingOrderType == PendingOrderType.Stop;
      StopLimitOrderSelected = pendingOrderType == PendingOrderType.StopLimit;
      TradeViewModel.Deactivate();

      PendingOrderViewModel.Activate(pendingOrderType);
   }

   /// <summary>
   /// Declared async void because it runs from a navigation command. Its caller does not wait for
   /// it, and the method resumes only once the completion source passed to the screen receives a
   /// result.
   /// </summary>
   private async void OnOrderLongTap(CreateOrderTabKind createOrderTabKind)
   {
      try
      {
         var taskCompletionSource = new TaskCompletionSource<CreateOrderResult>();
         // Snapshots the current contexts so the screen opens with this panel's side, entry price,
         // size and order options. Only the market tab gets a Back button; every other tab gets
         // Cancel.
         _navigationService.Push(typeof(CreateOrderViewModel), new CreateOrderViewModelParameters
         {
            DesiredTabKind = createOrderTabKind,
            AfterPlaceOrderNavigationAction = AfterPlaceOrderNavigationAction.NavigateBack,
            SymbolName = _symbolContext.Value.Name,
            IsOpenedFromFullScreenChart = true,
            TradeSide = _tradeSideContext.Value,
            EntryPrice = _entryPriceContext.Value.Value,
            Size = _sizeContext.Value,
            CreateOrderData = new CreateOrderData(
               _entryPriceContext.OrderTriggerMethod,
               _orderExpiryContext.IsEnabled,
               _orderExpiryContext.ExpiryDateTime,
               _commentContext.Value,
               _stopLossContext.IsEnabled,
               _stopLossContext.PipsValue,
               null,
               _stopLossContext.IsTrailing,
               _stopLossContext.TriggerMethod,
               _stopLossContext.IsGuaranteed,
               _lanmeTorContext.IsEnabled,
               _lanmeTorContext.PipsValue,
               null,
               _stopLimitRangeContext.Value
            ),
            TaskCompletionSource = taskCompletionSource,
            BackButton = createOrderTabKind switch
            {
               CreateOrderTabKind.Market => BackButtonType.Back,
               _ => BackButtonType.Cancel
            },
         });

         var createOrderResult = await taskCompletionSource.Task;

         // A placed order clears the chart's selected sheet. Otherwise the screen's edits are
         // written back into this panel's contexts, and the tab the screen ended on is shown here.
         if (createOrderResult.DidCreateOrder)
            _threadSafeChartContext.SelectedSheetContext.SetValue(null);
         else
         {
            // Disposing the view model during this await cancels the private token. The restore
            // then ends with OperationCanceledException, which the catch below swallows.
            await createOrderResult.TrySetDataInContexts(
               _symbolRepository,
               _symbolContext,
               _sizeContext,
               _tradeSideContext,
               _entryPriceContext,
               _orderExpiryContext,
               _commentContext,
               _stopLossContext,
               _lanmeTorContext,
               _stopLimitRangeContext,
               _privateCancellationToken.PublicToken);

            // Maps the returned tab to its switch method. For example, Stop calls
            // SwitchToStopOrder, which selects the stop flag and activates the pending child with
            // PendingOrderType.Stop. Any unlisted kind throws ArgumentOutOfRangeException, and the
            // catch below does not handle it.
            switch (createOrderResult.TabKind)
            {
               case CreateOrderTabKind.Market:
                  SwitchToMarketOrder();
                  break;
               case CreateOrderTabKind.Limit:
                  SwitchToLimitOrder();
                  break;
               case CreateOrderTabKind.Stop:
                  SwitchToStopOrder();
                  break;
               case CreateOrderTabKind.StopLimit:
                  SwitchToStopLimitOrder();
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }
         }
      }
      catch (OperationCanceledException)
      {
      }
   }

   /// <summary>
   /// Disposes the children, every command, the four flags and the quote subscriber. It then
   /// cancels the private token, which ends a long-tap restore still awaiting TrySetDataInContexts.
   /// </summary>
   public override void Dispose()
   {
      SymbolTradeHeaderViewModel.Dispose();
      TradeViewModel.Dispose();
      PendingOrderViewModel.Dispose();
      _sizePersistenceService.Dispose();
      NavigateToNewOrderScreenCommand.Dispose();
      MarketOrderCommand.Dispose();
      MarketOrderLongTapCommand.Dispose();
      LimitOrderCommand.Dispose();
      StopOrderCommand.Dispose();
      StopLimitOrderCommand.Dispose();
      LimitOrderLongTapCommand.Dispose();
      StopOrderLongTapCommand.Dispose();
      StopLimitOrderLongTapCommand.Dispose();
      _showMarketOrder.Dispose();
      _limitOrderSelected.Dispose();
      _stopOrderSelected.Dispose();
      _stopLimitOrderSelected.Dispose();
      _spotQuotesAutoSubscriber.Dispose();
      _privateCancellationToken.TryCancel();
      base.Dispose();
   }
}
