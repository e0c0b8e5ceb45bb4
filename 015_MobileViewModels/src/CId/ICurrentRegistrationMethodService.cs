/*
 * Holds the registration method currently chosen; it can be read and set.
 */
using Mobile.Domain.CId;

namespace Mobile.ViewModels.CId;

public interface ICurrentRegistrationMethodService
{
    CIdAccountRegistrationMethod RegistrationMethod { get; set; }
}
