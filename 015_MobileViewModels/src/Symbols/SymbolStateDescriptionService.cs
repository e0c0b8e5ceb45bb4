/*
 * Explains a symbol's trading state by showing an information popup. The popup is titled with the
 * symbol status string and carries the state's tooltip text.
 */
using Core.Container;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Symbols
{
    [Export(typeof(ISymbolStateDescriptionService), InstanceKind.PerDependency)]
    public class SymbolStateDescriptionService : ISymbolStateDescriptionService
    {
        private readonly ISingleStatePopupNotificationFactory _singleStatePopupNotificationFactory;

        public SymbolStateDescriptionService(
            ISingleStatePopupNotificationFactory singleStatePopupNotificationFactory)
        {
            _singleStatePopupNotificationFactory = singleStatePopupNotificationFactory;
        }

        public void DescribeSymbolState(SymbolState symbolState)
        {
            // The popup is created and shown in one expression; this service keeps no reference to
            // it.
            _singleStatePopupNotificationFactory.CreateInformation(MobileStrings.SymbolStatus, symbolState.ToToolTip())
                .Show();
        }
    }
}
