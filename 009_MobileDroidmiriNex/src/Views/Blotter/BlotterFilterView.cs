using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.CheckBoxTree;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Filter;

namespace Mobile.Droid.miriNex.Views.Blotter
{
    /// <summary>
    /// The feed's filter: a check box per trading account (and one for the whole group), and the button that saves the
    /// filter and closes the page.
    /// </summary>
    public class BlotterFilterView : BaseFullScreenFragment<BlotterFilterViewModel>
    {
        protected override int LayoutId => Resource.Layout.blotter_filter_view;

        private CheckBoxTreeGroupView TradingAccountsView => FindViewById<CheckBoxTreeGroupView>(Resource.Id.blotterFilterTradingAccounts);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.blotterFilterApplyButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<BlotterFilterViewModel>, BlotterFilterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            ApplyButton.Text = MobileStrings.Done;
            bindingSet.BindDataContext(TradingAccountsView, vm => vm.TradingAccountsGroupViewModel)
                .BindClickAndEnability(ApplyButton, vm => vm.ApplyCommand);
        }
    }
}
