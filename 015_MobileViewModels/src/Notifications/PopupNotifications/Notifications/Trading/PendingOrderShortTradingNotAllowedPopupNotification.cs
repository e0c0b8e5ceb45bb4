/*
 * Builds the Error-state popup for a pending order that failed because short trading was not
 * allowed. Caption and description are produced on each read through two private helpers. The
 * caption shows the order's entry price. The description shows the localized trade side, the
 * submitted size and the translated symbol name.
 */
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Orders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;
using Core.Container;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;

[Export(InstanceKind.Transient, typeof(IPendingOrderShortTradingNotAllowedNotification))]
public class PendingOrderShortTradingNotAllowedPopupNotification : SingleStatePopupNotificationBase, IPendingOrderShortTradingNotAllowedNotification
{
    #region Fields

    private readonly IOrder _order;
    private readonly ISizeFormatter _sizeFormatter;
    private readonly ISymbol _symbol;
    private readonly ITradeSideLocalizationService _tradeSideLocalizationService;

    #endregion

    #region Constructors

    public PendingOrderShortTradingNotAllowedPopupNotification(IOrder order, IPopupNotificationService popupNotificationService,
                                                               ISizeFormatter sizeFormatter, 
                                                               ITradeSideLocalizationService tradeSideLocalizationService) 
        : base(popupNotificationService, PopupNotificationState.Error)
    {
        _order = order;
        _sizeFormatter = sizeFormatter;
        _tradeSideLocalizationService = tradeSideLocalizationService;
        _symbol = _order.Symbol;
    }

    #endregion

    #region Properties

    #endregion

    #region Instance Methods

    /// <summary>
    /// Uses EntryPrice, where the fill popups use ExecutionPrice, and still formats it with the
    /// symbol's DigitsInfo through Quote.
    /// </summary>
    private string GetCaption()
    {
        var quote = new Quote(_symbol.DigitsInfo, _order.EntryPrice);
        return string.Format(MobileStrings.PendingOrderShortTradingNotAllowed_OrderNotFilledAt_0, quote);
    }

    private string GetDescription()
    {
        // Reads SubmittedSize rather than ExecutedSize. The trade side comes from the localization
        // service instead of the order's TypeString.
        return string.Format(MobileStrings.PendingOrderShortTradingNotAllowed_YourOrderTo_0_1_of_2_HasFailed, 
                             _tradeSideLocalizationService.ToLocalizedString(_order.TradeSide), 
                             _sizeFormatter.Format(_order.SubmittedSize, _symbol),
                             SymbolNameTranslator.Translate(_symbol.Name));
    }

    #endregion

    /// <summary>
    /// Both properties call their helper on every get, so the text reflects the order as it is when
    /// read.
    /// </summary>
    public override string Caption => GetCaption();

    public override string Description => GetDescription();
}
