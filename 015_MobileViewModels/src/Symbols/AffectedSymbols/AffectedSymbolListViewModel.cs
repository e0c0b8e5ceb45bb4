/*
 * A page listing the symbols affected for the currency given in its parameters. InitializeAsync
 * creates a repository for that currency. It wraps the repository's items in a view-model
 * collection that builds one row per symbol through the item factory, exposed as a UI-thread
 * collection. Dispose releases the repository and then the collection.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Symbols.AffectedSymbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Validation;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Symbols.AffectedSymbols
{
    [Export(Core.Container.InstanceKind.SingleInstancePerContainer, typeof (AffectedSymbolListViewModel))]
    public class AffectedSymbolListViewModel : PageViewModel<AffectedSymbolListViewModelParameters>
    {
        public override string AnalyticScreenId { get; } = "AffectedSymbols";

        private readonly IAffectedSymbolItemViewModelFactory _affectedSymbolItemViewModelFactory;
        private readonly IAffectedSymbolRepositoryFactory _affectedSymbolRepositoryFactory;
        private readonly IViewModelCollectionFactory _viewModelCollectionFactory;
        private IAffectedSymbolRepository _repository;

        public AffectedSymbolListViewModel(IMainThreadDispatcher mainThreadDispatcher,
                                           IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                           IAffectedSymbolRepositoryFactory affectedSymbolRepositoryFactory,
                                           IAffectedSymbolItemViewModelFactory affectedSymbolItemViewModelFactory,
                                           IViewModelCollectionFactory viewModelCollectionFactory,
                                           IValidationAdapterFactory validationAdapterFactory)
            : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
        {
            _affectedSymbolRepositoryFactory = affectedSymbolRepositoryFactory;
            _affectedSymbolItemViewModelFactory = affectedSymbolItemViewModelFactory;
            _viewModelCollectionFactory = viewModelCollectionFactory;
        }

        public override string Title => MobileStrings.AffectedSymbols;

        public IUIThreadCollection<IAffectedSymbolItemViewModel> Items { get; private set; }

        /// <summary>
        /// Base initialization runs first. parameters.Currency then chooses which repository is
        /// created.
        /// </summary>
        protected override async Task InitializeAsync(AffectedSymbolListViewModelParameters parameters,
                                                      IPublicCancellationToken cancellationToken)
        {
            await base.InitializeAsync(parameters, cancellationToken);

            _repository = _affectedSymbolRepositoryFactory.Create(parameters.Currency);

            // Items is assigned only here, so it stays null until initialization reaches this
            // point. Each ILightSymbol in the repository is turned into a row by the factory's
            // Create.
            Items = _viewModelCollectionFactory
                    .Create<Domain.Symbols.ILightSymbol, IAffectedSymbolItemViewModel>
                        (_repository.Items, _affectedSymbolItemViewModelFactory.Create)
                    .AsUIThreadCollection();
        }

        /// <summary>
        /// The null checks cover a page disposed before InitializeAsync created the repository or
        /// Items.
        /// </summary>
        public override void Dispose()
        {
            _repository?.Dispose();
            Items?.Dispose();

            base.Dispose();
        }
    }
}
