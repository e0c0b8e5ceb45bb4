/*
 * Provides the leverages allowed for demo account creation, read from the GUI settings storage.
 * One instance is shared.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.Repositories;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.CreateAccount.Demo
{
    [Export(Core.Container.InstanceKind.SingleInstance, typeof(ICreateDemoAccountLeveragesValueSource))]
    public class CreateDemoAccountLeveragesValueSource : ValueSource<int[]>, ICreateDemoAccountLeveragesValueSource
    {
        private readonly ICIdGuiSettingsStorage _guiSettingsStorage;

        public CreateDemoAccountLeveragesValueSource(ICIdGuiSettingsStorage guiSettingsStorage)
        {
            _guiSettingsStorage = guiSettingsStorage;
        }

        protected override int[] CalculateValue()
        {
            // Reads the settings section each time a value is calculated and returns its
            // AllowedLeverages array unchanged.
            return _guiSettingsStorage.GetSection<LeveragesSettingsSection>().AllowedLeverages;
        }
    }
}
