/*
 * Single-instance factory that stores the services SymbolTradeWithInfoViewModel needs and builds a
 * new one on each Create call. Each call pairs the stored services with a per-call chart context,
 * symbol context, button statuses and methodName. Every returned view model therefore shares these
 * services, while its constructor creates its own contexts, child view models and cancellation
 * token. The factory keeps no reference to what it returns, so disposing each instance falls to
 * the caller.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.Domain.Application.Configuration;

namespace Mobile.ViewModels.Symbols.Trade;

/// <summary>
/// Registered once, so all consumers share these stored services across every view model they
/// create.
/// </summary>
[Export(InstanceKind.SingleInstance, new[] { typeof(ISymbolTradeWithInfoViewModelFactory) })]
public class SymbolTradeWithInfoViewModelFactory : ISymbolTradeWithInfoViewModelFactory
{
   private readonly IContextFactory _contextFactory;
   private readonly IDeviceInfoProvider _deviceInfoProvider;
   private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
   private readonly INavigationCommandFactory _navigationCommandFactory;
   private readonly INavigationService _navigationService;
   // Passed on so each view model creates its own private token, which that view model cancels in
   // its Dispose.
   private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
   private readonly ISizeContextFactory _sizeContextFactory;
   private readonly ISizePersistenceServiceFactory _sizePersistenceServiceFactory;
   // Not called here; each view model calls it once with its own symbol context, which ties the
   // subscriber's lifetime to that view model.
   private readonly Func<ISymbolContext, ISpotQuotesAutoSubscriberPerDependency> _spotQuotesAutoSubscriberFactory;
   private readonly IChartSheetPendingOrderViewModelFactory _symbolPendingOrderViewModelFactory;
   private readonly ISymbolRepository _symbolRepository;
   private readonly ISymbolTradeHeaderViewModelFactory _symbolTradeHeaderViewModelFactory;
   private readonly ISymbolTradeViewModelFactory _symbolTradeViewModelFactory;

   // Only stores the injected services; no view model is built until Create.
   public SymbolTradeWithInfoViewModelFactory(ISymbolTradeViewModelFactory symbolTradeViewModelFactory,
      ISizeContextFactory sizeContextFactory,
      ISizePersistenceServiceFactory sizePersistenceServiceFactory,
      ISymbolTradeHeaderViewModelFactory symbolTradeHeaderViewModelFactory,
      INavigationCommandFactory navigationCommandFactory,
      INavigationService navigationService,
      ISymbolDefaultSizeService symbolDefaultSizeService,
      IDeviceInfoProvider deviceInfoProvider,
      IMobileRelayCommandFactory mobileRelayCommandFactory,
      ISymbolRepository symbolRepository,
      IContextFactory contextFactory,
      Func<ISymbolContext, ISpotQuotesAutoSubscriberPerDependency> spotQuotesAutoSubscriberFactory,
      IChartSheetPendingOrderViewModelFactory symbolPendingOrderViewModelFactory,
      IPrivateCancellationTokenFactory privateCancellationTokenFactory)
   {
      _symbolTradeViewModelFactory = symbolTradeViewModelFactory;
      _sizeContextFactory = sizeContextFactory;
      _sizePersistenceServiceFactory = sizePersistenceServiceFactory;
      _symbolTradeHeaderViewModelFactory = symbolTradeHeaderViewModelFactory;
      _navigationCommandFactory = navigationCommandFactory;
      _navigationService = navigationService;
      _deviceInfoProvider = deviceInfoProvider;
      _mobileRelayCommandFactory = mobileRelayCommandFactory;
      _symbolRepository = symbolRepository;
      _contextFactory = contextFactory;
      _spotQuotesAutoSubscriberFactory = spotQuotesAutoSubscriberFactory;
      _symbolPendingOrderViewModelFactory = symbolPendingOrderViewModelFactory;
      _privateCancellationTokenFactory = privateCancellationTokenFactory;
   }

   // Reorders the arguments into the view model constructor's order: the chart context and context
   // factory come first, and the symbol repository and token factory come last. Every parameter of
   // that constructor has a distinct type, so a misplaced argument fails to compile.
   public ISymbolTradeWithInfoViewModel Create(IThreadSafeChartContext threadSafeChartContext, ISymbolContext symbolContext,
      FavoriteButtonStatus favoriteButtonStatus,
      StatusButtonStatus statusButtonStatus, string methodName)
      => new SymbolTradeWithInfoViewModel(threadSafeChartContext, _contextFactory, symbolContext, favoriteButtonStatus, statusButtonStatus, methodName,
         _symbolTradeViewModelFactory,
         _sizeContextFactory, _sizePersistenceServiceFactory, _symbolTradeHeaderViewModelFactory, _navigationCommandFactory, _navigationService,
         _deviceInfoProvider, _mobileRelayCommandFactory, _spotQuotesAutoSubscriberFactory,
         _symbolPendingOrderViewModelFactory,
         _symbolRepository,
         _privateCancellationTokenFactory);
}
