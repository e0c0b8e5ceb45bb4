/*
 * Builds the popup text for a pending order that was only partly filled, shown in the Warning
 * state. Caption and description use fixed English format strings rather than MobileStrings
 * entries. The description reports both the submitted size and the executed size, and both texts
 * are recomputed on each read.
 */
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Instrumentation.Formatting;
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading;

/// <summary>
/// Registered under the concrete type as well as its interface, so it can be resolved either way,
/// with a new instance for each resolution.
/// </summary>
[Export(InstanceKind.Transient, typeof(IPendingOrderPartiallyFilledNotification),
        typeof(PendingOrderPartiallyFilledPopupNotification))]
public class PendingOrderPartiallyFilledPopupNotification : SingleStatePopupNotificationBase, IPendingOrderPartiallyFilledNotification
{
    #region Fields

    private readonly IOrder _order;
    private readonly ISizeFormatter _sizeFormatter;
    private readonly ISymbol _symbol;

    #endregion

    #region Constructors

    public PendingOrderPartiallyFilledPopupNotification(ISizeFormatter sizeFormatter, IPopupNotificationService popupNotificationService, IOrder order)
        : base(popupNotificationService, PopupNotificationState.Warning)
    {
        _sizeFormatter = sizeFormatter;
        _order = order;
        _symbol = _order.Symbol;
    }

    #endregion

    #region Properties

    public override string Description
    {
        get 
        {
            var quote = new Quote(_symbol.DigitsInfo, _order.ExecutionPrice.NotNull());
            var executedSize = _sizeFormatter.Format(_order.ExecutedSize, _symbol);
            var submittedSize = _sizeFormatter.Format(_order.SubmittedSize, _symbol);
            // Placeholder {2} takes the submitted size and {5} the executed size, so a result may
            // read "for 1,000 of EURUSD at 1.1000, was partially filled for 400 at VWAP 1.0998".
            return string.Format("Your {0} order #{1} for {2} of {3} at {4}, was partially filled for {5} at VWAP {6}.",
                _order.TypeString.ToUpper(), _order.Id, submittedSize, 
                SymbolNameTranslator.Translate(_symbol.Name), _order.EntryPrice, executedSize, quote);
        }
    }

    public override string Caption
    {
        get
        {
            var quote = new Quote(_symbol.DigitsInfo, _order.ExecutionPrice.NotNull());
            return string.Format("Order Partially Filled at {0}", quote);
        }
    }

    #endregion
}
