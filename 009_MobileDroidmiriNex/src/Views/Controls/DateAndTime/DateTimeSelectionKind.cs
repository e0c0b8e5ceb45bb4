namespace Mobile.Droid.miriNex.Views.Controls.DateAndTime;

/// <summary>
/// What a date button picks: a calendar date or a time of day.
/// </summary>
public enum DateTimeSelectionKind
{
    Date,
    Time
}
