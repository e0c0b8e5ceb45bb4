/*
 * Reacts to failed automatic logins reported by the auto-connect service by resetting the server
 * connection and showing the login screen when the error calls for it. The constructor subscribes
 * to LoginFailed and Dispose unsubscribes, so the handler runs only between those two calls. When
 * the authentication screen is already visible, the handler only logs, which keeps it from
 * resetting the connection underneath that screen or opening the login screen twice.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Connection;
using Mobile.Domain.CId;
using Mobile.Domain.CId.Authentication;
using Mobile.Infrastructure.Connection.ValueSources;
using Mobile.ViewModels.Services.AutoConnect;

namespace Mobile.Infrastructure.Connection.AutoConnect
{
    // this class subscribes to IAutoConnectService.LoginFailed event.
    [Export(InstanceKind.Singleton, typeof(IAutoConnectDaemon))]
    public class AutoConnectDaemon : IAutoConnectDaemon, IDisposable
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("AutoConnectDaemon");

        private readonly ICIdAuthCredentialsResetChecker _authCredentialsResetChecker;

        private readonly IAuthenticationViewModelShownValueSource _authenticationViewModelShownValueSource;
        private readonly IAutoConnectService _autoConnectService;
        private readonly IConnectionManager _connectionManager;
        private readonly ILoginScreenService _loginScreenService;

        /// <summary>
        /// The container resolves all dependencies, and the class is exported as a singleton, so
        /// only one instance subscribes to the service.
        /// </summary>
        public AutoConnectDaemon(IAutoConnectService autoConnectService,
                                 ILoginScreenService loginScreenService,
                                 IAuthenticationViewModelShownValueSource authenticationViewModelShownValueSource,
                                 ICIdAuthCredentialsResetChecker authCredentialsResetChecker,
                                 IConnectionManager connectionManager)
        {
            _autoConnectService = autoConnectService;
            _loginScreenService = loginScreenService;
            _authenticationViewModelShownValueSource = authenticationViewModelShownValueSource;
            _authCredentialsResetChecker = authCredentialsResetChecker;
            _connectionManager = connectionManager;
            // The handler is live as soon as construction ends, and it stays live until Dispose
            // removes it.
            _autoConnectService.LoginFailed += OnAutoLoginFailed;
        }

        public void Dispose()
        {
            _autoConnectService.LoginFailed -= OnAutoLoginFailed;
        }

        /// <summary>
        /// Runs once for each failed automatic login that the service reports.
        /// </summary>
        private void OnAutoLoginFailed(Error error)
        {
            _logger.Warn($"Login to hub failed with error: {error}");

            // When Value is true, the login or create-account screen is already on display, so
            // nothing is reset.
            if (_authenticationViewModelShownValueSource.Value)
            {
                _logger.Info("Login or create account screen already shown");
                return;
            }

            // A reset happens either for the literal "LogoutNeeded" error code or when the checker
            // says the credentials must be reset; any other error is only logged.
            if (error.ErrorCode == "LogoutNeeded" || _authCredentialsResetChecker.ShouldResetCredentials(error))
            {
                // The connection is reset before the login screen is shown, so that screen starts
                // from a cleared server connection.
                _connectionManager.ResetServerConnection();
                _loginScreenService.ShowLogInScreen();
            }
        }
    }
}
