/*
 * Converts the protobuf analytical-data target term into the domain TargetTerm, mapping ShortTerm
 * and LongTerm one to one.
 */
using System;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Trading.Signals;

namespace Mobile.Infrastructure.Server.Trading.Signals.Bbsp
{
    public static class ProtoCidAnalyticalDataTargetTermExtensions
    {
        public static TargetTerm ToDomain(this ProtoCIDAnalyticalDataTargetTerm targetTerm)
        {
            switch (targetTerm)
            {
                case ProtoCIDAnalyticalDataTargetTerm.ShortTerm:
                    return TargetTerm.ShortTerm;
                case ProtoCIDAnalyticalDataTargetTerm.LongTerm:
                    return TargetTerm.LongTerm;
                // Any other value, such as an undefined number cast into the enum, throws instead
                // of falling back to a term.
                default:
                    throw new ArgumentOutOfRangeException(nameof(targetTerm), targetTerm, null);
            }
        }
    }
}
