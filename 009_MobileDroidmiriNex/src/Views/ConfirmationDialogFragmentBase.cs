/*
 * Binds the shared confirmation_dialog layout to any view model that implements
 * IConfirmationDialogFragmentViewModelBase, so a subclass only has to supply the view model type.
 * The base class's bindings are created first, then each dialog element is bound to one view model
 * property.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.Droid.miriNex.Views;

/// <summary>
/// A confirmation dialog: title, content, and OK and cancel buttons that run the view model's
/// submit and cancel commands. A button without text is gone, and so is an empty title.
/// </summary>
public abstract class ConfirmationDialogFragmentBase<TViewModel> : BaseDialogFragmentWithLayout<TViewModel>
    where TViewModel : class, IConfirmationDialogFragmentViewModelBase
{
    protected override int LayoutId => Resource.Layout.confirmation_dialog;

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseDialogFragmentWithLayout<TViewModel>, TViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // Title visibility is derived from the title text itself. Button visibility comes from the
        // view model's own flags, so a button with text can still be hidden. Each button's click
        // and enabled state are tied to its command.
        bindingSet
            .BindText(TitleTextView, vm => vm.Title)
            .BindVisibility(TitleTextView, vm => vm.Title, title => !string.IsNullOrEmpty(title))
            .BindText(ContentTextView, vm => vm.Content)
            .BindText(OkButton, vm => vm.OkButtonText)
            .BindVisibility(OkButton, vm => vm.IsOkButtonVisible)
            .BindClickAndEnability(OkButton, vm => vm.SubmitCommand)
            .BindText(CancelButton, vm => vm.CancelButtonText)
            .BindVisibility(CancelButton, vm => vm.IsCancelButtonVisible)
            .BindClickAndEnability(CancelButton, vm => vm.CancelCommand);
    }

    /// <summary>
    /// Each of these properties searches the inflated layout by id every time it is read. They work
    /// only once the layout is in place.
    /// </summary>
    private TextView TitleTextView => FindViewById<TextView>(Resource.Id.confirmationDialogTitle);
    private TextView ContentTextView => FindViewById<TextView>(Resource.Id.confirmationDialogContent);
    private Button OkButton => FindViewById<Button>(Resource.Id.confirmationDialogOkButton);
    private Button CancelButton => FindViewById<Button>(Resource.Id.confirmationDialogCancelButton);
}
