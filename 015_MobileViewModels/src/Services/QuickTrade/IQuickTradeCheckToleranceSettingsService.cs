/*
 * Holds a nullable tolerance check setting for quick trade.
 */
namespace Mobile.ViewModels.Services.QuickTrade;

public interface IQuickTradeCheckToleranceSettingsService
{
	bool? CheckTolerance { get; set; }
}
