/*
 * Root memento shared by the demo and live forms, holding currency, leverage, the swap-free flag,
 * the arrangement type and whether advanced settings are expanded.
 */
using System.Diagnostics.CodeAnalysis;
using Mobile.Domain.Account;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.CreateAccount
{
  public abstract class CreateTradingAccountMementoBase : IRootMemento
  {
    /// <summary>
    /// AllowNull lets null be assigned to Currency without nullable warnings.
    /// </summary>
    [AllowNull]
    public string Currency { get; set; }

    public int Leverage { get; set; }

    public bool IsSwapFree { get; set; }

    public AccountArrangementType AccountArrangementType { get; set; }

    public bool AreAdvancedSettingsExpanded { get; set; }
  }
}
