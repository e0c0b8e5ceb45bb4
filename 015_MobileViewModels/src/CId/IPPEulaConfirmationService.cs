/*
 * Holds an acceptance flag that can be read and set.
 */
namespace Mobile.ViewModels.CId;

public interface IPPEulaConfirmationService
{
    bool IsAccepted { get; set; }
}
