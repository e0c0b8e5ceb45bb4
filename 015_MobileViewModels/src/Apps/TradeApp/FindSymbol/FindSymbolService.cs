/*
 * Turns a page visit into an awaitable result. A fresh parameters object goes to the pushed page,
 * and the caller resumes when that object's Result task completes.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.FindSymbol;

/// <summary>
/// Opens the find-symbol page (navigation runs on the main thread) and waits for the symbol picked
/// there.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IFindSymbolService))]
public class FindSymbolService : IFindSymbolService
{
	private readonly INavigationService _navigationService;
	private readonly IMainThreadDispatcher _mainThreadDispatcher;

	public FindSymbolService(INavigationService navigationService, IMainThreadDispatcher mainThreadDispatcher)
	{
		_navigationService = navigationService;
		_mainThreadDispatcher = mainThreadDispatcher;
	}

	public async Task<ILightSymbol?> FindSymbolAsync()
	{
		// A new parameters object per call, so each search waits on its own Result.
		var parameters = new FindSymbolTreeViewModelParameters();
		await _mainThreadDispatcher.TryExecuteSyncOrSchedule(
			() => _navigationService.Push(typeof(FindSymbolTreeViewModel), parameters), nameof(FindSymbolAsync));
		// The push has run or been scheduled before this wait begins; the returned symbol may be
		// null.
		return await parameters.Result.Task;
	}
}
