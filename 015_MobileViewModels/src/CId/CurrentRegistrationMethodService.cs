using Core.Container;
using Mobile.Domain.CId;

namespace Mobile.ViewModels.CId;

/// <summary>
/// The way the current sign-up was made, set by the sign-in flows and read by analytics; e-mail
/// until a third-party sign-in sets another.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICurrentRegistrationMethodService))]
public sealed class CurrentRegistrationMethodService : ICurrentRegistrationMethodService
{
    public CIdAccountRegistrationMethod RegistrationMethod { get; set; } = CIdAccountRegistrationMethod.Email;
}
