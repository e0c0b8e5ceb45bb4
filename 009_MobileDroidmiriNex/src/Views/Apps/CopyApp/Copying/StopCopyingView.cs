using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying.StopCopying;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying
{
    /// <summary>
    /// Stop copying: the equity that goes back, the fees, and the stop button.
    /// </summary>
    public class StopCopyingView : BaseFullScreenFragment<IStopCopyingViewModel>
    {
        protected override int LayoutId => Resource.Layout.copy_amount_page;

        private TextView FirstInfoTextView => FindViewById<TextView>(Resource.Id.copyPageFirstInfoTextView);
        private TextView SecondInfoTextView => FindViewById<TextView>(Resource.Id.copyPageSecondInfoTextView);
        private TextView ThirdInfoTextView => FindViewById<TextView>(Resource.Id.copyPageThirdInfoTextView);
        private TextInputLayout AmountTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.copyPageAmountTextInputLayout);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.copyPageButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IStopCopyingViewModel>, IStopCopyingViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            AmountTextInputLayout.Visibility = ViewStates.Gone;
            bindingSet.BindText(FirstInfoTextView, vm => vm.EquityString)
                .BindText(SecondInfoTextView, vm => vm.PerformanceFeeString)
                .BindText(ThirdInfoTextView, vm => vm.ManagementFeeString)
                .BindText(ApplyButton, vm => vm.Title)
                .BindClickAndEnability(ApplyButton, vm => vm.StopCopyingCommand);
        }
    }
}
