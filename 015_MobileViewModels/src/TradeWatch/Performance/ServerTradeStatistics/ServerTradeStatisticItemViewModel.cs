/*
 * Turns one server trade statistic row into display strings for a list item. Name and ToolTip pass
 * straight through. All, Long and Short each go through GetReplacedNullFormattedValue on every
 * read, which picks a format from the row's value type. Deposit-currency values take their digit
 * count from the shared digits source at read time, so a later read reflects a changed precision,
 * though this class raises no change notification of its own.
 */
using System;
using System.Text;
using Core.Tools.Extensions;
using Mobile.Domain.TradeStatistics;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    public sealed class ServerTradeStatisticItemViewModel : ViewModel, IServerTradeStatisticItemViewModel
    {
        private readonly IDepositAssetDigitsEagerValueSource _depositAssetDigitsEagerValueSource;
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly IServerTradeStatisticItem _tradeStatisticItem;

        public ServerTradeStatisticItemViewModel(IServerTradeStatisticItem tradeStatisticItem,
                                                 IMoneyFormatter moneyFormatter,
                                                 IDepositAssetDigitsEagerValueSource depositAssetDigitsEagerValueSource)
        {
            _tradeStatisticItem = tradeStatisticItem;
            _moneyFormatter = moneyFormatter;
            _depositAssetDigitsEagerValueSource = depositAssetDigitsEagerValueSource;
        }

        public string Name
        {
            get
            {
                return _tradeStatisticItem.Name;
            }
        }

        public string ToolTip
        {
            get
            {
                return _tradeStatisticItem.ToolTip;
            }
        }

        public string All
        {
            get
            {
                return GetReplacedNullFormattedValue(_tradeStatisticItem.All);
            }
        }

        public string Long
        {
            get
            {
                return GetReplacedNullFormattedValue(_tradeStatisticItem.Long);
            }
        }

        public string Short
        {
            get
            {
                return GetReplacedNullFormattedValue(_tradeStatisticItem.Short);
            }
        }

        private string GetReplacedNullFormattedValue(decimal? value)
        {
            var result = "-";

            // A null value and an exact zero both show as "-", so a real zero statistic looks the
            // same as a missing one.
            if (value == null || value == 0)
            {
                return result;
            }

            switch (_tradeStatisticItem.Type)
            {
                case TradeStatisticItemType.Decimal:
                    // The standard numeric formats use the current culture. In en-US, 1234.5 gives
                    // "1,234.50" here, and 1234 gives "1,234" under n0.
                    result = $"{value:n}";
                    break;
                case TradeStatisticItemType.Integer:
                    result = $"{value:n0}";
                    break;
                case TradeStatisticItemType.Percent:
                    // The percent pattern multiplies by 100, so 0.1234 becomes "12.34%" in en-US.
                    result = $"{value:0.00%}";
                    break;
                case TradeStatisticItemType.Timespan:
                    // The decimal is cast to double to build the TimeSpan that
                    // ConvertTimespanToString renders.
                    result = ConvertTimespanToString(((double)value.Value).Seconds());
                    break;
                case TradeStatisticItemType.Money:
                    result = $"$ {value:n}";
                    break;
                case TradeStatisticItemType.DepositCurrency:
                    // Precision comes from the deposit asset digits source, read again on each
                    // call.
                    result = _moneyFormatter.FormatWithPrecision(value.Value, _depositAssetDigitsEagerValueSource.Value);
                    break;
                case TradeStatisticItemType.TradableCurrency:
                    // Tradable-currency values always use a precision of 8 with the trimming
                    // formatter.
                    result = _moneyFormatter.FormatWithPrecisionTrimTrailingZeroes(value.Value, 8);
                    break;
                default:
                    // A type outside these cases throws when a value property is read, not when
                    // the view model is built. Null and zero values return before this switch and
                    // never reach it.
                    throw new ArgumentOutOfRangeException();
            }

            return result;
        }

        /// <summary>
        /// Days appear only when positive, ahead of the time part, and Hours stays within 0 to 23
        /// because whole days move into Days. For example, 3725 seconds gives "1:02:05", and 1 day
        /// 2 h 3 min 4 s gives the localized days text followed by "2:03:04".
        /// </summary>
        private static string ConvertTimespanToString(TimeSpan timeSpan)
        {
            var value = new StringBuilder();
            if (timeSpan.Days > 0)
            {
                value.AppendFormat(MobileStrings.ServerTradeStatistic_0_days, timeSpan.Days).Append(" ");
            }

            value.Append($"{timeSpan.Hours}:{timeSpan.Minutes:00}:{timeSpan.Seconds:00}");
            return value.ToString();
        }
    }
}
