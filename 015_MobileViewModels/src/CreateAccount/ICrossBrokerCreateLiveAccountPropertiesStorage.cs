/*
 * Read-write settings for a live account form: currency, whether advanced settings are expanded,
 * arrangement type, swap-free flag and leverage as an int.
 */
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.Account;

namespace Mobile.ViewModels.CreateAccount
{
    public interface ICrossBrokerCreateLiveAccountPropertiesStorage
    {
        string Currency { get; set; }
        bool AreAdvancedSettingsExpanded { get; set; }
        AccountArrangementType AccountArrangementType { get; set; }
        bool IsSwapFree { get; set; }
        int Leverage { get; set; }
    }
}
