/*
 * Shows the account's transactions as a scrolling list with a small progress bar that is visible
 * while the tab loads. The fragment registers TransactionRecyclerViewHolder as the row factory and
 * binds the list to the view model's Items. Each holder then binds one ITransactionViewModel to
 * four text views: date, type label, amount and note.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Domain.Trade;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Transactions;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Transactions;

/// <summary>
/// The transactions tab: the account's deposits, withdrawals and closed positions' results, newest first, with a loading indicator.
/// </summary>
public class TransactionsTabView : TabFragment<TransactionsTabViewModel>
{
    protected override int LayoutId => Resource.Layout.TransactionsTabView;

    /// <summary>
    /// Each access looks the view up again in the fragment's layout; nothing is cached.
    /// </summary>
    private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.SmallProgressBar);
    private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.TransactionsRecyclerView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TransactionsTabViewModel>, TransactionsTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The list must be told how to build a row, and every row here is a
        // TransactionRecyclerViewHolder.
        RecyclerView.SetViewHolderCreator((itemView, context) => new TransactionRecyclerViewHolder(itemView, context));
        // The progress bar's visibility follows LoadingStatusViewModel.IsLoading, while the list
        // itself stays visible.
        bindingSet.BindItemsSource(RecyclerView, vm => vm.Items)
            .BindVisibility(ProgressBar, vm => vm.LoadingStatusViewModel.IsLoading);
    }
}

/// <summary>
/// One transaction row: its date, kind (deposit, withdrawal or a closed position's result), amount and note, if it has one.
/// </summary>
public class TransactionRecyclerViewHolder : BaseRecyclerViewHolder<ITransactionViewModel>
{
    public TransactionRecyclerViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
    }

    /// <summary>
    /// These lookups search the row's own item view, so each holder finds the views of its own row.
    /// </summary>
    private TextView DateTextView => FindViewById<TextView>(Resource.Id.transaction_date_text_view);
    private TextView TypeTextView => FindViewById<TextView>(Resource.Id.transaction_type_text_view);
    private TextView AmountTextView => FindViewById<TextView>(Resource.Id.transaction_amount_text_view);
    private TextView NoteTextView => FindViewById<TextView>(Resource.Id.transaction_note_text_view);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ITransactionViewModel>, ITransactionViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The date is shown as day/month/year with 24-hour time, so a quarter past two in the
        // afternoon shows as 14:15. A null Date.Value gives null text, which leaves the field
        // empty. Withdraw and ClosePosition get their own labels. Every other type, including any
        // value added to TransactionType later, is labelled as a deposit. The note view is hidden
        // when ExternalNote is null or empty, so rows without a note take no space for it.
        bindingSet
            .BindOneWay(DateTextView, (v, date) => v.Text = date?.ToString("dd/MM/yyyy HH:mm"), vm => vm.Date.Value)
            .BindOneWay(TypeTextView, (v, type) => v.Text = type switch
            {
                TransactionType.Withdraw => MobileStrings.WithdrawalAsNoun,
                TransactionType.ClosePosition => MobileStrings.Closed,
                _ => MobileStrings.DepositAsNoun,
            }, vm => vm.Type)
            .BindText(AmountTextView, vm => vm.AmountText)
            .BindText(NoteTextView, vm => vm.ExternalNote)
            .BindVisibility(NoteTextView, vm => vm.ExternalNote, note => !string.IsNullOrEmpty(note));
    }
}
