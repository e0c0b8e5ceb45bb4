/*
 * Full-screen fragment that inflates the live account layout and hosts a live account form; the
 * form gets the view model's FormViewModel as its data context, and its visibility follows
 * IsInitialized.
 */
using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.CreateAccount.Live;

namespace Mobile.Droid.miriNex.Views.Account;

public class CreateLiveAccountView : BaseFullScreenFragment<ICreateLiveAccountViewModel>
{
    protected override int LayoutId => Resource.Layout.create_live_account_view;

    /// <summary>
    /// Expression-bodied, so the view lookup runs again on every access instead of being cached.
    /// </summary>
    private CreateLiveAccountFormView Form => FindViewById<CreateLiveAccountFormView>(Resource.Id.CreateLiveAccountFormView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ICreateLiveAccountViewModel>, ICreateLiveAccountViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        
        bindingSet
            .BindVisibility(bindingSet.BindDataContext(Form, vm => vm.FormViewModel), Form, vm => vm.IsInitialized);
    }
}
