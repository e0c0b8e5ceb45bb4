/*
 * Backs the depth-of-market page for one symbol. On initialization it reads the symbol id and name
 * from the navigation parameter and waits for the symbol repository. It then looks up the symbol
 * model, builds the depth item collection for it and opens a depth quote subscription that stays
 * enabled while the page lives. The action button made in the constructor reads the stored symbol
 * name only when its callback runs. Dispose releases the button, the collection and the
 * subscription, then the base page.
 */
using Core.Binding;
using Core.Container;
using Mobile.Domain.Promises;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Controls.ActionButton;
using StrongInject;
using System;
using System.Threading.Tasks;
using Mobile.ViewModels.Validation;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.MarketWatch.MarketDepth.QuoteSubscription;
using Mobile.ViewModels.Apps.TradeApp.SymbolQuickInfo;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    [Export(InstanceKind.Dependency, typeof(IMarketDepthPageViewModel), typeof(MarketDepthPageViewModel))]
    public class MarketDepthPageViewModel : PageViewModel<MarketDepthViewModelParameter>, IMarketDepthPageViewModel
    {
        private readonly IMarketDepthItemsCollectionViewModelFactory _marketDepthItemsCollectionViewModelFactory;
        private readonly ISymbolRepository _symbolRepository;
        private readonly IDepthQuoteSubscriptionManagerFactory _depthQuoteSubscriptionManagerFactory;
        /// <summary>
        /// Created at the end of InitializeAsync and released in Dispose; null until then.
        /// </summary>
        private IDepthQuoteSubscriber _depthQuoteSubscriber;
        private long _symbolId;
        private string _symbolName;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger();

        public MarketDepthPageViewModel(
            IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            ICreateOrderActionButtonViewModelFactory createOrderActionButtonViewModelFactory,
            IMarketDepthItemsCollectionViewModelFactory marketDepthItemsCollectionViewModelFactory,
            ISymbolRepository symbolRepository,
            IValidationAdapterFactory validationAdapterFactory,
            IDepthQuoteSubscriptionManagerFactory depthQuoteSubscriptionManagerFactory)
            : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
        {
            _depthQuoteSubscriptionManagerFactory = depthQuoteSubscriptionManagerFactory;
            _marketDepthItemsCollectionViewModelFactory = marketDepthItemsCollectionViewModelFactory;
            _symbolRepository = symbolRepository;
            // A method group is passed, not a built object, so _symbolName is read at call time; a
            // call before InitializeAsync sees null.
            ActionButtonViewModel = createOrderActionButtonViewModelFactory.Create(GetCreateOrderNavigationParameters);
        }

        public override string Title => MobileStrings.DepthOfMarket;
        public override string AnalyticScreenId => "StandardMarketDepth";

        public IMarketDepthItemsCollectionViewModel CollectionViewModel { get; private set; }
        public IActionButtonViewModel ActionButtonViewModel { get; }

        protected override async Task InitializeAsync(MarketDepthViewModelParameter parameters, IPublicCancellationToken cancellationToken)
        {
            await base.InitializeAsync(parameters, cancellationToken);
            _symbolName = parameters.SymbolName;
            // SymbolId is nullable on the parameter; without it the page still continues.
            if (parameters.SymbolId != null)
            {
                _symbolId = parameters.SymbolId.Value;
            }
            else
            {
                // Only logged: _symbolId keeps its default of 0, and the lookup below still runs
                // with it.
                _logger.DevError("SymbolId is not set");
            }

            // The model lookup waits until the repository reports ready, and both awaits take the
            // page's cancellation token.
            await _symbolRepository.ReadyAsync(cancellationToken);
            var getSymbolModelResult = await _symbolRepository.GetSymbolModelById(_symbolId, cancellationToken);
            // The collection is built from the looked-up model, so it exists only after both
            // awaits above complete.
            CollectionViewModel = _marketDepthItemsCollectionViewModelFactory.Create(getSymbolModelResult.SymbolModel);
            // The page keeps the symbol's depth subscribed while it exists, as the overview's depth card does.
            _depthQuoteSubscriber = _depthQuoteSubscriptionManagerFactory.Create(new ConstantValueSource<ISymbol>(getSymbolModelResult.SymbolModel), ConstantValueSource.From(true));
        }

        private CreateOrderViewModelParameters GetCreateOrderNavigationParameters() => new CreateOrderViewModelParameters
        {
            SymbolName = _symbolName
        };

        /// <summary>
        /// The button is always created in the constructor and needs no null check. The collection
        /// and subscriber exist only if InitializeAsync reached them, hence the null-conditional
        /// calls.
        /// </summary>
        public override void Dispose()
        {
            ActionButtonViewModel.Dispose();
            CollectionViewModel?.Dispose();
            _depthQuoteSubscriber?.Dispose();
            base.Dispose();
        }
    }
}
