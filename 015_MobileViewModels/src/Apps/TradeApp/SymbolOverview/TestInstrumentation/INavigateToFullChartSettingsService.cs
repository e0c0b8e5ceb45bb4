/*
 * Navigates asynchronously to the full chart settings for a symbol context and can be cancelled
 * through the passed token.
 */
using System.Threading.Tasks;
using Mobile.Domain.Context;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.TestInstrumentation;

public interface INavigateToFullChartSettingsService
{
    Task Navigate(ISymbolContext symbolContext, IPublicCancellationToken cancellationToken);
}
