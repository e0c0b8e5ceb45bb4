/*
 * Computes which refer menu type applies, and invalidates itself when the current broker
 * configuration changes or GUI settings storage becomes ready. The partner-center GUI setting
 * takes priority: if it is enabled, the result is ReferralProgram. Otherwise a broker
 * configuration with ShowRefer false gives None, and anything else gives SimpleShare.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.Menu.Items.Refer
{
    [Export(InstanceKind.Regular, typeof(IReferMenuTypeValueSource))]
    public sealed class ReferMenuTypeValueSource : ValueSourcePerDependency<ReferMenuType>, IReferMenuTypeValueSource
    {
        private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
        private readonly ICIdGuiSettingsStorage _guiSettingsStorage;

        public ReferMenuTypeValueSource(IBrokerConfigurationRepository brokerConfigurationRepository, ICIdGuiSettingsStorage guiSettingsStorage)
        {
            _brokerConfigurationRepository = brokerConfigurationRepository;
            _guiSettingsStorage = guiSettingsStorage;
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += Invalidate;
            _guiSettingsStorage.Ready += Invalidate;
        }

        /// <summary>
        /// Detaches both subscriptions made in the constructor.
        /// </summary>
        public override void Dispose()
        {
            _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= Invalidate;
            _guiSettingsStorage.Ready -= Invalidate;
        }

        /// <summary>
        /// Example: partner center disabled and ShowRefer true gives SimpleShare, while partner
        /// center enabled gives ReferralProgram whatever ShowRefer is.
        /// </summary>
        protected override ReferMenuType CalculateValue()
        {
            if (_guiSettingsStorage.GetSection<IntroducingBrokersSettingsSection>().EnablePartnerCenter)
                return ReferMenuType.ReferralProgram;

            if (_brokerConfigurationRepository.CurrentBrokerConfiguration.ShowRefer == false)
                return ReferMenuType.None;

            return ReferMenuType.SimpleShare;
        }
    }
}
