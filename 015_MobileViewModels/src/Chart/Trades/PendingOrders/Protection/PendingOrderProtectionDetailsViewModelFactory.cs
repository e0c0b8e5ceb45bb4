/*
 * Creates PendingOrderProtectionDetailsViewModel instances. Each one combines the per-call
 * protection, protection price source and entry price source with services this factory holds
 * once. Because it is exported as a singleton, those services are shared by every details view
 * model it builds. ChartPendingOrderProtectionViewModel calls Create through its interface from
 * its constructor and later disposes the result.
 */
using Mobile.Domain.Protection;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.Domain.Trade.Calculations;
using Core.Container;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Protection
{
    [Export(InstanceKind.Singleton, typeof(IPendingOrderProtectionDetailsViewModelFactory))]
    public class PendingOrderProtectionDetailsViewModelFactory : IPendingOrderProtectionDetailsViewModelFactory
    {
        private readonly IAsyncMobileRelayCommandFactory _asyncMobileRelayCommandFactory;
        private readonly IDialogService _dialogService;
        private readonly IProtectionProfitFormattedWithPrefixValueSourceFactory _formattedProtectionProfitValueSourceFactory;
        private readonly IPipsCalculationService _pipsCalculationService;
        private readonly IPipsFormatService _pipsFormatService;
        private readonly IQuickTradeService _quickTradeService;

        /// <summary>
        /// Stores the services that Create passes into each details view model.
        /// </summary>
        public PendingOrderProtectionDetailsViewModelFactory(
            IProtectionProfitFormattedWithPrefixValueSourceFactory formattedProtectionProfitValueSourceFactory,
            IDialogService dialogService, IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
            IPipsCalculationService pipsCalculationService,
            IPipsFormatService pipsFormatService,
            IQuickTradeService quickTradeService,
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
        {
            _formattedProtectionProfitValueSourceFactory = formattedProtectionProfitValueSourceFactory;
            _dialogService = dialogService;
            _pipsCalculationService = pipsCalculationService;
            _pipsFormatService = pipsFormatService;
            _quickTradeService = quickTradeService;
            _asyncMobileRelayCommandFactory = asyncMobileRelayCommandFactory;
        }

        /// <summary>
        /// Returns a new instance on every call. The protection price value source is supplied by
        /// the caller, not created here, so the details view model and the chart handle work on the
        /// same source object.
        /// </summary>
        public IProtectionDetailsViewModel Create(IProtection protection,
            IProtectionPriceValueSource protectionPriceValueSource, IEntryPriceValidatableValueSource entryPriceValidatableValueSource)
        {
            return new PendingOrderProtectionDetailsViewModel(protection, _formattedProtectionProfitValueSourceFactory,
                _dialogService, protectionPriceValueSource, _pipsCalculationService, _pipsFormatService,
                _quickTradeService, _asyncMobileRelayCommandFactory, entryPriceValidatableValueSource);
        }
    }
}
