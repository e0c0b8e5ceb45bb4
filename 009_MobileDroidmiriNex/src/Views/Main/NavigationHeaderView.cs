/*
 * Localizes three text links in the side menu header. The account selector and profile management
 * links are bound to commands, and the account creation link's visibility is bound to the view
 * model. The create-account link's tap is wired by hand once the layout is ready. It reads
 * OpenAccountCommand from DataContext at tap time, so it uses whichever data context is current
 * then.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Core;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Menu;

namespace Mobile.Droid.miriNex.Views.Main;

/// <summary>
/// The side menu's header: the account selector, the profile management page and, where the build offers it, the
/// account creation page.
/// </summary>
[Register("ctrader.NavigationHeaderView")]
public class NavigationHeaderView : BindableView<NavigationHeaderView, NavigationHeaderViewModel>
{
    public NavigationHeaderView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override int LayoutId => Resource.Layout.navigation_header_view;

    private TextView SelectAccountText => FindViewById<TextView>(Resource.Id.navigationHeaderSelectAccount);
    private TextView ManageProfileText => FindViewById<TextView>(Resource.Id.navigationHeaderManageProfile);
    private TextView CreateAccountText => FindViewById<TextView>(Resource.Id.navigationHeaderCreateAccount);

    protected override void Localize()
    {
        base.Localize();
        SelectAccountText.Text = MobileStrings.SelectAccount;
        ManageProfileText.Text = MobileStrings.ManageProfile;
        CreateAccountText.Text = MobileStrings.CreateAccount;
    }

    protected override void OnLayoutReady()
    {
        base.OnLayoutReady();
        // Added in OnLayoutReady because the text view only exists once the layout is ready.
        CreateAccountText.Click += (_, _) =>
        {
            // The pattern match skips a command that is null or not an IMobileCommand, and
            // CanExecute is checked before running it.
            if (DataContext?.OpenAccountCommand is IMobileCommand command && command.CanExecute())
            {
                command.Execute();
            }
        };
    }

    protected override void CreateBindings(BindingDescriptionSet<NavigationHeaderView, NavigationHeaderViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        // The select-account command is reached through the nested linked-accounts selector model.
        bindingSet
            .BindClickAndEnability(SelectAccountText, vm => vm.LinkedAccountsSelectorViewModel.SelectAccountCommand)
            .BindClickAndEnability(ManageProfileText, vm => vm.ShowManageAccountsCommand)
            .BindVisibility(CreateAccountText, vm => vm.IsAccountCreationButtonVisible);
    }
}
