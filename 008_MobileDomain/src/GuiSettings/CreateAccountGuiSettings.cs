/*
 * Container-exported singleton version of GuiSettings whose sections are read from the
 * account-creation settings storage; it inherits all of its behaviour.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.Repositories;

namespace Mobile.Domain.GuiSettings;

[Export(InstanceKind.Singleton, typeof(ICreateAccountGuiSettings<>))]
public class CreateAccountGuiSettings<TSection> : 
    GuiSettings<TSection>, ICreateAccountGuiSettings<TSection> 
    where TSection: ISettingsSection
{
    public CreateAccountGuiSettings(IAccountCreationGuiSettingsStorage guiSettingsStorage) : base(guiSettingsStorage)
    {
    }
}
