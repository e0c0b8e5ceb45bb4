using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Trading.Orders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.TradeApp.Orders;

/// <summary>
/// The trade app tab of the pending orders: the account's pending orders as the order repository
/// keeps them (a row each, which opens the order's modify screen), their count as the badge (none when there are no orders), and the repository's
/// loading state.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IOrdersTabViewModel))]
public sealed class OrdersTabViewModel : TabViewModel, IOrdersTabViewModel, ITitleAndBadgeProvider
{
    private readonly IPendingOrderRepository _pendingOrderRepository;
    private readonly ICalculatedField<string> _badgeText;
    private readonly ICalculatedField<bool> _isListEmpty;

    private readonly IViewModelCollection<PendingOrderViewModel> _orders;

    public OrdersTabViewModel(IPendingOrderRepository pendingOrderRepository,
        Func<ILoadingStatusProvider, ILoadingStatusViewModel> loadingStatusViewModelFactory,
        IViewModelCollectionFactory viewModelCollectionFactory,
        Func<IOrder, PendingOrderViewModel> pendingOrderViewModelFactory)
    {
        _pendingOrderRepository = pendingOrderRepository;
        LoadingStatusViewModel = loadingStatusViewModelFactory(pendingOrderRepository);
        // A row for each order; the collection follows the repository's changes.
        _orders = viewModelCollectionFactory.Create(pendingOrderRepository.Items, pendingOrderViewModelFactory);
        Orders = _orders.AsUIThreadCollection();
        _badgeText = this.CreateCalculatedField(nameof(BadgeText),
            () => pendingOrderRepository.Items.Count > 0 ? pendingOrderRepository.Items.Count.ToString() : null);
        _isListEmpty = this.CreateCalculatedField(nameof(IsListEmpty), () => pendingOrderRepository.Items.Count == 0);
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

    private void OnItemsChanged()
    {
        _badgeText.Refresh();
        _isListEmpty.Refresh();
    }

    /// <summary>
    /// The repository is shared, so only this tab's own objects are disposed.
    /// </summary>
    public override void Dispose()
    {
        _pendingOrderRepository.ItemsChanged -= OnItemsChanged;
        LoadingStatusViewModel.Dispose();
        Orders.Dispose();
        _orders.Dispose();
        base.Dispose();
    }
}
