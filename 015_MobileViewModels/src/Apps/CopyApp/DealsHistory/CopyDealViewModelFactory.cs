/*
 * Builds row view models for copy deal history. The factory is a single container instance that
 * keeps the four services it receives. It hands them, with each deal and its provider currency
 * info, to a new CopyDealViewModel. It keeps no reference to what it creates, so disposing each
 * result is left to whoever holds it.
 */
namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory
{
    using Core.Container;
    using Domain.Copy.StrategyProviders.History;
    using Domain.Symbols;
    using Instrumentation.Formatting;
    using Mobile.ViewModels.Commands.Navigation;
    using Mobile.ViewModels.ValueSources;

    [Export(InstanceKind.Singleton, typeof(ICopyDealViewModelFactory))]
    public class CopyDealViewModelFactory: ICopyDealViewModelFactory
    {
        /// <summary>
        /// These fields are set once in the constructor and shared by every view model this factory
        /// creates.
        /// </summary>
        private readonly ICopyFormattedSizeValueSourceViewModelFactory _copyFormattedSizeValueSourceViewModelFactory;
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly INavigationCommandFactory _navigationCommandFactory;
        private readonly IUserOffsetTimeValueSourceFactory _userOffsetTimeValueSourceFactory;

        public CopyDealViewModelFactory(IUserOffsetTimeValueSourceFactory userOffsetTimeValueSourceFactory,
                                        INavigationCommandFactory navigationCommandFactory,
                                        ICopyFormattedSizeValueSourceViewModelFactory copyFormattedSizeValueSourceViewModelFactory,
                                        IMoneyFormatter  moneyFormatter)
        {
            _userOffsetTimeValueSourceFactory = userOffsetTimeValueSourceFactory;
            _navigationCommandFactory = navigationCommandFactory;
            _copyFormattedSizeValueSourceViewModelFactory = copyFormattedSizeValueSourceViewModelFactory;
            _moneyFormatter = moneyFormatter;
        }

        /// <summary>
        /// Returns a new instance on every call; historicalTrade becomes the row's Deal, and
        /// providerCurrencyInfo feeds both the net profit precision and the details navigation
        /// parameter.
        /// </summary>
        public ICopyDealViewModel Create(ICopyDeal historicalTrade,
                                         IAssetInfo providerCurrencyInfo)
        {
            return new CopyDealViewModel(historicalTrade,
                                         providerCurrencyInfo,
                                         _userOffsetTimeValueSourceFactory,
                                         _copyFormattedSizeValueSourceViewModelFactory,
                                         _navigationCommandFactory,
                                         _moneyFormatter);
        }
    }
}
