/*
 * Binds the header, title, description and retry button of a full-screen error layout to the view
 * model, and forwards button taps to its TryAgainCommand. The view's title shows the view model's
 * Description, and the description view shows DescriptionBulletList. The property names therefore
 * do not line up one to one.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Core;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.ErrorScreens.InternetDisconnected;

namespace Mobile.Droid.miriNex.Views.CId.WebViewLogin;

public class InternetDisconnectedErrorScreenView : BaseFullScreenFragment<IInternetDisconnectedErrorScreenViewModel>
{
    protected override int LayoutId => Resource.Layout.InternetDisconnectedErrorScreenView;

    private TextView? HeaderTextView => View?.FindViewById<TextView>(Resource.Id.InternetDisconnectedHeaderTextView);

    private TextView? TitleTextView => View?.FindViewById<TextView>(Resource.Id.InternetDisconnectedTitleTextView);

    private TextView? DescriptionTextView => View?.FindViewById<TextView>(Resource.Id.InternetDisconnectedDescriptionTextView);

    private Button? TryAgainButton => View?.FindViewById<Button>(Resource.Id.InternetDisconnectedTryAgainButton);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IInternetDisconnectedErrorScreenViewModel>, IInternetDisconnectedErrorScreenViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // The button is bound twice: once for its caption and once for its click, which runs the
        // command.
        bindingSet
            .BindText(HeaderTextView, vm => vm.Header)
            .BindText(TitleTextView, vm => vm.Description)
            .BindText(DescriptionTextView, vm => vm.DescriptionBulletList)
            .BindText(TryAgainButton, vm => vm.TryAgainButtonText)

            .BindClick(TryAgainButton, vm => vm.TryAgainCommand)
            ;
    }
}
