namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// An analytic event raised while a user is logged in; it is sent with the user's identity.
/// </summary>
public interface IAnalyticLoggedInEvent : IAnalyticEvent
{
}
