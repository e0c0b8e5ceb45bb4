/*
 * Formats STOP_LOSS_ORDER_FILLED pushes. All text and links come from ProtectionPushCreatorBase;
 * this class supplies only the protection type name, taken from the StopLoss string.
 */
using Core.Container;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class StopLossPushCreator : ProtectionPushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue
        {
	        get => "STOP_LOSS_ORDER_FILLED";
        }

		#endregion

		#region Overrides of ProtectionPushCreatorBase

		protected override string ProtectionTypeName => MobileNotificationStrings.StopLoss;

		#endregion
	}
}
