/*
 * Builds the popup text shown when a pending order has been filled. The popup starts in the Info
 * state. Caption and description are getters that rebuild their text on every read from the order,
 * the size formatter and the symbol cached at construction.
 */
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Orders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;

/// <summary>
/// Each resolution yields a new instance, which stays bound to the single order passed to its
/// constructor.
/// </summary>
[Export(InstanceKind.Transient, typeof(IPendingOrderFilledNotification))]
public class PendingOrderFilledPopupNotification : SingleStatePopupNotificationBase, IPendingOrderFilledNotification
{
    #region Fields

    private readonly IOrder _order;
    private readonly ISizeFormatter _sizeFormatter;
    private readonly ISymbol _symbol;

    #endregion

    #region Constructors

    public PendingOrderFilledPopupNotification(IPopupNotificationService popupNotificationService, IOrder order,
                                               ISizeFormatter sizeFormatter)
        : base(popupNotificationService, PopupNotificationState.Info)
    {
        _order = order;
        _sizeFormatter = sizeFormatter;
        // The symbol is read from the order once, here; both getters use this cached value for the
        // price digits, the size formatting and the symbol name.
        _symbol = _order.Symbol;
    }

    #endregion

    #region Properties

    public override string Description
    {
        get 
        {
            // Only the execution price is wrapped in a Quote with the symbol's DigitsInfo;
            // EntryPrice is passed into the string as is.
            var quote = new Quote(_symbol.DigitsInfo, _order.ExecutionPrice.NotNull());
            return string.Format(MobileStrings.Trading_Your_0_OrderWithID_1_For_2_of_3_at_4_WasSuccessfullyFilledAtVWAP_5, 
                                 _order.TypeString.ToUpper(), _order.Id, _sizeFormatter.Format(_order.ExecutedSize, _symbol), 
                                 SymbolNameTranslator.Translate(_symbol.Name), _order.EntryPrice, quote);
        }
    }

    public override string Caption
    {
        get
        {
            var quote = new Quote(_symbol.DigitsInfo, _order.ExecutionPrice.NotNull());
            return string.Format(MobileStrings.Trading_OrderFilledAt_0, quote);
        }
    }

    #endregion
}
