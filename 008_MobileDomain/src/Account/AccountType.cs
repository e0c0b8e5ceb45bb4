namespace Mobile.Domain.Account
{
    /// <summary>
    /// Kind of a trader account as the trading server reports it.
    /// </summary>
    public enum AccountType
    {
        Hedged,
        Netted,
        SpreadBetting,
        SpreadBettingAccount,
        Demo,
        Limited,
        Gross = Hedged,
        Net = Netted,
        LimitedRisk = Limited,
        Cash = 6,
        Crypto = 7,
        Sandbox = Demo,
    }
}
