using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// The confirmation that a live account's broker asks for before copying starts: the strategy and the broker, five
    /// boxes to tick, the EULA link and the start button (its title counts down; it starts once every box is ticked and
    /// the count is over). Leaving the page cancels the start.
    /// </summary>
    public class StartCopyingWarningPageView : BaseFullScreenFragment<IStartCopyingWarningPageViewModel>
    {
        protected override int LayoutId => Resource.Layout.start_copying_warning_page;

        private TextView StrategyTextView => FindViewById<TextView>(Resource.Id.startCopyingWarningStrategyTextView);
        private TextView BrokerTextView => FindViewById<TextView>(Resource.Id.startCopyingWarningBrokerTextView);
        private CheckBox CheckBox1 => FindViewById<CheckBox>(Resource.Id.startCopyingWarningCheckBox1);
        private CheckBox CheckBox2 => FindViewById<CheckBox>(Resource.Id.startCopyingWarningCheckBox2);
        private CheckBox CheckBox3 => FindViewById<CheckBox>(Resource.Id.startCopyingWarningCheckBox3);
        private CheckBox CheckBox4 => FindViewById<CheckBox>(Resource.Id.startCopyingWarningCheckBox4);
        private CheckBox CheckBox5 => FindViewById<CheckBox>(Resource.Id.startCopyingWarningCheckBox5);
        private TextView EulaTextView => FindViewById<TextView>(Resource.Id.startCopyingWarningEulaTextView);
        private Button StartButton => FindViewById<Button>(Resource.Id.startCopyingWarningButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IStartCopyingWarningPageViewModel>, IStartCopyingWarningPageViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(StrategyTextView, vm => vm.StrategyName)
                .BindText(BrokerTextView, vm => vm.BrokerTitle)
                .BindChecked(CheckBox1, vm => vm.Checkbox1, BindingMode.TwoWay)
                .BindChecked(CheckBox2, vm => vm.Checkbox2, BindingMode.TwoWay)
                .BindChecked(CheckBox3, vm => vm.Checkbox3, BindingMode.TwoWay)
                .BindChecked(CheckBox4, vm => vm.Checkbox4, BindingMode.TwoWay)
                .BindChecked(CheckBox5, vm => vm.Checkbox5, BindingMode.TwoWay)
                .BindClick(EulaTextView, vm => vm.ShowEulaCommand)
                .BindText(StartButton, vm => vm.StickyButtonTitle)
                .BindClickAndEnability(StartButton, vm => vm.StickyButtonCommand);
            EulaTextView.Text = LocalizedStrings.MobileStrings.CtraderEula;
        }
    }
}
