namespace Mobile.Droid.miriNex.Views.Blotter
{
    /// <summary>
    /// The blotter rows that have a layout of their own; every other event uses the plain row.
    /// </summary>
    public enum BlotterItemKind
    {
        Plain,
        AccountCreated,
        CopyFollowing,
        CtidLogin,
        News,
        BrokerNewsAffectedSymbols,
        EconomicCalendar,
        Target,
    }
}
