/*
 * Builds the parameters for a demo trader account and passes them to the creation flow it inherits
 * from CreateTraderAccountController. The outcome arrives through that base class's Started,
 * Failed and Succeeded events, not as a return value. The injected demo service goes to the base
 * constructor twice: once as its first argument and again as its third, next to the broker OAuth
 * settings. The build configuration is checked on every call to decide which settings section
 * supplies the default group id.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.Account;
using Mobile.Domain.Account.Params;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.GuiSettings;
using AccountCreationSettings = Core.GuiSettings.Model.AccountCreation;

namespace Mobile.Infrastructure.Server.CreateAccount
{
    [Export(typeof(ICreateDemoTraderAccountController))]
    public class CreateDemoTraderAccountController : CreateTraderAccountController, ICreateDemoTraderAccountController
    {
        private readonly ICreateAccountGuiSettings<BrokerOAuthSettingsSection> _brokerOAuthSettings;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IGuiSettings<AccountCreationSettings.CreateDemoAccountSettingsSection> _createDemoAccountSettings;

        public CreateDemoTraderAccountController(ICreateDemoTraderAccountService createDemoTraderAccountService,
            ICreateAccountGuiSettings<AccountCreationSettings.CreateDemoAccountSettingsSection> createDemoAccountSettings,
            ICreateAccountGuiSettings<BrokerOAuthSettingsSection> brokerOAuthSettings,
            IBuildConfiguration buildConfiguration)
            : base(createDemoTraderAccountService, createDemoAccountSettings, createDemoTraderAccountService, brokerOAuthSettings)
        {
            _createDemoAccountSettings = createDemoAccountSettings;
            _brokerOAuthSettings = brokerOAuthSettings;
            _buildConfiguration = buildConfiguration;
        }

        /// <summary>
        /// Settings sections are read on every call, so a change to the settings affects the next
        /// request without rebuilding the controller.
        /// </summary>
        public void Create(decimal deposit, string currency, decimal leverage, AccountArrangementType accountArrangement, bool isSwapFree, AccountCreationReason reason, string brokerName, string plantId)
        {
            // The group id depends on the build flag. When broker OAuth is enabled it comes from
            // the broker OAuth section's InAppDemoAccountDefaultGroupId; otherwise it comes from
            // the demo settings' DefaultGroupId. The deposit is passed through unchanged and is
            // used only by the demo request.
            var createAccountParameters = new CreateDemoAccountParameters(
                currency,
                leverage,
                accountArrangement,
                isSwapFree,
                _buildConfiguration.IsBrokerOAuthEnabled ? _brokerOAuthSettings.Section.InAppDemoAccountDefaultGroupId : _createDemoAccountSettings.Section.DefaultGroupId,
                deposit,
                brokerName,
                plantId);

            // This returns at once. The result is reported later through the base events, and a
            // newer call cancels a request that is still pending.
            CreateAccount(createAccountParameters, reason);
        }
    }
}
