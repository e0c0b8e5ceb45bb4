/*
 * Lets the user pick which watchlists hold the symbol from the symbol context. It builds one
 * checkbox item per watchlist and shows them in a dialog. If the user confirms, it sends the
 * checked watchlists to the adjust service, which adds or removes the symbol to match. The command
 * is enabled only while that service is ready. It re-raises CanExecuteChanged when readiness
 * changes and unsubscribes in Dispose.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services.Dialogs;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.SymbolInWatchlists
{
    [Export(typeof(IManageSymbolInWatchlistCommand))]
    public class ManageSymbolInWatchlistCommand : AsyncMobileCommandBase, IManageSymbolInWatchlistCommand
    {
        private readonly ICheckboxControlService _checkboxControlService;
        private readonly ISymbolInWatchlistsItemsViewModelFactory _itemsViewModelFactory;
        private readonly IPlatformSpecificStringProvider _platformSpecificStringProvider;
        private readonly ISymbolContext _symbolContext;
        private readonly ISymbolInWatchlistsAdjustService _symbolInWatchlistsAdjustService;

        public ManageSymbolInWatchlistCommand(ISymbolContext symbolContext,
            ICheckboxControlService checkboxControlService,
            ISymbolInWatchlistsItemsViewModelFactory itemsViewModelFactory,
            IPlatformSpecificStringProvider platformSpecificStringProvider,
            ISymbolInWatchlistsAdjustService symbolInWatchlistsAdjustService)
            : base(true)
        {
            _symbolContext = symbolContext;
            _checkboxControlService = checkboxControlService;
            _itemsViewModelFactory = itemsViewModelFactory;
            _platformSpecificStringProvider = platformSpecificStringProvider;
            _symbolInWatchlistsAdjustService = symbolInWatchlistsAdjustService;

            // Keeps CanExecute in step with the adjust service; the matching unsubscription is in
            // Dispose.
            _symbolInWatchlistsAdjustService.IsReadyChanged += RaiseCanExecuteChanged;
        }

        protected override bool CanExecuteForMainThread()
            => _symbolInWatchlistsAdjustService.IsReady;

        /// <summary>
        /// Flow: read the symbol, build items, show the dialog, then apply the checked set. It
        /// stops early when there are no items, when the dialog returns false, or when the service
        /// is no longer ready.
        /// </summary>
        protected override async Task ExecuteForMainThread()
        {
            // Symbol and asset class are captured before the dialog is awaited, so the adjustment
            // uses the symbol that was shown, even if the context changes meanwhile.
            var symbolName = _symbolContext.Value.Name;
            var assetClassName = _symbolContext.Value.AssetClass.Name;

            var itemViewModels = _itemsViewModelFactory.Create(symbolName);
            // With no watchlists there is nothing to choose, so no dialog is shown.
            if (itemViewModels.IsEmpty())
                return;

            // The title is passed as a delegate and the dialog is tagged with a fixed key; the
            // item view models are shown as the dialog's checkboxes.
            var result = await _checkboxControlService
                .ShowCheckBoxesControlAsync(() => _platformSpecificStringProvider.AddOrRemoveSymbols, itemViewModels,
                    "ManageSymbolInWatchlistDialog");
            // A false result means the dialog was not confirmed; readiness is checked again
            // because it may have changed while the dialog was open.
            if (!result || !_symbolInWatchlistsAdjustService.IsReady)
                return;

            // Reads IsChecked from the same item instances the dialog showed, so the user's ticks
            // are used here; ToArray below runs the deferred query once.
            var requiredWatchlistsWhereSymbolShouldBe = itemViewModels.Where(model => model.IsChecked)
                .Select(model => model.WatchlistModel);

            _symbolInWatchlistsAdjustService.AdjustWatchlistsWithSymbol(symbolName, assetClassName, requiredWatchlistsWhereSymbolShouldBe.ToArray());
        }

        public override void Dispose()
        {
            _symbolInWatchlistsAdjustService.IsReadyChanged -= RaiseCanExecuteChanged;
            base.Dispose();
        }
    }
}
