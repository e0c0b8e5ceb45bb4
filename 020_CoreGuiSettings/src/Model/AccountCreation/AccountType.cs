namespace Core.GuiSettings.Model.AccountCreation;

/// <summary>
/// Which position-accounting types a new account may have. Several names come from older settings
/// and share a value.
/// </summary>
public enum AccountType
{
    Hedging,
    HadgingOnly = Hedging,
    Netting,
    NettingNonFifo = Netting,
    HedgingAndNetting,
    All = HedgingAndNetting,
    MarginFx,
    Nfa,
}
