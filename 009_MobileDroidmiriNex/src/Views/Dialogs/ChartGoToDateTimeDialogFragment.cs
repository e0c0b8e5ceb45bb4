/*
 * Lays out a dialog with a title, a date field, a time field and OK and Cancel buttons. Localize
 * configures the two fields' modes and texts, and then they are bound to the view model. Each
 * field has two bindings on the same view model value. A two-way binding carries the picked date
 * or time of day back to the view model. A one-way binding writes the text shown on the button. OK
 * and Cancel take both their click action and their enabled state from the view model's commands.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.DateAndTime;
using Mobile.ViewModels.Dialogs.ChartGoToDateTime;

namespace Mobile.Droid.miriNex.Views.Dialogs;

/// <summary>
/// Asks for the date and time the chart goes to: its date and time fields open the date and time pickers; OK is
/// enabled while the moment is not in the future.
/// </summary>
public sealed class ChartGoToDateTimeDialogFragment : BaseDialogFragmentWithLayout<IChartGoToDateTimeDialogViewModel>
{
    protected override int LayoutId => Resource.Layout.chart_go_to_date_time_dialog;

    /// <summary>
    /// The ! operators only assert that the views exist in the inflated layout; they do nothing at
    /// run time.
    /// </summary>
    private TextView TitleTextView => FindViewById<TextView>(Resource.Id.chart_go_to_date_time_title)!;
    private MaterialDateButton DateButton => FindViewById<MaterialDateButton>(Resource.Id.chart_go_to_date_button)!;
    private MaterialDateButton TimeButton => FindViewById<MaterialDateButton>(Resource.Id.chart_go_to_time_button)!;
    private Button OkButton => FindViewById<Button>(Resource.Id.ok_button)!;
    private Button CancelButton => FindViewById<Button>(Resource.Id.cancel_button)!;

    protected override void Localize(View view)
    {
        base.Localize(view);

        // Mode chooses which picker each button opens. Only the date button gets a hint.
        DateButton.Mode = DateTimeSelectionKind.Date;
        DateButton.SetHint(MobileStrings.Date);
        DateButton.SetDialogTitle(MobileStrings.GoToDate);
        TimeButton.Mode = DateTimeSelectionKind.Time;
        TimeButton.SetDialogTitle(MobileStrings.GoToDate);
        OkButton.Text = MobileStrings.OK;
        CancelButton.Text = MobileStrings.Cancel;
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseDialogFragmentWithLayout<IChartGoToDateTimeDialogViewModel>, IChartGoToDateTimeDialogViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // yyyy-MM-dd gives a four-digit year followed by a two-digit month and day, separated by
        // hyphens. For a TimeSpan, hh is the hours component padded to two digits and the colon
        // has to be escaped, so 9 h 5 min shows as 09:05.
        bindingSet
            .BindText(TitleTextView, vm => vm.Title)
            .BindProperty(DateButton, nameof(MaterialDateButton.Date), vm => vm.Date, bindMode: BindingMode.TwoWay)
            .BindOneWay(DateButton, (v, date) => v.SetDateText($"{date:yyyy-MM-dd}"), vm => vm.Date)
            .BindProperty(TimeButton, nameof(MaterialDateButton.TimeOfDay), vm => vm.Time, bindMode: BindingMode.TwoWay)
            .BindOneWay(TimeButton, (v, time) => v.SetDateText($"{time:hh\\:mm}"), vm => vm.Time)
            .BindClickAndEnability(OkButton, vm => vm.SubmitCommand)
            .BindClickAndEnability(CancelButton, vm => vm.CancelCommand);
    }
}
