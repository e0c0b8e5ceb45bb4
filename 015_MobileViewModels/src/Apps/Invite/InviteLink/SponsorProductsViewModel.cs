/*
 * A page listing the products of a sponsor product repository that it creates and owns, with each
 * item shown through its own product view model. The list mirrors the repository's Products
 * collection and is exposed for UI-thread binding. Any selection change reported by the
 * persistence service closes and disposes the page. A selection made through one of the items,
 * once reported, therefore ends the page.
 */
using System;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Invite.SponsorProducts;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.Invite.InviteLink
{
    [Export(InstanceKind.TransientPerExportRequest, typeof(ISponsorProductsViewModel), typeof(SponsorProductsViewModel))]
    public class SponsorProductsViewModel
        : PageViewModel<SponsorProductsViewModelParameter>, ISponsorProductsViewModel
    {
        private readonly INavigationService _navigationService;
        private readonly ISponsorProductPersistenceService _sponsorProductPersistenceService;
        private readonly ISponsorProductsRepository _sponsorProductsRepository;

        public SponsorProductsViewModel(IMainThreadDispatcher mainThreadDispatcher,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IValidationAdapterFactory validationAdapterFactory,
            ISponsorProductPersistenceService sponsorProductPersistenceService,
            Func<ISponsorProductsRepository> sponsorProductsRepositoryFactory,
            IViewModelCollectionFactory viewModelCollectionFactory,
            Func<ISponsorProduct, ISponsorProductViewModel> sponsorProductViewModelFactory,
            INavigationService navigationService) : base(mainThreadDispatcher, privateCancellationTokenFactory,
            validationAdapterFactory)
        {
            _sponsorProductPersistenceService = sponsorProductPersistenceService;
            _navigationService = navigationService;
            // The repository comes from a factory, so this page gets its own instance and must
            // dispose it.
            _sponsorProductsRepository = sponsorProductsRepositoryFactory();
            // Each repository product is mapped to a new item view model through the injected
            // factory. AsUIThreadCollection then wraps the result for binding from the UI thread.
            Products = viewModelCollectionFactory
                .Create(_sponsorProductsRepository.Products, sponsorProduct => sponsorProductViewModelFactory(sponsorProduct))
                .AsUIThreadCollection();

            _sponsorProductPersistenceService.SelectedItemChanged += OnSelectedItemChanged;
        }

        public override string AnalyticScreenId => "SponsorProducts";
        
        public override string Title => MobileStrings.InviteLinksHeader;

        public IUIThreadCollection<ISponsorProductViewModel> Products { get; }

        private void OnSelectedItemChanged(ISponsorProduct a)
        {
            // The product argument is unused, so any reported change closes the page, whatever
            // product it names.
            _navigationService.TryDisposeAndClose(this);
        }

        public override void Dispose()
        {
            _sponsorProductPersistenceService.SelectedItemChanged -= OnSelectedItemChanged;
            // The products collection is disposed before the repository it was built from.
            Products.Dispose();
            _sponsorProductsRepository.Dispose();
            base.Dispose();
        }
    }
}
