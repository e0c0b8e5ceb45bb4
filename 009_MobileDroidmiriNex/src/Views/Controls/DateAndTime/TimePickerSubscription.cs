/*
 * Turns a Material time picker's button clicks, cancel and dismiss into the result of one
 * TaskCompletionSource. The positive button is told apart by its text, and the time is read from
 * the picker held here. The first result wins; after it, the source and the picker reference are
 * dropped.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TimePicker;
using Java.Lang;
using System;
using System.Threading.Tasks;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.Droid.miriNex.Views.Controls.DateAndTime
{
    public sealed class TimePickerSubscription :
        Java.Lang.Object,
        View.IOnClickListener,
        IDialogInterfaceOnCancelListener,
        IDialogInterfaceOnDismissListener
    {
        private MaterialTimePicker _materialTimePicker;
        private string _positiveButtonText;
        private TaskCompletionSource<DialogResult<TimeSpan>> _taskCompletionSource;

        public TimePickerSubscription(
            TaskCompletionSource<DialogResult<TimeSpan>> taskCompletionSource,
            MaterialTimePicker materialTimePicker,
            string positiveButtonText)
        {
            _taskCompletionSource = taskCompletionSource;
            _materialTimePicker = materialTimePicker;
            _positiveButtonText = positiveButtonText;
        }

        public void OnCancel(IDialogInterface b) => CompleteAndNullifyTask(DialogResult.Cancel<TimeSpan>());


        public void OnDismiss(IDialogInterface b) => CompleteAndNullifyTask(DialogResult.Cancel<TimeSpan>());

        public void OnClick(View b)
        {
            // Both buttons arrive here. A click whose Button text equals the positive text
            // completes with Success of Hour and Minute, so 14 and 30 give 14:30:00. Any other
            // text, or a view that is not a Button, cancels.
            var text = (b as Button)?.Text;

            if (!string.IsNullOrEmpty(text) && text == _positiveButtonText)
            {
                var timeSpan = new TimeSpan(_materialTimePicker.Hour, _materialTimePicker.Minute, 0);
                CompleteAndNullifyTask(DialogResult.Success(timeSpan));
            }
            else
                CompleteAndNullifyTask(DialogResult.Cancel<TimeSpan>());
        }

        /// <summary>
        /// Dropping the source turns later callbacks into no-ops, and the picker reference is
        /// cleared along with it.
        /// </summary>
        private void CompleteAndNullifyTask(DialogResult<TimeSpan> dialogResult)
        {
            _taskCompletionSource?.TrySetResult(dialogResult);
            _taskCompletionSource = null;
            _materialTimePicker = null;
        }
    }
}
