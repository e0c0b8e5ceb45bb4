/*
 * Dialog fragment offering ways to open a first account, with a title, a subtitle and four buttons
 * bound to view model commands. Localize sets the button labels, and CreateBindings wires the
 * texts, the commands and which buttons are visible.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Dialogs.CreateFirstAccountInBrowserDialog;
using Button = Android.Widget.Button;

namespace Mobile.Droid.miriNex.Views.Dialogs;

public sealed class CreateFirstAccountInBrowserDialogFragment :
    BaseDialogFragmentWithLayout<ICreateFirstAccountInBrowserDialogViewModel>
{
    protected override int LayoutId => Resource.Layout.create_first_account_in_browser_view;

    protected override void Localize(View view)
    {
        base.Localize(view);
        
        OpenLiveAccountButton.Text = MobileStrings.OpenLiveAccount;
        OpenDemoAccountButton.Text = MobileStrings.OpenDemoAccount;
        OpenAccountButton.Text = MobileStrings.CreateAccount;
        ChangeCTraderIdButton.Text = MobileStrings.ChangeCTraderID;
    }
    
    protected override void CreateBindings(View view,
        BindingDescriptionSet<BaseDialogFragmentWithLayout<ICreateFirstAccountInBrowserDialogViewModel>, ICreateFirstAccountInBrowserDialogViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        
        // IsPropTradingBroker switches the button set: when true, only OpenAccountButton is shown
        // among the account buttons, and it runs OpenDemoAccountCommand; when false, the separate
        // live and demo buttons are shown instead. ChangeCTraderIdButton is not affected by this
        // flag, and each button's enabled state follows its command.
        bindingSet
            .BindText(TitleTextView, vm => vm.Title)
            .BindText(SubtitleTextView, vm => vm.Content)
            
            .BindClickAndEnability(OpenLiveAccountButton, vm => vm.OpenLiveAccountCommand)
            .BindClickAndEnability(OpenDemoAccountButton, vm => vm.OpenDemoAccountCommand)
            .BindClickAndEnability(OpenAccountButton, vm => vm.OpenDemoAccountCommand)
            .BindClickAndEnability(ChangeCTraderIdButton, vm => vm.ChangeCTraderIdCommand)
            
            .BindVisibility(OpenAccountButton, vm => vm.IsPropTradingBroker)
            .BindInvertedVisibility(OpenLiveAccountButton, vm => vm.IsPropTradingBroker)
            .BindInvertedVisibility(OpenDemoAccountButton, vm => vm.IsPropTradingBroker);
    }
    
    /// <summary>
    /// Each property repeats the FindViewById lookup on every access instead of caching the view.
    /// </summary>
    private TextView TitleTextView => FindViewById<TextView>(Resource.Id.TitleTextView);
    private TextView SubtitleTextView => FindViewById<TextView>(Resource.Id.SubtitleTextView);
    private Button OpenLiveAccountButton => FindViewById<Button>(Resource.Id.OpenLiveAccountButton);
    private Button OpenDemoAccountButton => FindViewById<Button>(Resource.Id.OpenDemoAccountButton);
    private Button OpenAccountButton => FindViewById<Button>(Resource.Id.OpenAccountButton);
    private Button ChangeCTraderIdButton => FindViewById<Button>(Resource.Id.ChangeCTraderIdButton);
}
