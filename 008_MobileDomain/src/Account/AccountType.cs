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
        Limited
    }
}
