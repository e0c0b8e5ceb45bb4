/*
 * Partner summary: every rank, the current rank and this month's volume in USD.
 */
using System.Collections.Generic;

namespace Mobile.Domain.Partner
{
    public interface IPartner
    {
        IEnumerable<ITraderRank> AllRanks { get; }

        ITraderRank CurrentRank { get; }

        decimal CurrentMonthVolumeInUsd { get; }
    }
}
