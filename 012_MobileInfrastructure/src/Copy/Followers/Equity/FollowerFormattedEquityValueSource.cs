/*
 * Builds the display text of a follower's equity from three sources: the shared equity from the
 * factory, the deposit currency name and the currency digits. Any of them raising Invalidated
 * invalidates this source. Value is computed on each read, so the text always reflects the latest
 * inputs. Dispose detaches the three handlers and disposes the inner sources.
 */
using System;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Copy;

namespace Mobile.Infrastructure.Copy.Followers.Equity
{
    /// <summary>
    /// A follower's equity written with its deposit currency and digits, for example "$1,000.00";
    /// null while the equity or the currency is unknown.
    /// </summary>
    [Export(typeof(IFollowerFormattedEquityValueSource), InstanceKind.PerDependency)]
    public class FollowerFormattedEquityValueSource : AbstractValueSource<string>, IFollowerFormattedEquityValueSource
    {
        private readonly IFollowerCurrencyNameValueSource _currencyNameValueSource;
        private readonly IFollowerCurrencyDigitsValueSource _currencyDigitsValueSource;
        private readonly IMoneyFormatter _moneyFormatter;

        public FollowerFormattedEquityValueSource(IFollower follower,
            IFollowerEquityValueSourceFactory followerEquityValueSourceFactory,
            Func<IFollower, IFollowerCurrencyNameValueSource> currencyNameValueSourceFactory,
            Func<IFollower, IFollowerCurrencyDigitsValueSource> currencyDigitsValueSourceFactory,
            IMoneyFormatter moneyFormatter)
            : base(ThreadKind.Main)
        {
            _moneyFormatter = moneyFormatter;
            RawValueSource = followerEquityValueSourceFactory.Create(follower);
            _currencyNameValueSource = currencyNameValueSourceFactory(follower);
            _currencyDigitsValueSource = currencyDigitsValueSourceFactory(follower);

            // Handlers are attached only after all three sources exist, so Invalidate never runs
            // against a half-built object.
            RawValueSource.Invalidated += Invalidate;
            _currencyNameValueSource.Invalidated += Invalidate;
            _currencyDigitsValueSource.Invalidated += Invalidate;
        }

        /// <summary>
        /// Exposed so callers can reach the numeric equity behind the text without another factory
        /// call.
        /// </summary>
        public IFollowerEquityValueSource RawValueSource { get; }

        /// <summary>
        /// Digits are not required: a null digits value still reaches the formatter, while a
        /// missing equity or currency name gives null. For example, equity 1000 with a currency
        /// name and two digits gives text such as $1,000.00.
        /// </summary>
        public override string Value =>
            RawValueSource.Value is { } equity && _currencyNameValueSource.Value is { } currency
                ? _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(equity, currency, _currencyDigitsValueSource.Value)
                : null;

        public void Dispose()
        {
            RawValueSource.Invalidated -= Invalidate;
            _currencyNameValueSource.Invalidated -= Invalidate;
            _currencyDigitsValueSource.Invalidated -= Invalidate;
            // The equity view is disposed first. The currency-name source follows only if it
            // implements IDisposable, as FollowerCurrencyNameValueSource does. The digits source
            // is disposed last.
            RawValueSource.Dispose();
            (_currencyNameValueSource as IDisposable)?.Dispose();
            _currencyDigitsValueSource.Dispose();
        }
    }
}
