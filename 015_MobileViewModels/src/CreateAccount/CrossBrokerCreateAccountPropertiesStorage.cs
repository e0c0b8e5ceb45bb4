/*
 * One shared instance answers both the demo and the live cross-broker storage interfaces. The only
 * setting it actually keeps is whether advanced settings are expanded; the other four ignore
 * writes.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Container;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.Domain.Account;
using Mobile.ViewModels.CreateAccount.Live;

namespace Mobile.ViewModels.CreateAccount
{
  [Export(InstanceKind.SingleInstance, typeof(ICrossBrokerCreateDemoAccountPropertiesStorage), typeof(ICrossBrokerCreateLiveAccountPropertiesStorage))]
  public sealed class CrossBrokerCreateAccountPropertiesStorage : ICrossBrokerCreateDemoAccountPropertiesStorage, ICrossBrokerCreateLiveAccountPropertiesStorage
  {
    [AllowNull]
    public string Currency
    {
      // Always reads null whatever was assigned, and the getters below likewise always return
      // default, false and 0.
      get => null;
      set { }
    }

    /// <summary>
    /// This is the only auto-property, so it is the only value here that reads back what was
    /// written.
    /// </summary>
    public bool AreAdvancedSettingsExpanded { get; set; }

    public AccountArrangementType AccountArrangementType
    {
      get => default;
      set { }
    }

    public bool IsSwapFree
    {
      get => false;
      set { }
    }

    public int Leverage
    {
      get => 0;
      set { }
    }
  }
}
