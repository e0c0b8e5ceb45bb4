/*
 * Supplies the access rights for new live accounts, read from the live-account settings section.
 * It reports itself ready only when those settings are ready and the profile-management
 * availability source holds a value. Readiness is recomputed whenever either source raises its
 * event. Reading TraderAccessRights before the provider is ready throws. Dispose removes both
 * event subscriptions.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Core.GuiSettings.Model.AccountCreation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.ProfileManagement;
using Mobile.Domain.Traders;
using System;

using AccessRights = Core.GuiSettings.Model.AccountCreation.AccessRights;

namespace Mobile.Infrastructure.Server.CreateAccount
{
    [Export(typeof(ILiveAccountTraderAccessRightsProvider))]
    public class LiveAccountTraderAccessRightsProvider : ReadyStatusProviderBase, ILiveAccountTraderAccessRightsProvider
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(LiveAccountTraderAccessRightsProvider));

        private readonly IGuiSettings<CreateLiveAccountSettingsSection> _createLiveAccountSettings;
        private readonly IProfileManagementAvailabilityValueSource _profileManagementAvailabilityValueSource;

        /// <summary>
        /// The constructor subscribes to both sources and then computes readiness once. Without
        /// that first call, IsReady would stay at its initial value until one of the sources raised
        /// an event.
        /// </summary>
        public LiveAccountTraderAccessRightsProvider(
            ICreateAccountGuiSettings<CreateLiveAccountSettingsSection> createLiveAccountSettings,
            IProfileManagementAvailabilityValueSource profileManagementAvailabilityValueSource)
            : base(ThreadKind.Current)
        {
            _profileManagementAvailabilityValueSource = profileManagementAvailabilityValueSource;
            _createLiveAccountSettings = createLiveAccountSettings;
            _createLiveAccountSettings.IsReadyChanged += UpdateReadyStatus;
            _profileManagementAvailabilityValueSource.Invalidated += OnProfileManagementAvailabilityValueSourceInvalidated;

            UpdateReadyStatus();
        }

        /// <summary>
        /// The settings are read again on every access, so a settings change takes effect without
        /// any event.
        /// </summary>
        public TraderAccessRights TraderAccessRights
        {
            get
            {
                if (!IsReady)
                {
                    throw new InvalidOperationException($"{nameof(LiveAccountTraderAccessRightsProvider)} is not ready");
                }
                return GetAccessRightsBasedOnCTidSectionSetting();
            }
        }

        private void OnProfileManagementAvailabilityValueSourceInvalidated()
        {
            UpdateReadyStatus();
        }

        /// <summary>
        /// Only whether the availability value is present matters here; its content is never read.
        /// For example, if the settings are ready and the value is null, IsReady is false.
        /// </summary>
        private void UpdateReadyStatus()
        {
            var profileManagementAvailabilityValue = _profileManagementAvailabilityValueSource.Value;
            IsReady = _createLiveAccountSettings.IsReady && profileManagementAvailabilityValue.HasValue;
        }

        /// <summary>
        /// The settings enum has no NoLogin case, so a live account is given FullAccess, ReadOnly
        /// or CloseOnly. Any other settings value throws ArgumentOutOfRangeException.
        /// </summary>
        private TraderAccessRights GetAccessRightsBasedOnCTidSectionSetting()
        {
            var createLiveAccountSettings = _createLiveAccountSettings.Section;
            _logger.Info($"ProfileManagement.IsEnabled: false, " +
                $"AccessRights: {createLiveAccountSettings.AccessRights}");

            switch (createLiveAccountSettings.AccessRights)
            {
                case AccessRights.FullAccess:
                    return TraderAccessRights.FullAccess;

                case AccessRights.ReadOnly:
                    return TraderAccessRights.ReadOnly;

                case AccessRights.ClosePositionsOnly:
                    return TraderAccessRights.CloseOnly;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Removing both handlers stops the sources from calling UpdateReadyStatus on a disposed
        /// provider.
        /// </summary>
        public void Dispose()
        {
            _createLiveAccountSettings.IsReadyChanged -= UpdateReadyStatus;
            _profileManagementAvailabilityValueSource.Invalidated -= OnProfileManagementAvailabilityValueSourceInvalidated;
        }
    }
}
