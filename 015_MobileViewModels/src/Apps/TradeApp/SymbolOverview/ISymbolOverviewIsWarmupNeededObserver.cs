/*
 * Holds a read-write flag telling whether the symbol overview needs warmup.
 */
namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview;

public interface ISymbolOverviewIsWarmupNeededObserver
{
	bool IsWarmupNeeded { get; set; }
}
