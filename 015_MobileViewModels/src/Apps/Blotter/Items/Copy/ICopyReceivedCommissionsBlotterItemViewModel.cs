/*
 * Describes a blotter item for received copy commissions, with display strings for amount,
 * account, balance and transaction, an environment type, optional fee strings, and a command that
 * navigates to the strategy.
 */
using Core.Binding.Core;
using Mobile.Domain.Account;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy;

public interface ICopyReceivedCommissionsBlotterItemViewModel : IBlotterItemViewModel
{
    string Title { get; }

    string ReceivedAmount { get; }

    string Account { get; }

    string Description { get; }

    string CurrentBalance { get; }

    /// <summary>
    /// The three fee strings are nullable, so an item may carry text for some fee kinds and none
    /// for others.
    /// </summary>
    string? ManagementFee { get; }

    string? PerformanceFee { get; }

    string? VolumeFee { get; }
        
    string TransactionId { get; }

    EnvironmentType EnvironmentType { get; }

    IMobileCommand NavigateToStrategyCommand { get; }
}
