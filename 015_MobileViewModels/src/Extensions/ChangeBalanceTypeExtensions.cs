/*
 * Classifies balance change types by whether one is among the three partner reward kinds.
 */
using System.Collections.Generic;
using System.Linq;
using Mobile.Domain.Trade;

namespace Mobile.ViewModels.Extensions
{
    public static class ChangeBalanceTypeExtensions
    {
        /// <summary>
        /// Checked with a linear Contains, so any type that is not listed here counts as
        /// non-partner.
        /// </summary>
        private static readonly IEnumerable<ChangeBalanceType> _partnerChangeBalanceTypes = new[]
        {
            ChangeBalanceType.RewardPartner,
            ChangeBalanceType.RewardPartnerFirst,
            ChangeBalanceType.RewardPartnerNext,
        };

        public static bool IsPartnerChangeBalanceType(this ChangeBalanceType changeBalanceType)
        {
            return _partnerChangeBalanceTypes.Contains(changeBalanceType);
        }
    }
}
