namespace Mobile.ViewModels.Apps.Blotter.Items.AccountCreated;

/// <summary>
/// Feed item for a newly opened trading account: its currency, leverage and type.
/// </summary>
public interface IAccountCreatedItemViewModel : IBlotterItemViewModel
{
    string Title { get; }

    string DepositCurrency { get; }

    string Leverage { get; }

    string AccountTypeString { get; }

    bool IsLive { get; }
}
