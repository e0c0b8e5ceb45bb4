/*
 * GUI settings storage that can also clear its provider.
 */
namespace Mobile.Domain.Repositories
{
    public interface ICrossBrokerAccountCreationGuiSettingsStorage : ICIdGuiSettingsStorage
    {
        void ClearProvider();
    }
}
