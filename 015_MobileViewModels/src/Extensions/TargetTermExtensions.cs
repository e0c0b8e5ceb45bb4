using System;
using Mobile.Domain.Trading.Signals;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Extensions
{
    public static class TargetTermExtensions
    {
        /// <summary>
        /// The term a signal card shows. Day is the same value as ShortTerm. Unknown values throw.
        /// </summary>
        public static string ToDisplayString(this TargetTerm targetTerm)
        {
            return targetTerm switch
            {
                TargetTerm.Intraday => MobileStrings.TargetTerm_Intraday,
                TargetTerm.ShortTerm => MobileStrings.TargetTerm_ShortTerm,
                TargetTerm.LongTerm => MobileStrings.TargetTerm_LongTerm,
                _ => throw new ArgumentOutOfRangeException(nameof(targetTerm), targetTerm, null),
            };
        }
    }
}
