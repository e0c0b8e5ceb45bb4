/*
 * Builds a Material alert dialog whose body is a vertical list of check boxes, one per view model
 * item. Each toggle is written straight back to its item. OK runs SubmitCommand, while the Cancel
 * button and a cancel without a button both run CancelCommand.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Core.Tools.Extensions;
using Google.Android.Material.Dialog;
using Mobile.Droid.miriNex.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Dialogs.CheckBoxesDialog;

namespace Mobile.Droid.miriNex.Infrastructure.Dialogs;

/// <summary>
/// A check box for each item (ticking one sets the item's IsChecked), with OK (SubmitCommand) and Cancel.
/// </summary>
internal class CheckBoxesDialogFragment : BaseDialogFragment<ICheckBoxesDialogViewModel>
{
    protected override bool IsTouchOutsideCancelable => true;

    public override Dialog OnCreateDialog(Bundle savedInstanceState)
    {
        var list = new LinearLayout(Activity) { Orientation = Orientation.Vertical };
        foreach (var item in DataContext.NotNull().Items)
        {
            var checkBox = new CheckBox(Activity) { Text = item.Title, Checked = item.IsChecked };
            // The item changes at the moment of the tick, so the items already hold every tick by
            // the time either command runs.
            checkBox.CheckedChange += (_, e) => item.IsChecked = e.IsChecked;
            list.AddView(checkBox);
        }

        var dialog = new MaterialAlertDialogBuilder(Activity.NotNull("activity"))
            .SetTitle(DataContext.Title)
            .SetView(list)
            .SetPositiveButton(MobileStrings.OK, (_, _) => DataContext?.SubmitCommand.Execute())
            .SetNegativeButton(MobileStrings.Cancel, (_, _) => DataContext?.CancelCommand.Execute())
            .SetOnCancelListener(new DialogOnCancelListener(() => DataContext?.CancelCommand.Execute()))
            .Create();
        OnLayoutCreated();
        return dialog;
    }
}
