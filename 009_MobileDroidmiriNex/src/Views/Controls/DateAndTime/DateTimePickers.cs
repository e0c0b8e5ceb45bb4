/*
 * Shows Material date and time pickers from async code and waits for the user's choice, returning
 * Cancel when no fragment manager is available. Each Show method builds a picker, attaches one
 * subscription object as all of its listeners, and awaits the TaskCompletionSource that the
 * subscription completes. Local functions share the method's isPickerOpen flag and
 * taskCompletionSource variable. Activity resumes and orientation changes set the flag and swap or
 * rewire the source, so the wait loop keeps waiting instead of returning the first result. Both
 * event handlers are removed once the loop ends.
 */
using System.Threading.Tasks;
using AndroidX.Fragment.App;
using Google.Android.Material.DatePicker;
using Google.Android.Material.TimePicker;
using Mobile.Domain.Application;
using Mobile.Infrastructure;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.Droid.Infrastructure;
using System;
using Core.Tools.Time;

namespace Mobile.Droid.miriNex.Views.Controls.DateAndTime;

public static class DateTimePickers
{
    /// <summary>
    /// Fragment tags let ReshowPicker find the shown picker again in the fragment manager after an
    /// activity resumes.
    /// </summary>
    private const string TagForTimePicker = "tag-for-time-picker";
    private const string TagForDatePicker = "tag-for-date-picker";

    public static async Task<DialogResult<DateTime>> ShowDateAsync(string title, DateTime date)
    {
        // The initial selection is the given date converted to milliseconds since 1970 by
        // GetTotalMillisecondsFrom1970.
        var datePicker = MaterialDatePicker.Builder.DatePicker()
            .SetTitleText(title)
            .SetPositiveButtonText(MobileStrings.OK)
            .SetNegativeButtonText(MobileStrings.Cancel)
            .SetSelection(date.GetTotalMillisecondsFrom1970())
            .Build();

         
        TaskCompletionSource<DialogResult<DateTime>> taskCompletionSource = null;

        var isPickerOpen = true;

        // Waits for UI thread services first; a null manager means there is no main activity to
        // host the dialog, so the method returns Cancel.
        var supportFragmentManager = await ResolveFragmentManager();

        if (supportFragmentManager == null)
            return DialogResult.Cancel<DateTime>();

        // Handlers are attached before Show and detached only after the loop, so a resume or
        // rotation at any point during the wait is seen.
        DroidInfrastructureServices.ActivitiesLifecycleUIThreadEventsSource.ActivityResumed += ReshowPicker;

        CommonInfrastructureServices.DeviceOrientationProvider.OrientationChangedInUIThread += OnOrientationChanged;

        // Creates the first TaskCompletionSource; Show comes after it so the listeners are in
        // place before the dialog can report anything.
        AttachListenersToPicker(datePicker);
        
        datePicker.Show(supportFragmentManager, TagForDatePicker);

        DialogResult<DateTime> result = null;

        // Each pass clears the flag, then awaits the source that is current at that moment. If a
        // handler sets the flag during the wait, the loop runs again on whatever source the
        // handler left in taskCompletionSource; otherwise the first completed result is returned.
        while (isPickerOpen)
        {
            isPickerOpen = false;
            // With no source, the pass completes at once with Cancel.
            result = await (taskCompletionSource != null 
                ? taskCompletionSource.Task 
                : Task.FromResult(DialogResult.Cancel<DateTime>()));
        }
        
        CommonInfrastructureServices.DeviceOrientationProvider.OrientationChangedInUIThread -= OnOrientationChanged;

        DroidInfrastructureServices.ActivitiesLifecycleUIThreadEventsSource.ActivityResumed -= ReshowPicker;

        // Falls back to Cancel if the awaited result was null.
        return result ?? DialogResult.Cancel<DateTime>();
        
        // Reuses a source that is still pending and makes a new one only when none exists or the
        // old one has completed. This lets an await already in progress receive results from
        // listeners added to a restored picker.
        void AttachListenersToPicker(MaterialDatePicker picker)
        {
            if (taskCompletionSource == null)
                taskCompletionSource = new TaskCompletionSource<DialogResult<DateTime>>();
            else if (taskCompletionSource.Task.IsCompleted)
                taskCompletionSource = new TaskCompletionSource<DialogResult<DateTime>>();

            var datePickerSubscription = new DatePickerSubscription(taskCompletionSource);
            picker.AddOnPositiveButtonClickListener(datePickerSubscription);
            picker.AddOnNegativeButtonClickListener(datePickerSubscription);
            picker.AddOnCancelListener(datePickerSubscription);
            picker.AddOnDismissListener(datePickerSubscription);
        }

        // Replaces the source with a fresh pending one and sets the flag, so after the current
        // await finishes the loop waits again on this new source.
        void OnOrientationChanged(Mobile.ViewModels.Services.DeviceOrientation.DeviceOrientation e)
        {
            isPickerOpen = true;

            taskCompletionSource = new TaskCompletionSource<DialogResult<DateTime>>();
        }

        // Declared async void because it is an event handler. After the fragment manager resolves,
        // the picker is looked up by tag; if it is found, listeners go onto that instance and the
        // picker is then dismissed. If no picker is found, only the flag is set.
        async void ReshowPicker(Android.App.Activity sender)
        {
            isPickerOpen = true;

            var internalDatePicker = await ResolveFragmentManager();

            if (internalDatePicker?.FindFragmentByTag(TagForDatePicker) is MaterialDatePicker picker)
            {
                AttachListenersToPicker(picker);
                picker.Dismiss();
            }
        }
    }

    /// <summary>
    /// Waits for UI thread services to initialize, then returns the main activity's support
    /// fragment manager, or null when there is no main activity.
    /// </summary>
    private static async Task<FragmentManager> ResolveFragmentManager()
    {
        await UIThreadServicesInitializedTaskProvider.InitializedTask;
        return ((FragmentActivity)DroidInfrastructureServices.UIThreadMainActivityProvider.MainActivity)?.SupportFragmentManager;
    }

    /// <summary>
    /// Mirrors ShowDateAsync for a Material time picker; the same loop, handler and cleanup rules
    /// apply.
    /// </summary>
    public static async Task<DialogResult<TimeSpan>> ShowTimeAsync(string title, TimeSpan timeSpan)
    {
        // Kept in a variable because TimePickerSubscription tells the positive button apart by
        // comparing the button's text with this value.
        var positiveButtonText = MobileStrings.OK;
        
        var materialTimePicker = new MaterialTimePicker.Builder()
            .SetTitleText(title)
            .SetHour(timeSpan.Hours)
            .SetMinute(timeSpan.Minutes)
            .SetPositiveButtonText(positiveButtonText)
            .SetNegativeButtonText(MobileStrings.Cancel)
            .Build();
        
        TaskCompletionSource<DialogResult<TimeSpan>> taskCompletionSource = null;
        var isPickerOpen = true;
        
        var supportFragmentManager = await ResolveFragmentManager();

        if (supportFragmentManager == null)
            return DialogResult.Cancel<TimeSpan>();
        
        DroidInfrastructureServices.ActivitiesLifecycleUIThreadEventsSource.ActivityResumed += ReshowPicker;

        CommonInfrastructureServices.DeviceOrientationProvider.OrientationChangedInUIThread += OnOrientationChanged;

        AttachListenersToPicker(materialTimePicker);
        
        materialTimePicker.Show(supportFragmentManager, TagForTimePicker);

        DialogResult<TimeSpan> result = null;

        while (isPickerOpen)
        {
            isPickerOpen = false;
            result = await (taskCompletionSource != null
                ? taskCompletionSource.Task
                : Task.FromResult(DialogResult.Cancel<TimeSpan>()));
        }

        CommonInfrastructureServices.DeviceOrientationProvider.OrientationChangedInUIThread -= OnOrientationChanged;

        DroidInfrastructureServices.ActivitiesLifecycleUIThreadEventsSource.ActivityResumed -= ReshowPicker;

        return result ?? DialogResult.Cancel<TimeSpan>();

        void AttachListenersToPicker(MaterialTimePicker picker)
        {
            if (taskCompletionSource == null)
                taskCompletionSource = new TaskCompletionSource<DialogResult<TimeSpan>>();
            else if (taskCompletionSource.Task.IsCompleted)
                taskCompletionSource = new TaskCompletionSource<DialogResult<TimeSpan>>();

            // The subscription reads hour and minute from materialTimePicker, the instance built
            // above, whichever picker the listeners are added to.
            var timePickerSubscription = new TimePickerSubscription(taskCompletionSource, materialTimePicker, positiveButtonText);
            picker.AddOnPositiveButtonClickListener(timePickerSubscription);
            picker.AddOnNegativeButtonClickListener(timePickerSubscription);
            picker.AddOnCancelListener(timePickerSubscription);
            picker.AddOnDismissListener(timePickerSubscription);
        }

        void OnOrientationChanged(Mobile.ViewModels.Services.DeviceOrientation.DeviceOrientation e)
        {
            isPickerOpen = true;

            taskCompletionSource = new TaskCompletionSource<DialogResult<TimeSpan>>();
        }

        // Works like the date version, looking the picker up by TagForTimePicker.
        async void ReshowPicker(Android.App.Activity sender)
        {
            isPickerOpen = true;

            var internalSupportFragmentManager = await ResolveFragmentManager();

            if (internalSupportFragmentManager?.FindFragmentByTag(TagForTimePicker) is MaterialTimePicker picker)
            {
                AttachListenersToPicker(picker);
                picker.Dismiss();
            }
        }
    }
}
