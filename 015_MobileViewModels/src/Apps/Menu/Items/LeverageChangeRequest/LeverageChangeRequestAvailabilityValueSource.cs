/*
 * Keeps one application-wide boolean saying whether the leverage change request feature is
 * available. The value is recomputed from the profile-management availability source and three
 * build configuration flags. The source re-invalidates itself whenever that upstream source
 * invalidates, so an upstream change reaches the dependents of this value.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.ProfileManagement;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.Menu.Items.LeverageChangeRequest
{
    [Export(InstanceKind.ApplicationSingleton, typeof(ILeverageChangeRequestAvailabilityValueSource))]
    public sealed class LeverageChangeRequestAvailabilityValueSource : ValueSource<bool>
        , ILeverageChangeRequestAvailabilityValueSource
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IProfileManagementAvailabilityValueSource _profileManagementAvailabilityValueSource;

        public LeverageChangeRequestAvailabilityValueSource(IBuildConfiguration buildConfiguration,
            IProfileManagementAvailabilityValueSource profileManagementAvailabilityValueSource)
        {
            _buildConfiguration = buildConfiguration;
            _profileManagementAvailabilityValueSource = profileManagementAvailabilityValueSource;
            // Forwards upstream invalidation so the cached value is recomputed on its next read.
            _profileManagementAvailabilityValueSource.Invalidated += Invalidate;
        }

        protected override bool CalculateValue()
        {
            // Only an exact true passes. Any other value returns false without consulting the
            // build configuration.
            if (_profileManagementAvailabilityValueSource.Value == true)
            {
                var buildConfiguration = _buildConfiguration;

                // All three conditions must hold. For example, ChatEnabled true with
                // ShowLeverageRequest false yields false, and a null configuration also yields
                // false.
                return buildConfiguration is not null &&
                       buildConfiguration.ChatEnabled &&
                       buildConfiguration.ShowLeverageRequest;
            }

            return false;
        }
    }
}
