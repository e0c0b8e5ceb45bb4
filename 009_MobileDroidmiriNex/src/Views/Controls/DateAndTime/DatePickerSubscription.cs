/*
 * Turns the Material date picker's callbacks into the result of one TaskCompletionSource. A
 * positive click with a value completes it with Success of the chosen date. The negative button,
 * cancel, dismiss or a null selection complete it with Cancel. Only the first callback counts,
 * because the source is dropped once it has been completed.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Google.Android.Material.DatePicker;
using Java.Lang;
using Mobile.ViewModels.Services.Dialogs;
using System;
using System.Threading.Tasks;

namespace Mobile.Droid.miriNex.Views.Controls.DateAndTime;

public sealed class DatePickerSubscription :
    Java.Lang.Object,
    IMaterialPickerOnPositiveButtonClickListener,
    View.IOnClickListener,
    IDialogInterfaceOnCancelListener,
    IDialogInterfaceOnDismissListener
{
    private TaskCompletionSource<DialogResult<DateTime>> _taskCompletionSource;

    public DatePickerSubscription(TaskCompletionSource<DialogResult<DateTime>> taskCompletionSource)
    {
        _taskCompletionSource = taskCompletionSource;
    }

    public void OnCancel(IDialogInterface b) => CompleteAndNullifyTask(DialogResult.Cancel<DateTime>());


    public void OnDismiss(IDialogInterface b) => CompleteAndNullifyTask(DialogResult.Cancel<DateTime>());

    public void OnPositiveButtonClick(Java.Lang.Object value)
    {
        if (value == null)
        {
            CompleteAndNullifyTask(DialogResult.Cancel<DateTime>());
            return;
        }

        // The selection arrives as a boxed Java long holding milliseconds since 1970 in UTC, which
        // is how the Material date picker reports it.
        var utcDate = (long)value;

        // SpecifyKind only relabels the kind as Local; it does not shift the clock value the
        // helper returns.
        var date = DateTime.SpecifyKind(Core.Tools.Time.UnixTimeFormatHelper.GetDateTimeFromMilliseconds(utcDate), DateTimeKind.Local);
        CompleteAndNullifyTask(DialogResult.Success(date));
    }

    public void OnClick(View b) => CompleteAndNullifyTask(DialogResult.Cancel<DateTime>());

    /// <summary>
    /// Clearing the field turns later callbacks into no-ops: if a dismiss follows a positive click,
    /// Success stays the result.
    /// </summary>
    private void CompleteAndNullifyTask(DialogResult<DateTime> dialogResult)
    {
        _taskCompletionSource?.TrySetResult(dialogResult);
        _taskCompletionSource = null;
    }
}
