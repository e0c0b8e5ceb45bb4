/*
 * Password reset dialog that binds an email field, a description, and close and reset buttons to
 * its view model, and can be dismissed by touching outside. After the view is created, it waits
 * for a system UI visibility change. If the view model then reports the input as focused, it
 * focuses the email field and shows the soft keyboard once.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Core.Binding.BindingContext;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Dialogs.ForgotPasswordDialog;

namespace Mobile.Droid.miriNex.Views.Dialogs;

/// <summary>
/// Dialog fragment for password reset functionality.
/// </summary>
public sealed class ForgotPasswordDialogFragment : BaseDialogFragmentWithLayout<IForgotPasswordDialogViewModel>
{
    /// <inheritdoc />
    protected override int LayoutId => Resource.Layout.dialog_forgot_password;

    /// <inheritdoc />
    protected override bool IsTouchOutsideCancelable { get; } = true;

    /// <inheritdoc />
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseDialogFragmentWithLayout<IForgotPasswordDialogViewModel>, IForgotPasswordDialogViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // A touch outside the dialog is bound to CancelCommand, so it runs the same command as the
        // close button.
        bindingSet.Bind(this).For(nameof(TouchedOutside))
            .To<Mobile.ViewModels.Commands.Async.IAsyncMobileRelayCommand>(vm => vm.CancelCommand);

        bindingSet.BindClickAndEnability(CloseButton, model => model.CancelCommand)
            .BindClickAndEnability(ResetPasswordButton, model => model.SubmitCommand)
            .BindEnabilityFromCommandExecutability(ResetPasswordButton, model => model.SubmitCommand)
            .BindTextInputLayout(NameTextInputLayout, model => model.Email)
            .BindText(DescriptionTextView, model => model.Description);
    }

    /// <inheritdoc />
    protected override void Localize(View view)
    {
        base.Localize(view);

        HeaderTextView.Text = MobileStrings.ForgotPassword;
        NameTextInputEditText.Hint = MobileStrings.Email;
        CloseButton.Text = MobileStrings.Close;
        ResetPasswordButton.Text = MobileStrings.ResetPassword;
    }

    /// <inheritdoc />
    protected override View? CreateView(LayoutInflater inflater, ViewGroup? container)
    {
        var view = base.CreateView(inflater, container);

        if (view != null)
        {
            // Declared as null first so the lambda can refer to itself and unsubscribe.
            EventHandler<View.SystemUiVisibilityChangeEventArgs>? onSystemUiVisibilityChange = null;
            onSystemUiVisibilityChange = (sender, e) =>
            {
                // Events that arrive while InputTextFocused is not true, including when
                // DataContext is null, leave the handler attached, so a later change can still
                // trigger it.
                if (DataContext?.InputTextFocused != true)
                    return;

                // Removed before acting, so the focus and keyboard request happen at most once per
                // created view.
                view.SystemUiVisibilityChange -= onSystemUiVisibilityChange;

                // The keyboard is requested through the InputMethodManager from the field's
                // context with the implicit flag; if the field, its context or the service is
                // missing, the null-conditional chain skips the call.
                NameTextInputEditText?.RequestFocus();
                (NameTextInputEditText?.Context?.GetSystemService(Context.InputMethodService) as InputMethodManager)?.ShowSoftInput(NameTextInputEditText, ShowFlags.Implicit);
            };
            view.SystemUiVisibilityChange += onSystemUiVisibilityChange;
        }
        return view;
    }

    private TextView HeaderTextView => FindViewById<TextView>(Resource.Id.HeaderTextView);
    private TextView DescriptionTextView => FindViewById<TextView>(Resource.Id.DescriptionTextView);
    private TextInputLayout NameTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.NameTextInputLayout);
    private TextInputEditText NameTextInputEditText => FindViewById<TextInputEditText>(Resource.Id.NameTextInputEditText);
    private Button CloseButton => FindViewById<Button>(Resource.Id.CloseButton);
    private Button ResetPasswordButton => FindViewById<Button>(Resource.Id.ResetPasswordButton);
}
