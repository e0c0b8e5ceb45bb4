/*
 * Immutable snapshot of a partner's rank list, current rank and current-month volume in USD. The
 * rank sequence is stored as passed, without a copy.
 */
namespace Mobile.Domain.Partner
{
    public class Partner : IPartner
    {
        public IEnumerable<ITraderRank> AllRanks { get; }
        public ITraderRank CurrentRank { get; }
        public decimal CurrentMonthVolumeInUsd { get; }

        public Partner(IEnumerable<ITraderRank> allRanks,
                       ITraderRank currentRank,
                       decimal currentMonthVolumeInUsd)
        {
            AllRanks = allRanks;
            CurrentRank = currentRank;
            CurrentMonthVolumeInUsd = currentMonthVolumeInUsd;
        }
    }
}
