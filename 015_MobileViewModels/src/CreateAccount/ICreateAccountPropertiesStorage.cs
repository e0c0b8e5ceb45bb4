/*
 * Stores the form choices: currency, leverage, swap-free flag, arrangement type and the advanced
 * section's expanded state.
 */
using Mobile.Domain.Account;

namespace Mobile.ViewModels.CreateAccount
{    
    public interface ICreateAccountPropertiesStorage
    {
        string? Currency { get; set; }
        int Leverage { get; set; }
        bool IsSwapFree { get; set; }
        AccountArrangementType AccountArrangementType { get; set; }
        bool AreAdvancedSettingsExpanded { get; set; }
    }
}
