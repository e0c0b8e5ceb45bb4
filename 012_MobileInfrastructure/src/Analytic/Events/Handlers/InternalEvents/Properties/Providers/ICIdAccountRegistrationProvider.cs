namespace Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

/// <summary>
/// How the logged-in user's account-server account was registered.
/// </summary>
public interface ICIdAccountRegistrationProvider
{
    /// <summary>
    /// The registration channel as analytics name it, e.g. "email" or "google".
    /// </summary>
    string GetChannel();
}
