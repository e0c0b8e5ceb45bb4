using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Trading.Orders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Core.Binding.Core;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Apps.TradeApp.Orders;

/// <summary>
/// The trade app tab of the pending orders: the account's pending orders as the order repository
/// keeps them (a row each, which opens the order's modify screen), their count as the badge (none when there are no orders), the repository's
/// loading state, and Cancel all (once confirmed) while more than one order is listed, as the positions tab offers Close all.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IOrdersTabViewModel))]
public sealed class OrdersTabViewModel : TabViewModel, IOrdersTabViewModel, ITitleAndBadgeProvider
{
    private readonly IPendingOrderRepository _pendingOrderRepository;
    private readonly ICalculatedField<string> _badgeText;
    private readonly ICalculatedField<bool> _isListEmpty;
    private readonly ICalculatedField<bool> _isCancelAllCommandVisible;
    private readonly ICancelPendingOrdersService _cancelPendingOrdersService;
    private readonly IDialogService _dialogService;

    private readonly IViewModelCollection<PendingOrderViewModel> _orders;

    public OrdersTabViewModel(IPendingOrderRepository pendingOrderRepository,
        Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        Func<IOrder, PendingOrderViewModel> pendingOrderViewModelFactory,
        ICancelPendingOrdersService cancelPendingOrdersService,
        IDialogService dialogService,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _pendingOrderRepository = pendingOrderRepository;
        _cancelPendingOrdersService = cancelPendingOrdersService;
        _dialogService = dialogService;
        LoadingStatusViewModel = loadingStatusViewModelFactory(pendingOrderRepository);
        // A row for each order; the collection follows the repository's changes.
        _orders = viewModelCollectionFactory.Create(pendingOrderRepository.Items, pendingOrderViewModelFactory);
        Orders = _orders.AsUIThreadCollection();
        _badgeText = this.CreateCalculatedField(nameof(BadgeText),
            () => pendingOrderRepository.Items.Count > 0 ? pendingOrderRepository.Items.Count.ToString() : null);
        _isListEmpty = this.CreateCalculatedField(nameof(IsListEmpty), () => pendingOrderRepository.Items.Count == 0);
        _isCancelAllCommandVisible = this.CreateCalculatedField(nameof(IsCancelAllCommandVisible), () => pendingOrderRepository.Items.Count > 1);
        // Disabled while the cancels sent are running.
        CancelAllCommand = mobileRelayCommandFactory.Create(CancelAll, () => !_cancelPendingOrdersService.IsBusy);
        _cancelPendingOrdersService.IsBusyChanged += CancelAllCommand.RaiseCanExecuteChanged;
        _pendingOrderRepository.ItemsChanged += OnItemsChanged;
        // The orders loaded before this tab count at once.
        OnItemsChanged();
    }

    public override string Title => MobileStrings.Orders;

    public override string AnalyticScreenId => "Orders";

    public ILoadingStatusViewModel LoadingStatusViewModel { get; }

    public UIThreadCollection<PendingOrderViewModel> Orders { get; }

    public string BadgeText => _badgeText.Value;

    public bool IsListEmpty => _isListEmpty.Value;

    public IMobileCommand CancelAllCommand { get; }

    public bool IsCancelAllCommandVisible => _isCancelAllCommandVisible.Value;

    private void OnItemsChanged()
    {
        _badgeText.Refresh();
        _isListEmpty.Refresh();
        _isCancelAllCommandVisible.Refresh();
    }

    private async void CancelAll()
    {
        if ((await _dialogService.ShowConfirmationAsync(MobileStrings.Orders_CancelAllConfirmationTitle, MobileStrings.Orders_CancelAllConfirmationText, MobileStrings.Yes, MobileStrings.Cancel)).SucceededWith(true))
            _cancelPendingOrdersService.CancelAll();
    }

    /// <summary>
    /// The repository is shared, so only this tab's own objects are disposed.
    /// </summary>
    public override void Dispose()
    {
        _pendingOrderRepository.ItemsChanged -= OnItemsChanged;
        _cancelPendingOrdersService.IsBusyChanged -= CancelAllCommand.RaiseCanExecuteChanged;
        CancelAllCommand.Dispose();
        LoadingStatusViewModel.Dispose();
        Orders.Dispose();
        _orders.Dispose();
        base.Dispose();
    }
}
