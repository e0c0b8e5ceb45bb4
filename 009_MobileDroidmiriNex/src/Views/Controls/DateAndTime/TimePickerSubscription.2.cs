/*
 * Bridges the callbacks of a Material time picker to a TaskCompletionSource, so a caller can await
 * the dialog's outcome. The positive button yields a Success with the chosen time; any other
 * button, cancel or dismiss yields Cancel. Whichever callback arrives first decides the result.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TimePicker;
using Mobile.ViewModels.Services.Dialogs;
using Object = Java.Lang.Object;

namespace Mobile.Droid.miriNex.Views.Controls.DateAndTime;

public sealed class TimePickerSubscription : Object, View.IOnClickListener, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
{
    private readonly MaterialTimePicker _materialTimePicker;
    private readonly string _positiveButtonText;
    private TaskCompletionSource<DialogResult<TimeSpan>>? _taskCompletionSource;

    public TimePickerSubscription(TaskCompletionSource<DialogResult<TimeSpan>> taskCompletionSource,
        MaterialTimePicker materialTimePicker, string positiveButtonText)
    {
        _taskCompletionSource = taskCompletionSource;
        _materialTimePicker = materialTimePicker;
        _positiveButtonText = positiveButtonText;
    }

    public void OnCancel(IDialogInterface? b)
    {
        CompleteAndNullifyTask(DialogResult.Cancel<TimeSpan>());
    }

    public void OnDismiss(IDialogInterface? b)
    {
        CompleteAndNullifyTask(DialogResult.Cancel<TimeSpan>());
    }

    public void OnClick(View? view)
    {
        // The button is identified by its text, so the text passed in must match the positive
        // button's label exactly.
        if ((view as Button)?.Text == _positiveButtonText)
        {
            // Worked example: 14:30 gives 14*60+30 = 870 minutes, which is a TimeSpan of 14:30.
            var value = TimeSpan.FromMinutes(_materialTimePicker.Hour * 60 + _materialTimePicker.Minute);
            CompleteAndNullifyTask(DialogResult.Success(value));
        }
        else
        {
            CompleteAndNullifyTask(DialogResult.Cancel<TimeSpan>());
        }
    }

    private void CompleteAndNullifyTask(DialogResult<TimeSpan> dialogResult)
    {
        // The source is cleared after the first result. A dismiss that follows a button click then
        // leaves the already completed result unchanged.
        _taskCompletionSource?.TrySetResult(dialogResult);
        _taskCompletionSource = null;
    }
}
