namespace Core.BrokerConfiguration;

/// <summary>
/// The numeric values are reused by MarketUrlType, so changing them also changes those members.
/// </summary>
public enum CrossBrokerType
{
    NotCrossBroker = 0,
    BigCrossBroker = 1,
    SmallCrossBroker = 2
}
