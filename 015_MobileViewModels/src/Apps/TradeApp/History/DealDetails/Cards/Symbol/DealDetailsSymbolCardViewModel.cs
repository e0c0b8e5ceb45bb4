using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.DealDetails.Symbol;
using Mobile.ViewModels.Localization;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Symbol;

/// <summary>
/// The symbol of a closing deal (of the account's history or a copied one) and the two directions of
/// its position: the position was opened on the side opposite to the deal that closed it.
/// </summary>
public sealed class DealDetailsSymbolCardViewModel : ViewModel, IDealDetailsSymbolCardViewModel
{
    public DealDetailsSymbolCardViewModel(string? symbolName, string? symbolDescription, TradeSide closingSide,
                                          ITradeSideLocalizationService tradeSideLocalizationService,
                                          IBrokerSpecificStringsProvider brokerSpecificStringsProvider)
    {
        SymbolNameTitle = brokerSpecificStringsProvider.Symbol;
        SymbolDescriptionTitle = MobileStrings.SymbolDescription;
        SymbolName = symbolName ?? "–";
        SymbolDescription = string.IsNullOrEmpty(symbolDescription) ? "–" : symbolDescription;
        OpeningDirection = tradeSideLocalizationService.ToLocalizedString(closingSide.Invert());
        ClosingDirection = tradeSideLocalizationService.ToLocalizedString(closingSide);
    }

    public string SymbolNameTitle { get; }

    public string SymbolDescriptionTitle { get; }

    public string SymbolName { get; }

    public string SymbolDescription { get; }

    public string OpeningDirection { get; }

    public string ClosingDirection { get; }

    public bool IsClosingDirectionVisible => true;
}
