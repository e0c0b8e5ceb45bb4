using System;
using Core.Container;
using Core.Tools.Application.Configuration;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.PopupNotifications;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.TestInstrumentation.WebDev
{
    /// <summary>
    /// In builds that show test tools, a link ending with "webdevstarted" marks a run driven by web
    /// developers' automation: toasts are turned off and popups stay until closed, as for UI tests.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IWebDevStartedLinkService))]
    public sealed class WebDevStartedLinkService : IWebDevStartedLinkService
    {
        public const string WebDevStartedDeepLink = "webdevstarted";

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(WebDevStartedLinkService));

        private readonly IBuildConfiguration _buildConfiguration;
        private readonly Lazy<IToastService> _toastServiceLazy;

        public WebDevStartedLinkService(IBuildConfiguration buildConfiguration, Lazy<IToastService> toastServiceLazy)
        {
            _buildConfiguration = buildConfiguration;
            _toastServiceLazy = toastServiceLazy;
        }

        public void ApplyIfNeeded(string deepLink)
        {
            if (!_buildConfiguration.ShowTestTools || deepLink?.EndsWith(WebDevStartedDeepLink) != true)
            {
                return;
            }

            _toastServiceLazy.Value.TurnOffForUITests();
            PopupNotificationConstants.RemoveAutoDismissIntervalsForUITests();

            _logger.Info("App DisplayVersion: " + _buildConfiguration.DisplayNameVersion);
            _logger.Info("WebDev deep link applied");
        }
    }
}
