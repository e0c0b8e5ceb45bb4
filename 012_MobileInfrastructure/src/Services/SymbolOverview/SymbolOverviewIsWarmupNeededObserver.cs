/*
 * Holds a settable flag that starts true, exported through the container as
 * ISymbolOverviewIsWarmupNeededObserver.
 */
using Core.Container;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;
namespace Mobile.Infrastructure.Services.SymbolOverview;
[Export(typeof(ISymbolOverviewIsWarmupNeededObserver))]
public class SymbolOverviewIsWarmupNeededObserver:ISymbolOverviewIsWarmupNeededObserver
{
	public bool IsWarmupNeeded{get;set;}=true;
}
