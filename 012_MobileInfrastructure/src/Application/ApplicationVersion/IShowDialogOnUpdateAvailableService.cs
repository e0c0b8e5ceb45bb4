
/*
 * Declares a single parameterless ShowDialog method with no result.
 */
namespace Mobile.Infrastructure.Application.ApplicationVersion
{
    public interface IShowDialogOnUpdateAvailableService
    {
        void ShowDialog();
    }
}
