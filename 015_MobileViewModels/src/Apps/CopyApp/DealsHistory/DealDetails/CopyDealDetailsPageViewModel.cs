/*
 * Shows the details of one copy deal as a set of cards. After the base initialization,
 * InitializeAsync takes the deal and provider currency info from the navigation parameter and
 * closes the page if either is missing. Otherwise it sets the title, clears the loading flag and
 * asks the card factory for six card view models. These properties are private-set auto-properties
 * with no change notification, so one RaiseAllPropertiesChanged call at the end publishes them
 * all. Dispose releases the base and then the info card.
 */
namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails
{
    using System.Threading.Tasks;
    using Core.Container;
    using Core.Tools.Cancellation;
    using Core.Tools.Threading.Dispatcher;
    using LocalizedStrings;
    using Mobile.ViewModels.DealDetails.Symbol;
    using DealDetails.Cards.Volume;
    using Mobile.ViewModels.DealDetails.Price;
    using Mobile.ViewModels.DealDetails.Info;
    using Mobile.ViewModels.DealDetails.Time;
    using Mobile.ViewModels.DealDetails.ResultsAndFee;
    using Cards;
    using Services.Navigation;
    using Base;
    using Validation;

    [Export]
    public class CopyDealDetailsPageViewModel: PageViewModel<CopyDealDetailsPageViewModelParameter>, ICopyDealDetailsPageViewModel
    {
        private readonly ICopyDealDetailsCardViewModelsFactory _copyDealDetailsCardViewModelsFactory;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Starts empty so that Title is never null before initialization or after an early close.
        /// </summary>
        private string _title = string.Empty;

        /// <summary>
        /// Stays true if the page closes early for a missing parameter; it only becomes false once
        /// both parameter values are present.
        /// </summary>
        public bool IsLoading { get; private set; } = true;

        public CopyDealDetailsPageViewModel(IMainThreadDispatcher mainThreadDispatcher,
                                            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                            INavigationService navigationService,
                                            ICopyDealDetailsCardViewModelsFactory copyDealDetailsCardViewModelsFactory,
                                            IValidationAdapterFactory validationAdapterFactory)
                : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
        {
            _navigationService = navigationService;
            _copyDealDetailsCardViewModelsFactory = copyDealDetailsCardViewModelsFactory;
        }

        public override string AnalyticScreenId { get; } = "CopyDealDetails";
        public override string Title => _title;

        public IDealDetailsSymbolCardViewModel SymbolCardViewModel { get; private set; }
        public ICopyDealDetailsVolumeCardViewModel VolumeCardViewModel { get; private set; }
        public IDealDetailsPriceCardViewModel PriceCardViewModel { get; private set; }
        public IDealDetailsInfoCardViewModel InfoCardViewModel { get; private set; }
        public IDealDetailsTimeCardViewModel TimeCardViewModel { get; private set; }
        public IDealDetailsResultsAndFeeCardViewModel ResultsAndFeeCardViewModel { get; private set; }

        protected override async Task InitializeAsync(CopyDealDetailsPageViewModelParameter parameters,
                                                      IPublicCancellationToken cancellationToken)
        {
            await base.InitializeAsync(parameters, cancellationToken);

            var copyDeal = parameters.CopyDeal;
            var providerCurrencyInfo = parameters.ProviderCurrencyInfo;
            // Both values are needed: every card uses the deal, and the results card also uses the
            // currency info.
            if (copyDeal is null || providerCurrencyInfo is null)
            {
                _navigationService.TryDisposeAndClose(this);
                return;
            }

            // The deal's DealId fills the first placeholder of the localized format string.
            _title = string.Format(UniversalStrings.DID0, copyDeal.DealId);
            IsLoading = false;
            
            SymbolCardViewModel = _copyDealDetailsCardViewModelsFactory.CreateSymbolCard(copyDeal);
            VolumeCardViewModel = _copyDealDetailsCardViewModelsFactory.CreateVolumeCard(copyDeal);
            PriceCardViewModel = _copyDealDetailsCardViewModelsFactory.CreatePriceCard(copyDeal);
            InfoCardViewModel = _copyDealDetailsCardViewModelsFactory.CreateInfoCard(copyDeal);
            TimeCardViewModel = _copyDealDetailsCardViewModelsFactory.CreateTimeCard(copyDeal);
            ResultsAndFeeCardViewModel = _copyDealDetailsCardViewModelsFactory.CreateResultsCard(copyDeal, providerCurrencyInfo);
            
            // Without this single notification, bindings would not see the new title, loading flag
            // or cards.
            RaiseAllPropertiesChanged();
        }

        public override void Dispose()
        {
            base.Dispose();
            // Null-conditional because the early return, or a Dispose before initialization,
            // leaves this card unset.
            InfoCardViewModel?.Dispose();
        }
    }
}
