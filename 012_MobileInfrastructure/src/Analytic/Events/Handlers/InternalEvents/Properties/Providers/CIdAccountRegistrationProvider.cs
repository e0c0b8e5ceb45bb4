/*
 * Returns the current registration method as its analytics word. It reads the shared
 * registration-method service at each call, so the value follows the user's latest choice.
 */
using Core.Container;
using Mobile.Infrastructure.Analytic.Events.Handlers.Extensions;
using Mobile.ViewModels.CId;

namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// The registration channel the user picked last on the sign-up or sign-in screen.
/// </summary>
[Export(typeof(ICIdAccountRegistrationProvider), InstanceKind.Singleton)]
public class CIdAccountRegistrationProvider : ICIdAccountRegistrationProvider
{
    private readonly ICurrentRegistrationMethodService _currentRegistrationMethodService;

    public CIdAccountRegistrationProvider(ICurrentRegistrationMethodService currentRegistrationMethodService)
    {
        _currentRegistrationMethodService = currentRegistrationMethodService;
    }

    /// <summary>
    /// Methods other than email, Facebook, Google and Apple come out as unknown through
    /// ToAnalyticString.
    /// </summary>
    public string GetChannel() => _currentRegistrationMethodService.RegistrationMethod.ToAnalyticString();
}
