/*
 * Turns each received push into a platform notification and shows it. The exception is a push for
 * the trader account already open while the app is active and connected, unless the push is
 * flagged to show for the selected account. Deep links are built by the deeplink creator from the
 * push's relative links, or else from its account and plant. Sound and vibration flags come from
 * the lazily created settings memento, which is touched only after the suppression check passes.
 * The export registers one singleton under both the service and listener interfaces, so the
 * listener that receives pushes is this same instance.
 */
using Core.Container;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.User;
using Mobile.Infrastructure.Application.States;
using Mobile.Infrastructure.Notifications;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.ViewModels.Settings.Alerts;
using System;

namespace Mobile.Infrastructure.Pushes.Messages.Notifications;

[Export(InstanceKind.Singleton, typeof(IPushNotificationService), typeof(IPushListener))]
public class PushNotificationService : IPushNotificationService, IPushListener
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PushNotificationService));

    private readonly IDeeplinkCreator _deeplinkCreator;
    private readonly IForegroundApplicationState _foregroundApplicationState;
    private readonly Lazy<DeviceCloudNotificationsSettingsMemento> _notificationsSettingsMemento;
    private readonly IPlatformNotificationService _platformNotificationService;
    private readonly IServerConnectionStatusProvider _serverConnectionStatusProvider;
    private readonly IShowDevelopmentFeatures _showDevelopmentFeatures;

    public PushNotificationService(IPlatformNotificationService platformNotificationService,
                                   IForegroundApplicationState foregroundApplicationState,
                                   IServerConnectionStatusProvider serverConnectionStatusProvider,
                                   IDeeplinkCreator deeplinkCreator,
                                   Lazy<DeviceCloudNotificationsSettingsMemento> notificationsSettingsMemento,
                                   IShowDevelopmentFeatures showDevelopmentFeatures)
    {
        _platformNotificationService = platformNotificationService;
        _foregroundApplicationState = foregroundApplicationState;
        _serverConnectionStatusProvider = serverConnectionStatusProvider;
        _deeplinkCreator = deeplinkCreator;
        _notificationsSettingsMemento = notificationsSettingsMemento;
        _showDevelopmentFeatures = showDevelopmentFeatures;
    }

    public void OnPushReceived(IPush push)
    {
        var traderAccount = _serverConnectionStatusProvider.CurrentTraderAccount;
        // Suppression is considered only when all three conditions hold. In the background, before
        // the connection is ready, or with no current account, the push is always shown.
        var needHandlePush = _foregroundApplicationState.IsActive &&
                             _serverConnectionStatusProvider.IsReady &&
                             traderAccount != null;
        if (needHandlePush)
        {
            // The null-forgiving operator relies on the traderAccount != null test in
            // needHandlePush.
            var currentUserTraderAccount = traderAccount!.TraderLogin;
            var pushUserTraderAccount = push.AccountLogin;

            // A push for the account already open is dropped before any link or notification is
            // built. ShowForSelectedAccount true overrides this and lets it through.
            if (currentUserTraderAccount == pushUserTraderAccount && !push.ShowForSelectedAccount)
            {
                // The detailed diagnostic text with logins and states is logged only when test
                // tools are shown. Otherwise only a short fixed message is logged.
                _logger.Info(
                    _showDevelopmentFeatures.ShowTestTools
                        ? @$"CTXM-11095 Push ignored. current trader login: {_serverConnectionStatusProvider.CurrentTraderAccount?.TraderLogin.ToStringOrNullValue()}; push account login: {push.AccountLogin.ToStringOrNullValue()}; is in foreground: {_foregroundApplicationState.IsActive}; is server connection ready: {_serverConnectionStatusProvider.IsReady};"
                        : @$"OnNotificationReceived: ignored");

                return;
            }
        }

        var hasAccountLogin = push.AccountLogin != null;
        var hasPlantId = push.PlantId.HasChars();
        var hasDefaultRelativeLink = push.DefaultRelativeLink.HasChars();

        // Link priority is an explicit DefaultRelativeLink, then account plus plant, then account
        // with a null plant, then the parameterless CreateAbsolute. For example, an empty
        // DefaultRelativeLink with AccountLogin 42 and PlantId "x" calls CreateAbsolute(42, "x").
        var link = hasDefaultRelativeLink
                       ? _deeplinkCreator.CreateAbsolute(push.DefaultRelativeLink)
                       : hasAccountLogin
                           ? hasPlantId
                               ? _deeplinkCreator.CreateAbsolute((int)push.AccountLogin, push.PlantId!)
                               : _deeplinkCreator.CreateAbsolute((int)push.AccountLogin!, null)
                           : _deeplinkCreator.CreateAbsolute();

        var firstLink = (string?)null;
        var firstActionTitle = (string?)null;

        // The action link is checked with is not null rather than HasChars, so an empty relative
        // link still produces an action. Its title is taken only together with its link.
        if (push.FirstRelativeLink is not null)
        {
            firstLink = _deeplinkCreator.CreateAbsolute(push.FirstRelativeLink);
            firstActionTitle = push.FirstActionTitle;
        }

        var secondLink = (string?)null;
        var secondActionTitle = (string?)null;

        if (push.SecondRelativeLink is not null)
        {
            secondLink = _deeplinkCreator.CreateAbsolute(push.SecondRelativeLink);
            secondActionTitle = push.SecondActionTitle;
        }

        // Settings are read each time a notification is built, so a change to sound or vibration
        // affects the next notification shown.
        var notification = new PlatformNotification(
            push.GroupName,
            push.Title,
            push.Subtitle,
            push.Body,
            link,
            firstLink,
            firstActionTitle,
            secondLink,
            secondActionTitle,
            push.ImageUrl,
            _notificationsSettingsMemento.Value.IsSoundEnabled,
            _notificationsSettingsMemento.Value.IsVibrationEnabled);

        _platformNotificationService.Show(notification);
    }
}
