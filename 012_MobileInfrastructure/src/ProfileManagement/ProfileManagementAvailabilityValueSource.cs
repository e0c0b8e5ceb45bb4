using Core.Container;
using Core.GuiSettings.Model;
using Core.Tools.Threading;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.ProfileManagement;
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.ProfileManagement;

/// <summary>
/// Whether profile management is on, as the broker's GUI settings say: null until they are loaded, then
/// their profile management section's IsEnabled; recalculated whenever the settings' readiness changes.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IProfileManagementAvailabilityValueSource))]
public class ProfileManagementAvailabilityValueSource : ValueSource<bool?>, IProfileManagementAvailabilityValueSource
{
    private readonly IGuiSettings<ProfileManagementSettingsSection> _settings;

    public ProfileManagementAvailabilityValueSource(IGuiSettings<ProfileManagementSettingsSection> settings) : base(ThreadKind.Main)
    {
        _settings = settings;
        _settings.IsReadyChanged += Invalidate;
    }

    protected override bool? CalculateValue() => _settings.IsReady ? _settings.Section.IsEnabled : null;
}
