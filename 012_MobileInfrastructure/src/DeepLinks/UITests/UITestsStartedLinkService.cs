/*
 * Switches the app into UI-test mode when a link ending in uitestsstarted arrives in a build that
 * shows test tools. It turns off toasts, removes popup auto-dismiss intervals and sets static
 * UITestsStrings flags, then logs the display version.
 */
using System;
using Core.Container;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.PopupNotifications;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.DeepLinks.UITests;

[Export(typeof(IUITestsStartedLinkService), InstanceKind = InstanceKind.SingleInstancePerApp)]
public sealed class UITestsStartedLinkService : IUITestsStartedLinkService
{
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly Lazy<IToastService> _toastServiceLazy;

    public UITestsStartedLinkService(
        IBuildConfiguration buildConfiguration,
        Lazy<IToastService> toastServiceLazy)
    {
        _buildConfiguration = buildConfiguration;
        _toastServiceLazy = toastServiceLazy;
    }

    public void ApplyIfNeeded(string uri)
    {
        // A null uri makes the ?. expression null, which is not true, so it returns early just
        // like a non-matching link.
        if (!_buildConfiguration.ShowTestTools || uri?.EndsWith("uitestsstarted") != true)
        {
            return;
        }

        _toastServiceLazy.Value.TurnOffForUITests();
        PopupNotificationConstants.RemoveAutoDismissIntervalsForUITests();

        // These are static flags, so they stay set for the rest of the process; nothing here
        // clears them.
        UITestsStrings.TouchValidationPanelIsHiddenForUITests = true;
        UITestsStrings.SpecificUITestsDtoSerializationOn = true;
        UITestsStrings.DoNotSendGreylogAnalyticsRequests = true;
        UITestsStrings.DoNotShowTimezoneMismatchDialog = true;

        var logger = LoggerFactory.GetClassLogger("UITestsStartedLinkService");
        logger.Info("App DisplayVersion: " + _buildConfiguration.DisplayNameVersion);
        logger.Info("UI Tests deep link applied");
    }
}
