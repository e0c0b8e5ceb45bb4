/*
 * Two classes drive the bonuses tab. The fragment binds the page totals and the loading flag, and
 * it gives the recycler a creator for BonusRecyclerViewHolder. Each holder binds one
 * BonusViewModel item from Items, showing its date and value through its own binding set.
 */
using System.Globalization;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.TradeApp.Bonuses;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Bonuses;

/// <summary>
/// The bonuses tab: the bonus totals (total, active, ratio, converted) over the list of bonus
/// operations, with a loading indicator.
/// </summary>
public class BonusesTabView : TabFragment<BonusesTabViewModel>
{
    protected override int LayoutId => Resource.Layout.BonusesTabView;

    private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.SmallProgressBar);
    private TextView TotalBonusTextView => FindViewById<TextView>(Resource.Id.bonuses_total_text_view);
    private TextView ActiveBonusTextView => FindViewById<TextView>(Resource.Id.bonuses_active_text_view);
    private TextView RatioTextView => FindViewById<TextView>(Resource.Id.bonuses_ratio_text_view);
    private TextView ConvertedTextView => FindViewById<TextView>(Resource.Id.bonuses_converted_text_view);
    private DecoratedRecyclerView RecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.BonusesRecyclerView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<BonusesTabViewModel>, BonusesTabViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The holder creator is set before the items source is bound, so every row created for
        // Items is a BonusRecyclerViewHolder.
        RecyclerView.SetViewHolderCreator((itemView, context) => new BonusRecyclerViewHolder(itemView, context));
        bindingSet.BindItemsSource(RecyclerView, vm => vm.Items)
            .BindVisibility(ProgressBar, vm => vm.LoadingStatusViewModel.IsLoading)
            .BindText(TotalBonusTextView, vm => vm.BonusesPageViewModel.TotalBonus)
            .BindText(ActiveBonusTextView, vm => vm.BonusesPageViewModel.ActiveBonus)
            .BindText(RatioTextView, vm => vm.BonusesPageViewModel.Ratio)
            .BindText(ConvertedTextView, vm => vm.BonusesPageViewModel.Converted);
    }
}

/// <summary>
/// One bonus operation: its date and amount.
/// </summary>
public class BonusRecyclerViewHolder : BaseRecyclerViewHolder<BonusViewModel>
{
    public BonusRecyclerViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
    }

    private TextView DateTextView => FindViewById<TextView>(Resource.Id.bonus_date_text_view);
    private TextView ValueTextView => FindViewById<TextView>(Resource.Id.bonus_value_text_view);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<BonusViewModel>, BonusViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet
            .BindOneWay(DateTextView, (v, date) => v.Text = date?.ToString("dd/MM/yyyy HH:mm"), vm => vm.Date.Value)
            .BindOneWay(ValueTextView, (v, value) => v.Text = value.ToString(CultureInfo.CurrentCulture), vm => vm.Value);
    }
}
