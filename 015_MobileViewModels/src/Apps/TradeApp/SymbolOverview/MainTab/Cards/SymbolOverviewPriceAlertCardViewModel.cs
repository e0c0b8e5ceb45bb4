/*
 * Drives the price alert card of the symbol in the context, where every command navigates. One
 * resets the back stack to the trade app's price alerts tab, and one pushes an empty new-alert
 * form for the symbol. Each quick command pushes the form prefilled from the current bid and its
 * step. The quick commands are enabled only while the symbol has a bid, and this is rechecked on
 * every quote change.
 */
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

/// <summary>
/// The price alert card of the context's symbol: view all alerts (the trade app's price alerts tab), a new alert for
/// the symbol, and quick alerts, which open the new alert prefilled with the bid moved by one of the steps below,
/// rounded to the symbol's digits.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ISymbolOverviewPriceAlertCardViewModel))]
public sealed class SymbolOverviewPriceAlertCardViewModel : ViewModel, ISymbolOverviewPriceAlertCardViewModel
{
    /// <summary>
    /// Relative moves of the bid offered as quick alerts: 1% up, 1% down.
    /// </summary>
    private static readonly decimal[] QuickAlertSteps = [0.01m, -0.01m];

    private readonly ISymbolContext _symbolContext;
    private readonly INavigationService _navigationService;

    public SymbolOverviewPriceAlertCardViewModel(ISymbolContext symbolContext,
        INavigationService navigationService,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _symbolContext = symbolContext;
        _navigationService = navigationService;
        ViewAllPriceAlertsCommandAsync = mobileRelayCommandFactory.Create(() => _navigationService.SetBackStack(typeof(TradeAppViewModel),
            new TradeAppViewModelParameters { DesiredTabKind = TradeTabs.TradeTabs.PriceAlerts }));
        NewPriceAlertViewCommand = mobileRelayCommandFactory.Create(() => OpenNewAlert(null));
        // One command per step, in the same order as QuickAlertSteps, so adding a step adds a
        // command.
        QuickPriceAlertCreationCommands = QuickAlertSteps
            .Select(step => mobileRelayCommandFactory.Create(() => OpenNewAlert(step), () => _symbolContext.Value?.Bid != null))
            .ToArray();
        _symbolContext.QuotesChanged += OnQuotesChanged;
    }

    public IMobileCommand ViewAllPriceAlertsCommandAsync { get; }

    public IMobileCommand NewPriceAlertViewCommand { get; }

    public IMobileCommand[] QuickPriceAlertCreationCommands { get; }

    private void OpenNewAlert(decimal? step)
    {
        var symbol = _symbolContext.Value;
        var parameters = new CreateNewAlertViewModelParameters
        {
            SymbolName = symbol?.Name,
            ShowPriceAlertsTabWhenAlertCreated = false,
            NavigationSource = CreateNewAlertViewNavigationSource.SymbolPriceAlertTab,
        };
        // Only a quick command with a present bid prefills side, condition and price; otherwise
        // the form gets just the symbol name. Example: bid 1.2000 and step 0.01 give 1.2000 × 1.01
        // = 1.2120 with GreaterOrEqual. Step -0.01 gives 1.1880 with LessOrEqual. Each price is
        // then rounded by the bid's digits info.
        if (step is { } relativeMove && symbol?.Bid is { } bid)
        {
            parameters.SpotPriceType = SpotPriceType.Bid;
            // Any step that is not positive, zero included, gets LessOrEqual.
            parameters.ConditionType = relativeMove > 0 ? ConditionType.GreaterOrEqual : ConditionType.LessOrEqual;
            parameters.SpotPrice = bid.DigitsInfo.RoundPrice(bid.Value * (1 + relativeMove));
        }

        _navigationService.Push(typeof(CreateNewAlertViewModel), parameters);
    }

    private void OnQuotesChanged(QuoteType quoteType)
    {
        // The quote type argument is not used; any quote change rechecks every quick command.
        foreach (var command in QuickPriceAlertCreationCommands)
        {
            command.RaiseCanExecuteChanged();
        }
    }

    public override void Dispose()
    {
        // Unsubscribes first, so no quote change reaches commands that are being disposed.
        _symbolContext.QuotesChanged -= OnQuotesChanged;
        ViewAllPriceAlertsCommandAsync.Dispose();
        NewPriceAlertViewCommand.Dispose();
        foreach (var command in QuickPriceAlertCreationCommands)
        {
            command.Dispose();
        }

        base.Dispose();
    }
}
