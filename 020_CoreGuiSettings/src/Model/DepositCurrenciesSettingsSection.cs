namespace Core.GuiSettings.Model;

/// <summary>
/// The currencies a new account's deposit may be in.
/// </summary>
public abstract class DepositCurrenciesSettingsSection : ISettingsSection
{
    public IReadOnlyList<string> AllowedDepositCurrencies { get; set; } = [];

    /// <summary>
    /// The deposit currency of a new account whose country has no rule of its own.
    /// </summary>
    public string DefaultDepositCurrency { get; set; }

    /// <summary>
    /// Deposit currency by country (ISO alpha-2 code), e.g. "DE" to "EUR".
    /// </summary>
    public Dictionary<string, string> CurrencyPerCountryIsoRules { get; set; } = new();
}
