/*
 * Full-screen fragment that inflates the demo account layout and hosts a demo account form; the
 * form gets the view model's FormViewModel as its data context, and its visibility follows
 * IsInitialized.
 */
using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.CreateAccount.Demo;

namespace Mobile.Droid.miriNex.Views.Account;

public class CreateDemoAccountView : BaseFullScreenFragment<ICreateDemoAccountViewModel>
{
    protected override int LayoutId => Resource.Layout.create_demo_account_view;

    /// <summary>
    /// Expression-bodied, so the view lookup runs again on every access instead of being cached.
    /// </summary>
    private CreateDemoAccountFormView Form => FindViewById<CreateDemoAccountFormView>(Resource.Id.CreateDemoAccountFormView);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ICreateDemoAccountViewModel>, ICreateDemoAccountViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        
        bindingSet
            .BindVisibility(bindingSet.BindDataContext(Form, vm => vm.FormViewModel), Form, vm => vm.IsInitialized);
    }
}
