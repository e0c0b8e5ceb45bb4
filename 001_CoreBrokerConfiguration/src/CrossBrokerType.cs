namespace Core.BrokerConfiguration;

/// <summary>
/// The numeric values are reused by MarketUrlType, so changing them also changes those members.
/// </summary>
public enum CrossBrokerType
{
    NotCrossBroker = 0,
    BigCrossBroker = 1,
    SmallCrossBroker = 2,
    /// <summary>
    /// Cross-broker build that shows the brokers' terms and conditions; the invite feature is off
    /// in it.
    /// </summary>
    CrossBrokerTandC = 3,
    Enabled = BigCrossBroker,
    Oauth = 4,
    NotSupported = NotCrossBroker,
    Ctrader = BigCrossBroker,
    White = BigCrossBroker,
    None = NotCrossBroker,
    No = NotCrossBroker,
    Generic = BigCrossBroker,
    InAppPurchases = BigCrossBroker,
    OneTradingAccount = BigCrossBroker,
    Hosted = SmallCrossBroker,
    /// <summary>
    /// Builds whose other-broker accounts come through OAuth; there an OAuth account may need its
    /// email confirmed.
    /// </summary>
    ForeignExchange = Oauth,
    Ralnetia = Oauth,
    Fp = 5,
    Disabled = NotCrossBroker,
    GroupOfBrokers = SmallCrossBroker,
    FullCrossBroker = BigCrossBroker,
}
