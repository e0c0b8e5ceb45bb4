using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.ValueSources;

namespace Mobile.ViewModels.Apps.Blotter.Items.AccountCreated;

/// <summary>
/// A newly opened trading account in the feed: the account (live or demo, and its login), its currency, its leverage
/// as "1:100" and its type.
/// </summary>
[Core.Container.Export(Core.Container.InstanceKind.Transient, typeof(IAccountCreatedItemViewModel))]
public sealed class AccountCreatedItemViewModel : BlotterItemViewModelBase, IAccountCreatedItemViewModel
{
    public AccountCreatedItemViewModel(
        IAccountCreatedItem blotterItem,
        IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
        IAnalyticService analyticService)
        : base(blotterItem, blotterTimeValueSourceFactory, analyticService)
    {
        Title = $"{(blotterItem.Live ? MobileStrings.Live : MobileStrings.Demo)} {blotterItem.TraderLogin}";
        DepositCurrency = blotterItem.DepositCurrency;
        Leverage = $"1:{blotterItem.Leverage}";
        AccountTypeString = blotterItem.TraderAccountType.ToLocalizedString();
        IsLive = blotterItem.Live;
    }

    public string Title { get; }

    public string DepositCurrency { get; }

    public string Leverage { get; }

    public string AccountTypeString { get; }

    public bool IsLive { get; }
}
