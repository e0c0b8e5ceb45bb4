using Core.BrokerConfiguration;
using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Account;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Parameters;
using Mobile.Domain.User;
using Mobile.ViewModels.Accounts;
using Mobile.ViewModels.Apps.FundsManagementApp;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// Whether deposits and withdrawals are offered for the current account, as the program's
/// container makes the value source for a funds-management tab. The broker's OAuth pages give a
/// withdrawal URL but no deposit URL; "shared with me" applies to the current account, or to the
/// last logged-in user's live account when there is no current one.
/// </summary>
public class FundsManagementEnabledTests
{
    [Theory]
    [InlineData(false, true, false, FundsManagementTabKind.Withdrawal, false)]
    [InlineData(true, null, true, FundsManagementTabKind.Balance, false)]
    [InlineData(true, true, true, FundsManagementTabKind.Balance, false)]
    [InlineData(true, true, false, FundsManagementTabKind.Deposits, false)]
    [InlineData(true, true, false, FundsManagementTabKind.Withdrawal, true)]
    public void Funds_management_is_offered_by_the_broker_for_accounts_not_shared_with_me(
        bool brokerEnablesIt, bool? currentAccountIsLive, bool sharedWithMe, FundsManagementTabKind tab, bool expected)
    {
        var sharing = sharedWithMe ? AccountSharingStatus.SharedWithMe : AccountSharingStatus.Unshared;
        var container = new ExportContainer([typeof(ICurrentAccountFundsManagementEnabledValueSource).Assembly]);
        container.RegisterInstance(Stub.Of<IBrokerConfigurationRepository>(
            ("CurrentBrokerConfiguration", new BrokerConfiguration { IsFundsManagementEnabled = brokerEnablesIt })));
        container.RegisterInstance(Stub.Of<IBuildConfiguration>(("IsBrokerOAuthEnabled", true)));
        container.RegisterInstance(Stub.Of<IGuiSettings<BrokerOAuthSettingsSection>>(("IsReady", true),
            ("Section", new BrokerOAuthSettingsSection { LiveAccountsWithdrawalPageUrl = "https://broker.example/withdraw" })));
        container.RegisterInstance(Stub.Of<ICurrentTraderAccountProvider>(("CurrentTraderAccount",
            currentAccountIsLive is { } isLive ? Stub.Of<ICIdTraderAccount>(("IsLive", isLive)) : null)));
        container.RegisterInstance(Stub.Of<ISharingStatusDetectionService>(("GetStatus", sharing)));
        container.RegisterInstance(Stub.Of<ILastLoggedInUserInformationService>(
            ("EnvironmentType", Mobile.Domain.Account.EnvironmentType.Live), ("SharingStatus", sharing)));

        using var enabled = container.Resolve<Func<FundsManagementTabKind, ICurrentAccountFundsManagementEnabledValueSource>>()(tab);

        Assert.Equal(expected, enabled.Value);
    }
}
