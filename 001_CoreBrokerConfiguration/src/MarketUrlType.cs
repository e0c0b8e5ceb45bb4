namespace Core.BrokerConfiguration;

/// <summary>
/// The first three members take their values from CrossBrokerType.
/// </summary>
public enum MarketUrlType
{
    None = (int)CrossBrokerType.NotCrossBroker, // Given value for CrossBrokerType in xml file

    GooglePlay = (int)CrossBrokerType.BigCrossBroker, // Given value for CrossBrokerType in xml file

    Amazon = (int)CrossBrokerType.SmallCrossBroker, // Given value for CrossBrokerType in xml file

    /// <summary>
    /// Evaluates to 1 + 2 = 3.
    /// </summary>
    Huawei = GooglePlay + Amazon,

    Website = 4,

    AppStore = 5,

    Play = GooglePlay,

    Google = GooglePlay,

    Apple = AppStore
}
