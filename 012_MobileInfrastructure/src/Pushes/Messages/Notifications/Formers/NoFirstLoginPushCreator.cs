/*
 * Formats FIRST_LOGIN pushes with a fixed title and a body into which the product name from the
 * build configuration is inserted. Neither action has a title.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.LocalizedStrings.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications.Formers
{
	[Export(InstanceKind.Singleton, typeof(IPushCreator))]
    public class NoFirstLoginPushCreator : PushCreatorBase
    {
	    /// <summary>
	    /// Injected through the constructor and used only to read ProductName when the body is
	    /// built.
	    /// </summary>
	    private readonly IBuildConfiguration _buildConfiguration;

	    public NoFirstLoginPushCreator(IBuildConfiguration buildConfiguration)
	    {
		    _buildConfiguration = buildConfiguration;
	    }

	    #region Overrides of PushCreatorBase

        public override string TypeValue => "FIRST_LOGIN";

        public override string GetMessageTitle(IPushParser parser)
        {
            return MobileNotificationStrings.RegisterInAppTitle;
        }

        public override string GetMessageBody(IPushParser parser)
        {
            // Format here is the extension method from Core.Tools.Extensions, called on the
            // localized template with ProductName as its argument.
            return MobileNotificationStrings.RegisterInAppText.Format(_buildConfiguration.ProductName);
        }

        public override string GetFirstActionTitle()
        {
            return null;
        }

        public override string GetSecondActionTitle()
        {
            return null;
        }

        #endregion
    }
}
