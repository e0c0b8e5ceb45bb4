/*
 * Checks the root of a back stack configuration.
 */
using System.Linq;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

public interface IBackStackStateValidationService
{
    void ValidateRoot(IBackStackConfiguration backStackConfiguration);
}
