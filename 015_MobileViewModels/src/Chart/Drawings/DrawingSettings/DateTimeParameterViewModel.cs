/*
 * Keeps one drawing coordinate's time in a thread-safe field that calls OnValueChanged whenever it
 * is set. A user edit is converted from user time to UTC and written to the drawing through the
 * setter. Refresh rereads the drawing when points change on either thread, or when the user time
 * offset changes. The _isRefreshing flag stops a refresh from being written back. Dispose removes
 * all three subscriptions and disposes the field.
 */
using System;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Drawings;
using Mobile.Domain.Time;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    /// <summary>
    /// Time of one drawing coordinate, shown in the user's time zone. The drawing keeps UTC: a user
    /// edit is converted back before it is written, and moves of the drawing refresh the row.
    /// </summary>
    public sealed class DateTimeParameterViewModel : ViewModel, INamedParameterViewModel
    {
        private readonly IMainThreadDrawing _drawing;
        private readonly Func<DateTime?> _getValue;
        private readonly Action<DateTime?> _setValue;
        private readonly IUserTimeService _userTimeService;
        private readonly IThreadSafeField<DateTime?> _value;
        /// <summary>
        /// True only while Refresh is assigning Value, which tells OnValueChanged that the change
        /// came from the drawing.
        /// </summary>
        private bool _isRefreshing;

        public DateTimeParameterViewModel(string title, IMainThreadDrawing drawing, Func<DateTime?> getValue, Action<DateTime?> setValue, IUserTimeService userTimeService)
        {
            Name = title;
            _drawing = drawing;
            _getValue = getValue;
            _setValue = setValue;
            _userTimeService = userTimeService;
            // The starting value is the drawing's time converted to user time; a null time stays
            // null.
            _value = ThreadSafeFields.CreateMutable(this, ToUserTime(getValue()), OnValueChanged);

            _drawing.PointsUpdatedFromMainThread += OnPointsUpdated;
            _drawing.PointsUpdatedFromUiThread += OnPointsUpdated;
            // An offset change keeps the same UTC instant but needs it reconverted for display.
            _userTimeService.TimeOffsetChanged += Refresh;
        }

        public string Name { get; }

        public DateTime? Value
        {
            get => _value.Get();
            set => _value.Set(value);
        }

        /// <summary>
        /// Null passes through unchanged; only a real time is converted.
        /// </summary>
        private DateTime? ToUserTime(DateTime? utc) => utc.HasValue ? _userTimeService.UtcToUserTime(utc.Value) : null;

        private void OnValueChanged(DateTime? userTime)
        {
            // A refresh from the drawing is not written back to it.
            if (_isRefreshing)
            {
                return;
            }

            // Null clears the time; any other value is converted back to UTC first.
            _setValue(userTime.HasValue ? _userTimeService.UserTimeToUtc(userTime.Value) : null);
        }

        private void OnPointsUpdated(IMainThreadDrawing _) => Refresh();

        /// <summary>
        /// The try/finally resets the flag even if the getter or conversion throws. Otherwise every
        /// later user edit would be silently skipped.
        /// </summary>
        private void Refresh()
        {
            try
            {
                _isRefreshing = true;
                Value = ToUserTime(_getValue());
            }
            finally
            {
                _isRefreshing = false;
            }
        }

        public override void Dispose()
        {
            // All three handlers are removed, so neither the drawing nor the time service keeps
            // this row alive after Dispose.
            _drawing.PointsUpdatedFromMainThread -= OnPointsUpdated;
            _drawing.PointsUpdatedFromUiThread -= OnPointsUpdated;
            _userTimeService.TimeOffsetChanged -= Refresh;
            _value.Dispose();
            base.Dispose();
        }
    }
}
