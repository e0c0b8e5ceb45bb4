/*
 * Subtype of the create-account properties storage that declares no members of its own.
 */
namespace Mobile.ViewModels.CreateAccount.Demo
{
    public interface ICreateDemoAccountPropertiesStorage : ICreateAccountPropertiesStorage
    {
    }
}
