/*
 * Copies a watchlist into a new watchlist that the user names. DuplicateAsync shows a text input
 * dialog and then checks that the watchlist manager and the trading account info are ready and
 * that a broker name exists. It then creates a watchlist holding the source symbols plus the extra
 * ones, with duplicates removed. On success it closes a Find & Add panel if that panel is on top,
 * raises the duplicated notification and returns the new model. Any failed step returns null and
 * skips every later step.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Promises;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Extensions;
using Mobile.Domain.Watchlist;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

[Export(InstanceKind.Singleton, typeof(IDuplicateWatchlistService))]
public class DuplicateWatchlistService : IDuplicateWatchlistService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DuplicateWatchlistService));
	private readonly IDialogService _dialogService;
	private readonly INavigationService _navigationService;
	private readonly ITopViewModelService _topViewModelService;
	private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
	private readonly IWatchlistDuplicatedNotificationService _watchlistDuplicatedNotificationService;
	private readonly IWatchlistManagerService _watchlistManagerService;

	public DuplicateWatchlistService(
		IDialogService dialogService,
		IWatchlistManagerService watchlistManagerService,
		ITopViewModelService topViewModelService,
		INavigationService navigationService,
		IWatchlistDuplicatedNotificationService watchlistDuplicatedNotificationService,
		ITradingAccountInfoRepository tradingAccountInfoRepository)
	{
		_dialogService = dialogService;
		_watchlistManagerService = watchlistManagerService;
		_topViewModelService = topViewModelService;
		_navigationService = navigationService;
		_watchlistDuplicatedNotificationService = watchlistDuplicatedNotificationService;
		_tradingAccountInfoRepository = tradingAccountInfoRepository;
	}

	public async Task<IDynamicWatchlistModel> DuplicateAsync(IWatchlistModel watchlistModel, params string[] additionalSymbols)
	{
		// The dialog's title and description say that the source watchlist is read-only, and the
		// description is formatted with the source watchlist's name.
		var inputDialogResult = await _dialogService.ShowTextInputDialogAsync(new InputDialogOptions(MobileStrings.DuplicatePopularMarketWatchlistDialogView_ThisWatchlistIsReadOnly)
		{
			Description = string.Format(MobileStrings.DuplicatePopularMarketWatchlistDialogViewModel_WatchlistIsReadOnlyAndCannotBeModified, watchlistModel.Name),
			Hint = MobileStrings.DuplicatePopularMarketWatchlistDialogView_NewWatchlistName
		});

		// The user dismissed the dialog, so nothing is created.
		if (!inputDialogResult.IsSuccess)
		{
			return null;
		}

		// The || order means the broker name is read only after IsReady has been confirmed true.
		if (_watchlistManagerService.IsNotReady() || !_tradingAccountInfoRepository.IsReady || _tradingAccountInfoRepository.TradingAccountInfo.BrokerName == null)
		{
			return null;
		}

		// Distinct keeps first occurrences in order. For example, source [A, B] with extra [B, C]
		// gives [A, B, C].
		var uniqueSymbols = watchlistModel.Symbols.Concat(additionalSymbols).Distinct().ToArray();

		var createWatchlistResult =
			await _watchlistManagerService.CreateWatchlist(inputDialogResult.Value,
				_tradingAccountInfoRepository.TradingAccountInfo.BrokerName.NotNull(), uniqueSymbols);

		if (!createWatchlistResult.Succeed)
		{
			return null;
		}

		//closes the Find & Add panel, since we're going to be setting a different watchlist as a current one anyway
		var topViewModelService = _topViewModelService.NavigatableViewModel;

		// The panel is closed only when it is the top screen. Any other top screen is left open.
		if (topViewModelService is IFindAndAddSymbolTreeViewModel)
		{
			_navigationService.TryDisposeAndClose(topViewModelService);
		}

		_watchlistDuplicatedNotificationService.RaiseDuplicated();

		_logger.Info($"DuplicateAsync. Setting current watchlist to {createWatchlistResult.Value}");

		// The current watchlist is not changed here. IncludableSymbolViewModel sets it from this
		// return value.
		return createWatchlistResult.Value;
	}
}
