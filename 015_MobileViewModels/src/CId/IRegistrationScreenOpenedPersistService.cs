/*
 * Keeps a settable first-opening flag for the registration screen.
 */
namespace Mobile.ViewModels.CId;

public interface IRegistrationScreenOpenedPersistService
{
    bool IsFirstOpening { get; set; }
}
