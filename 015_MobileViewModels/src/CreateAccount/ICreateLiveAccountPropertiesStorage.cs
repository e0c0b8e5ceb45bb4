/*
 * Subtype of the create-account properties storage that declares no members of its own.
 */
namespace Mobile.ViewModels.CreateAccount
{
    public interface ICreateLiveAccountPropertiesStorage : ICreateAccountPropertiesStorage
    {
    }
}
