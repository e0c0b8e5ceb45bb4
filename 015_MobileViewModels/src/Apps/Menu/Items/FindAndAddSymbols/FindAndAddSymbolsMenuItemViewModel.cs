/*
 * Adds a menu entry that is always visible and, when tapped, pushes the symbol search tree page.
 * The constructor wires the command to Execute. Execute reads the currently selected app at tap
 * time to decide whether the tree page returns to the trade app after it closes. The title comes
 * from the broker-specific strings provider on every read, so the culture hook has nothing cached
 * to refresh.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Localization;
using Mobile.Domain.Services.App;
using Mobile.Domain.Services.Apps;
using Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items.FindAndAddSymbols
{
    [Export(InstanceKind.FixedPerScope, typeof(IFindAndAddSymbolsMenuItemViewModel))]
    public sealed class FindAndAddSymbolsMenuItemViewModel : MenuItemViewModelBase
        , IFindAndAddSymbolsMenuItemViewModel
    {
        private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
        private readonly ICurrentAppService _currentAppService;
        private readonly INavigationService _navigationService;

        public FindAndAddSymbolsMenuItemViewModel(INavigationService navigationService,
            IMobileRelayCommandFactory commandFactory,
            ICurrentCultureService currentCultureService,
            IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
            ICurrentAppService currentAppService
        ) : base(currentCultureService)
        {
            // Construction is asserted to run on the main thread, where the command and bindings
            // are created.
            ThreadAssert.IsMain();

            _navigationService = navigationService;
            _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
            _currentAppService = currentAppService;
            Command = commandFactory.Create(Execute);
        }

        public override bool IsVisible => true;
        public override string Title => _brokerSpecificStringsProvider.FindAddSymbolsMenu;
        public override MenuIconType? MenuIconType => ViewModels.Services.Navigation.MenuIconType.Search;

        private void Execute()
        {
            // ShowTradeAppAfterClose is true whenever the selected app is anything but TradeApp.
            // Opened from another app it is true; opened while TradeApp is selected it is false.
            _navigationService.Push<FindAndAddSymbolTreeViewModel, FindAndAddSymbolTreeViewModelParameters>(
                new FindAndAddSymbolTreeViewModelParameters
                {
                    ShowTradeAppAfterClose = _currentAppService.SelectedApp != AppKind.TradeApp
                }
            );
        }

        /// <summary>
        /// Left empty because Title is read from the provider on each access rather than cached.
        /// </summary>
        protected override void HandleCurrentCultureChanged()
        {
        }

        public override void Dispose()
        {
            // The command created in the constructor is released before the base class cleans up.
            Command?.Dispose();

            base.Dispose();
        }
    }
}
