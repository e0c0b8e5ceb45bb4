namespace Core.GuiSettings.Model;

/// <summary>
/// The currencies a new account's deposit may be in.
/// </summary>
public abstract class DepositCurrenciesSettingsSection : ISettingsSection
{
    public IReadOnlyList<string> AllowedDepositCurrencies { get; set; } = [];
}
