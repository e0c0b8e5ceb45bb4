/*
 * Touches events and properties of Android widgets, the activity title, collection and property
 * change notifications, console colors and the non-Gregorian calendars. It does this by
 * subscribing handlers, reading values and assigning them back. Because these members are
 * referenced from compiled code, a trimming linker counts them as used and keeps them. That
 * matters for code that reaches them only through reflection, such as the reflection-based target
 * bindings registered at startup.
 */
using Android.Widget;
using Android.Views;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Mobile.Droid.miriNex.Configuration;

public class LinkerPleaseInclude
{
    public void Include(Android.Widget.Button button)
    {
        // Assigning Text to itself references the Click event and both the Text getter and setter.
        button.Click += (s, e) => { button.Text = button.Text ?? ""; };
    }

#pragma warning disable
    public void Include(Android.Widget.ImageButton button)
    {
        button.Click += (s, e) => { button.TextAlignment = TextAlignment.Center; };
    }

    public void Include(Android.Widget.CheckBox checkBox)
    {
        // If run, the handler inverts Checked again on every change, and the next line flips the
        // box once when the handler is attached.
        checkBox.CheckedChange += (s, e) => { checkBox.Checked = !checkBox.Checked; };
        checkBox.Checked = !checkBox.Checked;
    }

    public void Include(Android.Widget.CheckedTextView text)
    {
        text.TextChanged += (s, e) => { text.Text = text.Text ?? ""; };
        // The null-coalescing self-assignment references both the Hint getter and setter.
        text.Hint = text.Hint ?? "";
    }

    public void Include(Android.Widget.Switch @switch)
    {
        @switch.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs args) => { @switch.Checked = !@switch.Checked; };
    }

    public void Include(Android.Views.View view)
    {
        view.Click += (s, e) => { view.ContentDescription = view.ContentDescription ?? ""; };
        view.LongClick += (s, e) => { view.ContentDescription = view.ContentDescription ?? ""; };
    }

    public void Include(Android.Widget.TextView text)
    {
        text.TextChanged += (sender, args) => { text.Text = text.Text ?? ""; };
        text.Hint = text.Hint ?? "";
        // Error is referenced the same way as Text and Hint. The empty handlers reference the
        // before and after text change events.
        text.Error = text.Error ?? "";
        text.AfterTextChanged += (sender, args) => { };
        text.BeforeTextChanged += (sender, args) => { };
    }

    public void Include(Android.Widget.EditText text)
    {
        text.Text = text.Text ?? "";
    }

    public void Include(Android.Widget.CompoundButton compoundButton)
    {
        compoundButton.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs args) => { compoundButton.Checked = !compoundButton.Checked; };
    }

    public void Include(Android.Widget.SeekBar seekBar)
    {
        // checked makes the increment throw OverflowException instead of wrapping if Progress were
        // int.MaxValue.
        seekBar.ProgressChanged += (sender, args) => { seekBar.Progress = checked(seekBar.Progress + 1); };
        // Assigning Max to itself references both its getter and setter.
        seekBar.Max = seekBar.Max;
    }
#pragma warning restore

    public void Include(Android.App.Activity activity)
    {
        activity.Title = activity.Title ?? "";
    }

    public void Include(INotifyCollectionChanged changed)
    {
        changed.CollectionChanged += (object s, NotifyCollectionChangedEventArgs e) =>
        {
            // Interpolating each event argument property references its getter. The result is
            // discarded.
            _ = $"{e.Action}{e.NewItems}{e.NewStartingIndex}{e.OldItems}{e.OldStartingIndex}";
        };
    }

    public void Include(INotifyPropertyChanged changed)
    {
        changed.PropertyChanged += (object sender, PropertyChangedEventArgs e) => { string s = e.PropertyName; };
    }

    public void Include(System.ConsoleColor color)
    {
        System.Console.Write("");
        System.Console.WriteLine("");
        // Overwriting the parameter reads ForegroundColor. The assignments after it reference the
        // setter and several enum members.
        color = System.Console.ForegroundColor;
        System.Console.ForegroundColor = System.ConsoleColor.Red;
        System.Console.ForegroundColor = System.ConsoleColor.Yellow;
        System.Console.ForegroundColor = System.ConsoleColor.Magenta;
        System.Console.ForegroundColor = System.ConsoleColor.White;
        System.Console.ForegroundColor = System.ConsoleColor.Gray;
        System.Console.ForegroundColor = System.ConsoleColor.DarkGray;
    }

    public void Include()
    {
        // Each new expression references that calendar's constructor, and the instance is
        // discarded.
        new System.Globalization.ChineseLunisolarCalendar();
        new System.Globalization.HebrewCalendar();
        new System.Globalization.HijriCalendar();
        new System.Globalization.JapaneseCalendar();
        new System.Globalization.JapaneseLunisolarCalendar();
        new System.Globalization.KoreanCalendar();
        new System.Globalization.KoreanLunisolarCalendar();
        new System.Globalization.PersianCalendar();
        new System.Globalization.TaiwanCalendar();
        new System.Globalization.TaiwanLunisolarCalendar();
        new System.Globalization.ThaiBuddhistCalendar();
        new System.Globalization.UmAlQuraCalendar();
    }

    public void Include(Android.Widget.ProgressBar progressBar)
    {
        // Assigning null references the IndeterminateDrawable and IndeterminateTintList setters.
        progressBar.IndeterminateDrawable = null;
        progressBar.IndeterminateTintList = null;
    }

    public void Include(Android.Widget.DatePicker datePicker)
    {
        datePicker.DateChanged += (object s, DatePicker.DateChangedEventArgs e) =>
        {
            // Interpolation references the Year, MonthOfYear and DayOfMonth getters of the event
            // arguments.
            _ = $"{e.Year}{e.MonthOfYear}{e.DayOfMonth}";
        };
    }

    public void Include(Android.Widget.TimePicker timePicker)
    {
        timePicker.TimeChanged += (object s, TimePicker.TimeChangedEventArgs e) =>
        {
            // Interpolation references the HourOfDay and Minute getters.
            _ = $"{e.HourOfDay}{e.Minute}";
        };
    }
}
