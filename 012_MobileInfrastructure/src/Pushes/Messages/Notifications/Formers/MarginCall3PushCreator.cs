/*
 * Binds the MARGIN_LEVEL_THRESHOLD_3 type to the shared margin-call text and actions in
 * MarginCallPushCreatorBase.
 */
using Core.Container;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class MarginCall3PushCreator : MarginCallPushCreatorBase
    {
        #region Overrides of PushCreatorBase

        public override string TypeValue => "MARGIN_LEVEL_THRESHOLD_3";

		#endregion
	}
}
