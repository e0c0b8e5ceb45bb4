namespace Mobile.Domain.Broker;

/// <summary>
/// A broker logo as the app draws it, for example coloured letters.
/// </summary>
public interface IBrokerLogo
{
}
