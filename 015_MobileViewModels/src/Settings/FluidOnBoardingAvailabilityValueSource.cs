/*
 * Reports whether fluid onboarding is available, based on the profile-management GUI settings
 * section. The result is null while the settings are not ready, and otherwise true only when both
 * the section and its fluid-onboarding flag are enabled.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Settings
{
    [Export(Core.Container.InstanceKind.OnInstanceClaim, typeof (IFluidOnBoardingAvailabilityValueSource))]
    public class FluidOnBoardingAvailabilityValueSource : ValueSource<bool?>, IFluidOnBoardingAvailabilityValueSource
    {
        private readonly IGuiSettings<ProfileManagementSettingsSection> _settings;

        protected override bool? CalculateValue()
        {
            if (!_settings.IsReady)
            {
                return null;
            }

            return _settings.IsReady
                   && _settings.Section.IsEnabled
                   && _settings.Section.IsFluidOnboardingEnabled;
        }
    }
}
