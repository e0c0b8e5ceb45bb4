/*
 * Provides the leverages allowed for live account creation, read from the leverage section of the
 * stored GUI settings.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.ProfileManagement;
using Mobile.Domain.Repositories;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.CreateAccount.Live;

[Export(typeof(ICreateLiveAccountLeveragesValueSource))]
public class CreateLiveAccountLeveragesValueSource : ValueSource<int[]>, ICreateLiveAccountLeveragesValueSource
{
	private readonly ICIdGuiSettingsStorage _guiSettingsStorage;
	private readonly IProfileManagementAvailabilityValueSource _profileManagementAvailabilityValueSource;

	public CreateLiveAccountLeveragesValueSource(ICIdGuiSettingsStorage guiSettingsStorage,
		IProfileManagementAvailabilityValueSource profileManagementAvailabilityValueSource)
	{
		_guiSettingsStorage = guiSettingsStorage;
		_profileManagementAvailabilityValueSource = profileManagementAvailabilityValueSource;
		_profileManagementAvailabilityValueSource.Invalidated += OnProfileManagementAvailabilityValueSourceInvalidated;
	}

	/// <summary>
	/// The availability value itself is never read here; its invalidation only triggers Invalidate
	/// on this source, which then recomputes the list from settings through CalculateValue.
	/// </summary>
	private void OnProfileManagementAvailabilityValueSourceInvalidated() =>
		Invalidate();

	protected override int[] CalculateValue() =>
		_guiSettingsStorage.GetSection<LeveragesSettingsSection>().AllowedLeverages;
}
