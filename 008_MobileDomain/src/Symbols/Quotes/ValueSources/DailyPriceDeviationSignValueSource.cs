/*
 * Reduces a nullable daily price deviation to a three-way sign and caches it. Each invalidation of
 * the wrapped source recomputes the sign, but this source invalidates its own dependents only when
 * the sign actually flips. Dispose unsubscribes, disposes the wrapped source, then disposes the
 * base.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.Quotes.ValueSources
{
    /// <summary>
    /// The sign of a daily change; Zero while the change is unknown. Owns the daily change source it
    /// is given and invalidates only when the sign changes.
    /// </summary>
    public sealed class DailyPriceDeviationSignValueSource : ValueSourcePerDependency<DeviationSign>
    {
        private readonly IValueSourcePerDependency<PriceDeviation?> _dailyChangeValueSource;
        private DeviationSign _sign;

        public DailyPriceDeviationSignValueSource(IValueSourcePerDependency<PriceDeviation?> dailyChangeValueSource)
        {
            _dailyChangeValueSource = dailyChangeValueSource;
            // Computed before subscribing, so CalculateValue has a sign from the start even if the
            // wrapped source never invalidates.
            _sign = GetSign();
            _dailyChangeValueSource.Invalidated += OnDailyChangeInvalidated;
        }

        protected override DeviationSign CalculateValue() => _sign;

        private void OnDailyChangeInvalidated()
        {
            var sign = GetSign();
            // Equal signs are swallowed: a move from +3 to +7 pips leaves dependents untouched,
            // while +3 to -1 invalidates them.
            if (sign == _sign)
            {
                return;
            }

            _sign = sign;
            Invalidate();
        }

        private DeviationSign GetSign()
        {
            // A null deviation counts as 0 pips and gives Zero.
            var priceDeviationInPips = _dailyChangeValueSource.Value?.PriceDeviationInPips ?? 0;

            return priceDeviationInPips switch
            {
                > 0 => DeviationSign.Positive,
                < 0 => DeviationSign.Negative,
                _ => DeviationSign.Zero
            };
        }

        public override void Dispose()
        {
            _dailyChangeValueSource.Invalidated -= OnDailyChangeInvalidated;
            _dailyChangeValueSource.Dispose();
            base.Dispose();
        }
    }
}
