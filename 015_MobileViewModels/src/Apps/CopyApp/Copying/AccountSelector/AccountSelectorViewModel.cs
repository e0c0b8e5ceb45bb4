/*
 * Lists the trader accounts that can be used for copying, keeps them sorted and picks one of them
 * as the selected account. Items come from a repository built from the injected filter. They are
 * wrapped in a sorted view-model collection whose comparer reads the current broker configuration
 * and trading account info. Until one selection succeeds, the constructor and every later
 * repository change try to auto-select an account. Selecting an account publishes its deposit
 * currency and digits, raises SelectedAccountChanged and then loads the plant status
 * asynchronously to build the broker details and tooltip command. Dispose unsubscribes from every
 * event source, cancels pending loads and disposes the objects this instance created.
 */
using System.Runtime.CompilerServices;
using Core.Binding.Core;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.PlantStatuses;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Localization;
using Mobile.Domain.Parameters;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.ValueSources;
using Mobile.Domain.CId.Account;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;
using Mobile.ViewModels.Apps.CopyApp.Copying.PlantStatuses;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.PickerPage;
using System;
using System.Linq;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Mobile.Domain.Account;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;

[Export(InstanceKind.PerDependency, typeof(IAccountSelectorViewModel))]
public class AccountSelectorViewModel : ViewModel, IAccountSelectorViewModel, ISelectedAccountProvider, ICurrentCultureChangedListener
{
    private readonly ISortedViewModelCollection<ICopyAccountSelectorItemViewModel> _accountSelectorItems;
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly ICalculatedField<string?> _brokerDetailsField;
    private readonly ICopyAccountSelectorItemsRepository _copyAccountSelectorItemsRepository;
    private readonly ICurrentCultureService _currentCultureService;
    /// <summary>
    /// Created once per instance; its PublicToken is passed to each plant status load, and Dispose
    /// cancels it so a pending load stops.
    /// </summary>
    private readonly IPrivateCancellationToken _instanceCancellationToken;
    private readonly ICalculatedField<bool> _isVisibleField;
    private readonly ILastLoggedInUserInformationService _lastLoggedInUserInformationService;
    private readonly IParentAccountCheckingService _parentAccountCheckingService;
    private readonly Func<PlantStatus, IPlantStatusTooltipNotification> _plantStatusNotificationFactory;
    private readonly IPlantStatusProvider _plantStatusProvider;
    private readonly IMobileRelayCommandFactory _relayCommandFactory;
    /// <summary>
    /// Holds the selected account's deposit digits, written only by OnSelectedAccountChanged and
    /// exposed through its read interface.
    /// </summary>
    private readonly SelectedAccountDepositAssetDigitsValueSourceDummy _selectedAccountDepositAssetDigitsValueSource;
    private readonly SelectedAccountDepositAssetNameValueSourceDummy _selectedAccountDepositAssetNameValueSource;
    /// <summary>
    /// Setting this field invokes OnSelectedAccountChanged through the callback registered in the
    /// constructor.
    /// </summary>
    private readonly IThreadSafeField<ICopyAccountSelectorItemViewModel?> _selectedAccountField;
    private readonly IStrategyFollowerDetectionService _strategyFollowerDetectionService;

    private string? _brokerTitle;
    /// <summary>
    /// Becomes true only after an auto-selection actually picks an account, so later ItemsChanged
    /// events no longer overwrite the selection.
    /// </summary>
    private bool _isSelectedAccountInitialized;
    /// <summary>
    /// Stays null until the first plant status load for the current selection completes with a
    /// value.
    /// </summary>
    private PlantStatus? _plantStatus;

    public AccountSelectorViewModel(
        IRepositoryItemsFilter<ICIdTraderAccount> itemsFilter,
        Func<IRepositoryItemsFilter<ICIdTraderAccount>, ICopyAccountSelectorItemsRepository> copyAccountSelectorItemsRepositoryFactory,
        IAccountSelectorItemViewModelFactory accountSelectorItemViewModelFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        IPlantStatusProvider plantStatusProvider,
        Func<PlantStatus, IPlantStatusTooltipNotification> plantStatusNotificationFactory,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        ICopyAccountSelectorItemViewModelComparer copyAccountSelectorItemViewModelComparer,
        ILastLoggedInUserInformationService lastLoggedInUserInformationService,
        IMobileRelayCommandFactory relayCommandFactory,
        IParentAccountCheckingService parentAccountCheckingService,
        IPickerNavigationCommandFactory pickerNavigationCommandFactory,
        IBrokerConfigurationRepository brokerConfigurationRepository,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        ICurrentCultureService currentCultureService,
        IStrategyFollowerDetectionService strategyFollowerDetectionService)
    {
        _plantStatusProvider = plantStatusProvider;
        _plantStatusNotificationFactory = plantStatusNotificationFactory;
        _lastLoggedInUserInformationService = lastLoggedInUserInformationService;
        _relayCommandFactory = relayCommandFactory;
        _parentAccountCheckingService = parentAccountCheckingService;
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _currentCultureService = currentCultureService;
        _strategyFollowerDetectionService = strategyFollowerDetectionService;
        _instanceCancellationToken = privateCancellationTokenFactory.Create();
        _copyAccountSelectorItemsRepository = copyAccountSelectorItemsRepositoryFactory(itemsFilter);
        // The comparer reads CurrentBrokerConfiguration and TradingAccountInfo on every
        // comparison, so the order follows their current values; SortItems re-sorts when the
        // broker configuration changes.
        _accountSelectorItems = viewModelCollectionFactory.CreateSorted(
            _copyAccountSelectorItemsRepository.Items,
            accountSelectorItemViewModelFactory.Create,
            new ItemsRelayComparer<ICopyAccountSelectorItemViewModel>((left, right) =>
                copyAccountSelectorItemViewModelComparer.Compare(
                    left, right,
                    brokerConfigurationRepository.CurrentBrokerConfiguration,
                    tradingAccountInfoRepository.TradingAccountInfo)));
        AccountSelectorItems = _accountSelectorItems.AsUIThreadCollection();

        _selectedAccountField = ThreadSafeFields.CreateMutable(
            this,
            (ICopyAccountSelectorItemViewModel? selectedAccount) => OnSelectedAccountChanged(selectedAccount));

        // True when the repository holds at least one item; it is recalculated when the sorted
        // collection raises Changed.
        _isVisibleField = CalculatedFields.CreateCalculatedField(
            this,
            nameof(IsVisible),
            () => _copyAccountSelectorItemsRepository.Items.Any());

        // The picker shows the sorted items with the current selection marked and writes the
        // chosen item back into SelectedAccount.
        SelectAccountCommand = pickerNavigationCommandFactory.Create(
            result => SelectedAccount = result,
            () => MobileStrings.SelectAccount,
            ()=> _accountSelectorItems,
            () => SelectedAccount);

        // Null while no plant status is known; it is recalculated when PlantStatus is set and on
        // culture changes.
        _brokerDetailsField = CalculatedFields.CreateCalculatedField(
            this,
            nameof(BrokerDetails),
            () => _plantStatus?.ToPlantStatusTitleWithDescription());

        // Subscribed before the first InitializeSelectedAccount call, so if the repository is
        // still empty now, selection happens once items arrive.
        _copyAccountSelectorItemsRepository.ItemsChanged += InitializeSelectedAccount;
        _accountSelectorItems.Changed += _isVisibleField.Refresh;

        _selectedAccountDepositAssetNameValueSource = new SelectedAccountDepositAssetNameValueSourceDummy();
        _selectedAccountDepositAssetDigitsValueSource =  new SelectedAccountDepositAssetDigitsValueSourceDummy();

        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged += SortItems;
        _currentCultureService.CurrentCultureChangedEvent.AddListener(this);

        InitializeSelectedAccount();
    }

    private PlantStatus? PlantStatus
    {
        get => _plantStatus;
        set
        {
            // PlantStatus may only be written on the main thread, because the broker details
            // refresh follows from the write.
            ThreadAssert.IsMain();
            _plantStatus = value;
            _brokerDetailsField.Refresh();
        }
    }

    public string? BrokerTitle
    {
        get => _brokerTitle;
        private set => SetProperty(ref _brokerTitle, value);
    }

    public string? BrokerDetails => _brokerDetailsField.Value;

    public  IMobileCommand? InfoTooltipCommand { get; private set; }

    public IMobileCommand SelectAccountCommand { get; }

    public IDepositAssetNameValueSource SelectedAccountDepositAssetNameValueSource => _selectedAccountDepositAssetNameValueSource;

    public IDepositAssetDigitsEagerValueSource SelectedAccountDepositAssetDigitsValueSource => _selectedAccountDepositAssetDigitsValueSource;

    public event Action? SelectedAccountChanged;

    /// <summary>
    /// Picks the first item that needs no confirmation and whose account matches the parent
    /// parameters; if nothing matches, the current selection is kept.
    /// </summary>
    public void SetSelectedAccountByAccountParameters(ParentAccountParameters parameters)
    {
        var matchingAccount = _accountSelectorItems.FirstOrDefault(vm =>
            vm is IParentAccountSelectorItemViewModel { IsConfirmationRequired: false } itemVm
            && _parentAccountCheckingService.CheckIfAccountIsMatchingParentParameters(vm.Account, parameters));

        if (matchingAccount is not null)
            SelectedAccount = matchingAccount;
    }

    /// <summary>
    /// A current selection is kept unless the strategy is already followed from it. In that case,
    /// or with no selection, the first item that needs no confirmation and does not follow the
    /// strategy is chosen. If none qualifies, nothing changes.
    /// </summary>
    public void SelectNotFollowedAccount(IStrategyProvider strategyProvider)
    {
        if (SelectedAccount is not null)
            if (!_strategyFollowerDetectionService.IsStrategyIsFollowedFromAccount(strategyProvider, SelectedAccount.Account))
                return;

        var notFollowedAccount = _accountSelectorItems.OfType<IParentAccountSelectorItemViewModel>().FirstOrDefault(vm => !vm.IsConfirmationRequired && !_strategyFollowerDetectionService.IsStrategyIsFollowedFromAccount(strategyProvider, vm.Account));

        if (notFollowedAccount is not null)
        {
            SelectedAccount = notFollowedAccount;
        }
    }

    public bool IsVisible => _isVisibleField.Value;

    public UIThreadCollection<ICopyAccountSelectorItemViewModel> AccountSelectorItems { get; }

    public ICopyAccountSelectorItemViewModel? SelectedAccount
    {
        get => _selectedAccountField.Get();
        set => _selectedAccountField.Set(value);
    }

    ICIdTraderAccount ISelectedAccountProvider.SelectedAccount => SelectedAccount?.Account!;

    /// <summary>
    /// Broker details are built by ToPlantStatusTitleWithDescription, so they are rebuilt when the
    /// culture changes.
    /// </summary>
    public void OnCurrentCultureChanged()
    {
        _brokerDetailsField.Refresh();
    }

    /// <summary>
    /// Re-applies the comparer, which picks up the newly current broker configuration.
    /// </summary>
    private void SortItems()
    {
        _accountSelectorItems.Sort();
    }

    /// <summary>
    /// Auto-selection runs until it succeeds. It prefers the last logged-in user's account, then
    /// falls back to any account.
    /// </summary>
    private void InitializeSelectedAccount()
    {
        if (_isSelectedAccountInitialized)
            return;

        // Example: if login 1001 last logged in and its item needs no confirmation, that item wins
        // even if it is not first in sort order.
        var lastLoggedInUserAccount = _accountSelectorItems.FirstOrDefault(vm
            => vm is IParentAccountSelectorItemViewModel { IsConfirmationRequired: false }
               && vm.Account.TraderLogin == _lastLoggedInUserInformationService.Login);

        // Fallback: the first item in sort order that needs no confirmation. If every item needs
        // confirmation, nothing is selected and the flag stays false.
        lastLoggedInUserAccount ??= _accountSelectorItems.FirstOrDefault(vm => vm is IParentAccountSelectorItemViewModel
        {
            IsConfirmationRequired: false
        });

        if (lastLoggedInUserAccount is not null)
        {
            SelectedAccount = lastLoggedInUserAccount;
            _isSelectedAccountInitialized = true;
        }
    }

    /// <summary>
    /// Runs for every SelectedAccount write, including null. With no account, the digits source
    /// falls back to 2 and the name source to null.
    /// </summary>
    private async void OnSelectedAccountChanged(ICopyAccountSelectorItemViewModel? selectedAccount)
    {
        _selectedAccountDepositAssetNameValueSource.SetValue(selectedAccount?.Account.DepositCurrency);
        _selectedAccountDepositAssetDigitsValueSource.SetValue(selectedAccount?.Account.DepositCurrencyDigits ?? 2);

        // Listeners are notified before the plant status load, so they see the new deposit values
        // but not yet the new broker details.
        SelectedAccountChanged.Raise();
        
        if (selectedAccount?.Account is not null)
        {
            BrokerTitle = selectedAccount.Account.BrokerTitle;
            // The awaited status may be null, so it is checked before the tooltip command is
            // built.
            var plantStatus = await _plantStatusProvider.GetPlantStatusAsync(selectedAccount.Account.PlantId, _instanceCancellationToken.PublicToken).HandleCancellationForValueTypeResult();
            // Drops stale results. For example, if account A is selected, then account B, and A's
            // load finishes last, A's status is discarded because SelectedAccount is now B.
            if (!ReferenceEquals(SelectedAccount, selectedAccount))
                return;
            PlantStatus = plantStatus;
            if (PlantStatus is not null)
            {
                var tooltipNotification = _plantStatusNotificationFactory.Invoke(PlantStatus.Value);
                // The previous tooltip command is disposed before being replaced, so only one
                // command is alive at a time.
                InfoTooltipCommand?.Dispose();
                InfoTooltipCommand = _relayCommandFactory.Create(tooltipNotification.Show);
                // InfoTooltipCommand has a plain private setter, so bindings are notified
                // explicitly here.
                RaisePropertyChanged(nameof(BrokerDetails));
                RaisePropertyChanged(nameof(InfoTooltipCommand));
            }
            
        }
    }

    /// <summary>
    /// Handlers are detached first so no callback reaches this instance during teardown. The token
    /// is then cancelled so a pending plant status load stops.
    /// </summary>
    public override void Dispose()
    {
        _copyAccountSelectorItemsRepository.ItemsChanged -= InitializeSelectedAccount;
        _accountSelectorItems.Changed -= _isVisibleField.Refresh;
        _brokerConfigurationRepository.CurrentBrokerConfigurationChanged -= SortItems;
        _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

        _instanceCancellationToken.Cancel();
        _copyAccountSelectorItemsRepository.Dispose();
        _selectedAccountField.Dispose();
        AccountSelectorItems.Dispose();
        InfoTooltipCommand?.Dispose();
        SelectAccountCommand.Dispose();

        base.Dispose();
    }

    /// <summary>
    /// Typed as the concrete class inside this view model so it can call SetValue, while the public
    /// property exposes only the deposit-asset interface.
    /// </summary>
    private class SelectedAccountDepositAssetNameValueSourceDummy : VariableValueSource<string?>, IDepositAssetNameValueSource;

    private class SelectedAccountDepositAssetDigitsValueSourceDummy : VariableValueSource<int>, IDepositAssetDigitsEagerValueSource;
}
