/*
 * Supplies the default culture as a string through one parameterless method.
 */
namespace Mobile.Infrastructure.PersistingMechanism.GUISettings
{
    public interface IDefaultCultureProvider
    {
        string GetDefaultCulture();
    }
}
