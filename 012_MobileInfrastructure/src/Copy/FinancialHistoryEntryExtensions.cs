using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Time;
using Core.Protobuf.Common.Extensions;

namespace Mobile.Infrastructure.Copy
{
    public static class FinancialHistoryEntryExtensions
    {
        /// <summary>
        /// A strategy's or a follower's equity at one time; the amounts arrive in cents.
        /// </summary>
        public static Domain.Copy.Equity.Equity ToEquity(this ProtoJMFinancialHistoryEntry entry) => new(
            entry.Timestamp.GetDateTimeFromMilliseconds(),
            (double)entry.Equity.ToMoneyFromCents(),
            (double)entry.Balance.ToMoneyFromCents(),
            (double)entry.MinEquity.ToMoneyFromCents(),
            (double)entry.MaxEquity.ToMoneyFromCents());
    }
}
