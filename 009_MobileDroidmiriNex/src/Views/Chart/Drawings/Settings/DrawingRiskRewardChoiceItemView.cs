using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    /// <summary>
    /// A risk/reward choice row (order type, direction, calculation mode, profit type): its title and its options, the
    /// row's value marked; tapping an option makes it the value.
    /// </summary>
    public sealed class DrawingRiskRewardChoiceItemView : BaseRecyclerViewHolder<IRiskRewardChoiceParameterViewModel>
    {
        public DrawingRiskRewardChoiceItemView(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IRiskRewardChoiceParameterViewModel>, IRiskRewardChoiceParameterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            OptionsRecyclerView.SetViewHolderCreator((itemView, context) => new RiskRewardChoiceOptionViewHolder(itemView, context));
            bindingSet.BindText(TitleView, vm => vm.Name)
                      .BindItemsSource(OptionsRecyclerView, vm => vm.Options);
        }

        private TextView TitleView => FindViewById<TextView>(Resource.Id.RiskRewardChoiceTitle);

        private DecoratedRecyclerView OptionsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.RiskRewardChoiceOptions);
    }

    /// <summary>
    /// An option of a risk/reward choice row: its title, marked while it is the row's value; a tap picks it.
    /// </summary>
    public sealed class RiskRewardChoiceOptionViewHolder : BaseRecyclerViewHolder<IRiskRewardChoiceOptionViewModel>
    {
        public RiskRewardChoiceOptionViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IRiskRewardChoiceOptionViewModel>, IRiskRewardChoiceOptionViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(FindViewById<TextView>(Resource.Id.risk_reward_choice_option_title)!, vm => vm.Title)
                      .BindVisibility(FindViewById<View>(Resource.Id.risk_reward_choice_option_selected)!, vm => vm.IsSelected)
                      .BindClick(view, vm => vm.SelectCommand);
        }
    }
}
