/*
 * Transactions tab that keeps its rows in a UI-thread collection and reports a loading status. The
 * deposit and withdrawal texts can be set from outside.
 */
using Mobile.Domain.Instrumentation;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Controls.Progress;

namespace Mobile.ViewModels.Apps.TradeApp.Transactions;

public interface ITransactionsTabViewModel : ITabViewModel
{
    UIThreadCollection<ITransactionViewModel> Items { get; }
    ILoadingStatusViewModel LoadingStatusViewModel { get; }
    string? DepositText { get; set; }
    string? WithdrawalText { get; set; }
}
