/*
 * Shows a text-entry dialog whose title, description, input field, button captions and OK/Cancel
 * commands all come from the view model. The description is hidden when it is empty. A hint from
 * the model replaces the layout's own hint only when it has characters.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Dialogs.TextInputDialog;

namespace Mobile.Droid.miriNex.Infrastructure.Dialogs;

public class TextInputDialogFragment : BaseDialogFragmentWithLayout<ITextInputDialogViewModel>
{
    /// <summary>
    /// Lets a touch outside dismiss the dialog; unlike the sort dialog, no TouchedOutside binding
    /// to CancelCommand is made here.
    /// </summary>
    protected override bool IsTouchOutsideCancelable => true;

    protected override int LayoutId => Resource.Layout.text_input_dialog;

    private TextView TitleTextView => this.FindViewById<TextView>(Resource.Id.title)!;

    private TextView DescriptionTextView => this.FindViewById<TextView>(Resource.Id.description)!;

    private TextInputLayout InputTextView => this.FindViewById<TextInputLayout>(Resource.Id.input_edit_text)!;

    private Button OkButton => this.FindViewById<Button>(Resource.Id.ok_button)!;

    private Button CancelButton => this.FindViewById<Button>(Resource.Id.cancel_button)!;

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseDialogFragmentWithLayout<ITextInputDialogViewModel>, ITextInputDialogViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet
            .BindText(TitleTextView, vm => vm.Title)
            .BindText(DescriptionTextView, vm => vm.Description)
            .BindVisibility(DescriptionTextView, vm => vm.Description, value => value.HasChars())
            .BindTextInputLayout(InputTextView, vm => vm.InputText)
            .BindText(OkButton, vm => vm.OkButtonText)
            .BindText(CancelButton, vm => vm.CancelButtonText)
            .BindClickAndEnability(OkButton, vm => vm.SubmitCommand)
            .BindClickAndEnability(CancelButton, vm => vm.CancelCommand);
    }

    protected override void Localize(View view)
    {
        base.Localize(view);

        // The layout's own hint stays in place unless the model supplies non-empty hint text.
        if (DataContext != null && InputTextView != null && DataContext.Hint.HasChars())
        {
            InputTextView.Hint = DataContext.Hint;
        }
    }
}
