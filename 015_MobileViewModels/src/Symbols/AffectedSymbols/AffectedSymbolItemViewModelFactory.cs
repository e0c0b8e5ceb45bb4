/*
 * Builds affected-symbol row view models from light symbols, handing every row the same navigation
 * service and navigation command factory it received. Its Create method is the projection the list
 * view model passes when mapping repository items to rows.
 */
using Core.Container;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Symbols.AffectedSymbols
{
    [Export(Core.Container.InstanceKind.OnInstanceClaim, typeof (IAffectedSymbolItemViewModelFactory))]
    public class AffectedSymbolItemViewModelFactory : IAffectedSymbolItemViewModelFactory
    {
        private readonly INavigationCommandFactory _navigationCommandFactory;
        private readonly INavigationService _navigationService;

        public AffectedSymbolItemViewModelFactory(INavigationService navigationService,
            INavigationCommandFactory navigationCommandFactory)
        {
            _navigationService = navigationService;
            _navigationCommandFactory = navigationCommandFactory;
        }

        public IAffectedSymbolItemViewModel Create(Domain.Symbols.ILightSymbol lightSymbol)
        {
            return new AffectedSymbolItemViewModel(lightSymbol, _navigationService, _navigationCommandFactory);
        }
    }
}
