/*
 * Holds a per-follower statements switch and the factory that returns it through its interface.
 * The switch starts from the follower's SendOwnStatement and then follows the follower's Updated
 * event. While a toggle is in flight, IsCheckedCanRefresh turns off those refreshes, so the
 * optimistically flipped value is not overwritten. After the server call, the switch re-reads the
 * follower.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Extensions;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;

/// <summary>
/// A follower's switch for its own e-mail statements: the strategy's name over the copying account's login. A toggle asks
/// the server; the switch shows the new state at once and follows the follower again once the server has answered.
/// </summary>
public class EmailStatementItemViewModel : ViewModel, IEmailStatementItemViewModel
{
    private readonly IFollower _follower;
    private readonly IEmailStatementService _emailStatementService;
    private readonly IPrivateCancellationToken _cancellationToken;
    private bool _isChecked;
    private bool _isFirstInGroup;

    public EmailStatementItemViewModel(IFollower follower, IEmailStatementService emailStatementService, ICopyAccountsRepository copyAccountsRepository,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _follower = follower;
        _emailStatementService = emailStatementService;
        _cancellationToken = privateCancellationTokenFactory.Create();
        // Null when none of the copy accounts has the follower's trader login.
        TraderAccount = copyAccountsRepository.Accounts.FirstOrDefault(account => account.TraderLogin == follower.TraderLogin);
        Title = follower.GetStrategyProviderName();
        Description = follower.TraderLogin.ToString();
        _isChecked = follower.SendOwnStatement;
        // It starts true, so follower updates are applied until a toggle begins.
        IsCheckedCanRefresh = true;
        ToggleIsCheckedCommand = asyncMobileRelayCommandFactory.Create(ToggleAsync);
        _follower.Updated += OnFollowerUpdated;
    }

    public ICIdTraderAccount TraderAccount { get; }

    public string Title { get; }

    public string Description { get; }

    public bool IsChecked
    {
        get => _isChecked;
        private set => SetProperty(ref _isChecked, value);
    }

    public bool IsCheckedCanRefresh { get; set; }

    public bool IsFirstInGroup
    {
        get => _isFirstInGroup;
        set => SetProperty(ref _isFirstInGroup, value);
    }

    public IMobileCommand ToggleIsCheckedCommand { get; }

    private async Task ToggleAsync()
    {
        // The flag is cleared before the flip, so an Updated event raised during the request
        // cannot put the old value back.
        IsCheckedCanRefresh = false;
        IsChecked = !IsChecked;
        await _emailStatementService.ChangeSendOwnStatement(_follower, IsChecked, _cancellationToken.PublicToken);
        IsCheckedCanRefresh = true;
        // Ends on whatever the follower reports. For example, if the switch was flipped to true
        // but the follower still says false, the switch goes back to false.
        OnFollowerUpdated();
    }

    private void OnFollowerUpdated()
    {
        if (IsCheckedCanRefresh)
            IsChecked = _follower.SendOwnStatement;
    }

    public override void Dispose()
    {
        _follower.Updated -= OnFollowerUpdated;
        // Cancelling the private token ends any pending request that was given its public token.
        _cancellationToken.Cancel();
        ToggleIsCheckedCommand.Dispose();
        base.Dispose();
    }
}

[Export(InstanceKind.Singleton, typeof(IEmailStatementItemViewModelFactory))]
public sealed class EmailStatementItemViewModelFactory : IEmailStatementItemViewModelFactory
{
    private readonly Func<IFollower, EmailStatementItemViewModel> _itemFactory;

    public EmailStatementItemViewModelFactory(Func<IFollower, EmailStatementItemViewModel> itemFactory)
    {
        _itemFactory = itemFactory;
    }

    public IEmailStatementItemViewModel Create(IFollower follower) => _itemFactory(follower);
}
