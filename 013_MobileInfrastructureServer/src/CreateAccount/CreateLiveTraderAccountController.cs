/*
 * Validates the live-account configuration and builds the live-account parameters, then hands them
 * to the inherited creation flow. All of its checks only write log entries; none of them stops the
 * request. The access rights come from the injected provider, which is also given to the base
 * constructor. The group id comes from the live-account settings section. Success or failure is
 * reported later through the base class events.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Core.GuiSettings.Model.AccountCreation;
using Core.GuiSettings.Model.CTID;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Account;
using Mobile.Domain.Account.Params;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.GuiSettings;
using System;
using static System.Environment;

namespace Mobile.Infrastructure.Server.CreateAccount
{
    [Export(typeof(ICreateLiveTraderAccountController))]
    public class CreateLiveTraderAccountController : CreateTraderAccountController, ICreateLiveTraderAccountController
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CreateLiveTraderAccountController));
        private readonly IGuiSettings<CreateLiveAccountSettingsSection> _createLiveAccountSettings;
        private readonly IGuiSettings<CTIDSettingsSection> _ctidGuiSettings;
        private readonly ILiveAccountTraderAccessRightsProvider _liveAccountTraderAccessRightsProvider;

        public CreateLiveTraderAccountController(ICreateLiveTraderAccountService createLiveTraderAccountService,
            ICreateAccountGuiSettings<CreateLiveAccountSettingsSection> createLiveAccountSettings,
            IGuiSettings<CTIDSettingsSection> ctidGuiSettings,
            ILiveAccountTraderAccessRightsProvider liveAccountTraderAccessRightsProvider)
            : base(createLiveTraderAccountService,
                  createLiveAccountSettings,
                  liveAccountTraderAccessRightsProvider,
                  createLiveTraderAccountService)
        {
            _createLiveAccountSettings = createLiveAccountSettings;
            _ctidGuiSettings = ctidGuiSettings;
            _liveAccountTraderAccessRightsProvider = liveAccountTraderAccessRightsProvider;
        }

        /// <summary>
        /// The access rights are read first. The provider throws InvalidOperationException while it
        /// is not ready, so in that case nothing after this line runs and Started is never raised.
        /// </summary>
        public void Create(string currency, decimal leverage, AccountArrangementType accountArrangementType, bool isSwapFree, bool isLimitedRisk, AccountCreationReason reason, string brokerName, string plantId, bool isFirstAccount)
        {
            var accessRights = _liveAccountTraderAccessRightsProvider.TraderAccessRights;

            // If the settings are not ready, the stack trace and an error are logged, and
            // execution still continues to read Section below.
            if (!_createLiveAccountSettings.IsReady)
            {
                _logger.Info(StackTrace);
                _logger.DevError("createLiveAccountGuiSettings are not ready.");
            }

            if (!_ctidGuiSettings.IsReady)
            {
                _logger.Info(StackTrace);
                _logger.DevError("ctidGuiSettings are not ready.");
            }

            // This logs when a request is sent even though the settings say the account should be
            // created externally. It covers two cases: a first account when the first-account
            // method is ExternallyAfterSigningIn, and an account after sample verification when
            // the live method is Externally. Both cases only log, and the request is sent anyway.
            if (_ctidGuiSettings.Section.FirstAccountCreationMethod == FirstAccountCreationMethod.ExternallyAfterSigningIn && reason == AccountCreationReason.FirstAccountCreation)
            {
                _logger.Info(StackTrace);
                _logger.DevError("Attempt to send request. Application is configured to external first account creation.");
            }
            else if (_createLiveAccountSettings.Section.LiveAccountCreationMethod == AccountCreationMethod.Externally && reason == AccountCreationReason.AfterSampleAccountVerification)
            {
                _logger.Info(StackTrace);
                _logger.DevError("Attempt to send request. Application is configured to external account creation.");
            }

            // The access rights captured at the top of the method travel with the parameters. The
            // live service maps them onto the request.
            var createAccountParameters = new CreateLiveAccountParameters(
                currency,
                leverage,
                accountArrangementType,
                isSwapFree,
                _createLiveAccountSettings.Section.DefaultGroupId,
                isLimitedRisk,
                accessRights,
                brokerName,
                plantId);

            CreateAccount(createAccountParameters, reason);
        }
    }
}
