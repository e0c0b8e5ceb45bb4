namespace Mobile.Domain.Broker;

/// <summary>
/// Should display broker logo as monogram using colors defined in theme
/// </summary>
/// <param name="BrokerLogoColor">Example: main background color</param>
/// <param name="FirstLetters">Example: First two letter of broker's name</param>
public sealed record ColoredLetterBrokerLogo(BrokerLogoColor BrokerLogoColor, string FirstLetters) : IBrokerLogo;
