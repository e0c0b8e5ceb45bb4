/*
 * App identifiers where many names alias the same underlying value, so comparisons work on values,
 * not names.
 */
namespace Mobile.Domain.Services.App
{
    /// <summary>
    /// Implicit values run from Trade 0 to Level2 8. So Home, TradeApp and TradeTerminal all equal
    /// 0, and default(AppKind) is Trade, not None, which is 7. PriceRadar continues explicitly at
    /// 9. ToString on a shared value may return any of its names.
    /// </summary>
    public enum AppKind
    {
        Trade,
        Copy,
        Chat,
        Blotter,
        FundsManagement,
        Algo,
        Invite,
        None,
        Level2,
        Deposit = FundsManagement,
        FundsManagementApp = FundsManagement,
        Invites = Invite,
        TradeApp = Trade,
        TradeTerminal = Trade,
        Automate = Algo,
        CopyApp = Copy,
        Home = Trade,
        Reports = Blotter,
        Rewards = Invite,
        Help = Chat,
        Wallet = FundsManagement,
        Unknown = None,
        Copying = Copy,
        PriceRadar = 9,
        Indices = 10,
        MarketEssentials = 11,
        FindersAlert = 12,
        FindersScreen = 13,
    }
}
